namespace JTXPostInstallation
{
  partial class UpgradeDBControl
  {
    #region Component Designer generated code

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UpgradeDBControl));
      this.label_upgrade = new System.Windows.Forms.Label();
      this.SuspendLayout();
      // 
      // label_upgrade
      // 
      resources.ApplyResources(this.label_upgrade, "label_upgrade");
      this.label_upgrade.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.label_upgrade.Name = "label_upgrade";
      // 
      // UpgradeDBControl
      // 
      this.Controls.Add(this.label_upgrade);
      this.Name = "UpgradeDBControl";
      this.ResumeLayout(false);
    }

    #endregion

    private System.Windows.Forms.Label label_upgrade;
  }
}
