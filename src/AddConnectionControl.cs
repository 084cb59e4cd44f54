using System;
using System.Windows.Forms;

using ESRI.ArcGIS.Geodatabase;

namespace JTXPostInstallation
{
  public partial class AddConnectionControl : UserControl, IJTXPostInstallPanel
  {
    public AddConnectionControl()
    {
      InitializeComponent();
    }

    private void checkBox_addConnection_CheckedChanged(object sender, EventArgs e)
    {
      // The alias and the default choice only matter when a connection is written.
      textBox_alias.Enabled = checkBox_addConnection.Checked;
      checkBox_setAsDefault.Enabled = checkBox_addConnection.Checked;
    }

    public bool AddConnection
    {
      get { return checkBox_addConnection.Checked; }
    }

    public string ConnectionAlias
    {
      get { return textBox_alias.Text; }
      set { textBox_alias.Text = value; }
    }

    public string RepositoryName
    {
      get { return textBox_repositoryName.Text; }
      set { textBox_repositoryName.Text = value; }
    }

    public bool SetAsDefault
    {
      get { return checkBox_setAsDefault.Checked; }
    }

    #region IJTXPostInstallPanel Members

    public void Attach(IWorkspace ipWorkspace)
    {
      this.textBox_alias.Select();
    }

    /// <summary>
    /// The repository name is always needed; the alias only while a connection is to be added.
    /// </summary>
    public bool IsValid
    {
      get
      {
        return (textBox_repositoryName.Text.Length > 0) &&
          (!checkBox_addConnection.Checked || textBox_alias.Text.Length > 0);
      }
    }

    #endregion
  }
}
