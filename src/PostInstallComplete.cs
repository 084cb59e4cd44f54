using System;
using System.Windows.Forms;
using JTXPostInstallation.Properties;

namespace JTXPostInstallation
{
  public partial class PostInstallComplete : UserControl
  {
    public PostInstallComplete(bool bSucceeded, string strLogFile)
    {
      InitializeComponent();
      // The button reads the log path back from its Tag.
      this.button_viewLog.Tag = strLogFile;
      this.label_status.Text = bSucceeded ? Resources.MsgSucceeded : Resources.MsgFailed;
    }

    private void button_viewLog_Click(object sender, EventArgs e)
    {
      // Opens the log with the program associated with its file type; the started process's
      // handle is released at once.
      using (System.Diagnostics.Process.Start((string)this.button_viewLog.Tag)) { }
    }
  }
}
