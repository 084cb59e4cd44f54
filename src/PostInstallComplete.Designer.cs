namespace JTXPostInstallation
{
  partial class PostInstallComplete
  {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PostInstallComplete));
      this.label_status = new System.Windows.Forms.Label();
      this.button_viewLog = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // label_status
      // 
      resources.ApplyResources(this.label_status, "label_status");
      this.label_status.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.label_status.Name = "label_status";
      // 
      // button_viewLog
      // 
      resources.ApplyResources(this.button_viewLog, "button_viewLog");
      this.button_viewLog.Name = "button_viewLog";
      this.button_viewLog.UseVisualStyleBackColor = true;
      this.button_viewLog.Click += new System.EventHandler(this.button_viewLog_Click);
      // 
      // PostInstallComplete
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.button_viewLog);
      this.Controls.Add(this.label_status);
      this.Name = "PostInstallComplete";
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion

    private System.Windows.Forms.Label label_status;
    private System.Windows.Forms.Button button_viewLog;
  }
}
