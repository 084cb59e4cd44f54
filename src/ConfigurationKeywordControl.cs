using System;
using System.Windows.Forms;

using ESRI.ArcGIS.Geodatabase;

namespace JTXPostInstallation
{
  public partial class ConfigurationKeywordControl : UserControl, IJTXPostInstallPanel
  {
    public ConfigurationKeywordControl()
    {
      InitializeComponent();
    }

    /// <summary>
    /// The configuration keyword used to create the repository's tables and feature class.
    /// </summary>
    public string ConfigurationKeyword
    {
      get { return textBox_keyword.Text; }
    }

    #region IJTXPostInstallPanel Members

    public void Attach(IWorkspace ipWorkspace)
    {
      this.textBox_keyword.Select();
    }

    /// <summary>
    /// Next stays disabled while the keyword is empty.
    /// </summary>
    public bool IsValid
    {
      get { return (textBox_keyword.Text.Length > 0); }
    }

    #endregion
  }
}
