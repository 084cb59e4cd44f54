namespace JTXPostInstallation
{
  partial class MainForm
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

    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
      this.button_back = new System.Windows.Forms.Button();
      this.button_cancel = new System.Windows.Forms.Button();
      this.button_next = new System.Windows.Forms.Button();
      this.panel_container = new System.Windows.Forms.Panel();
      this.button_help = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // button_back
      // 
      resources.ApplyResources(this.button_back, "button_back");
      this.button_back.Name = "button_back";
      this.button_back.UseVisualStyleBackColor = true;
      this.button_back.Click += new System.EventHandler(this.button_back_Click);
      // 
      // button_cancel
      // 
      resources.ApplyResources(this.button_cancel, "button_cancel");
      this.button_cancel.Name = "button_cancel";
      this.button_cancel.UseVisualStyleBackColor = true;
      this.button_cancel.Click += new System.EventHandler(this.button_cancel_Click);
      // 
      // button_next
      // 
      resources.ApplyResources(this.button_next, "button_next");
      this.button_next.Name = "button_next";
      this.button_next.UseVisualStyleBackColor = true;
      this.button_next.Click += new System.EventHandler(this.button_next_Click);
      // 
      // panel_container
      // 
      resources.ApplyResources(this.panel_container, "panel_container");
      this.panel_container.Name = "panel_container";
      // 
      // button_help
      // 
      resources.ApplyResources(this.button_help, "button_help");
      this.button_help.Name = "button_help";
      this.button_help.UseVisualStyleBackColor = true;
      this.button_help.Click += new System.EventHandler(this.button_help_Click);
      // 
      // MainForm
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.panel_container);
      this.Controls.Add(this.button_next);
      this.Controls.Add(this.button_help);
      this.Controls.Add(this.button_cancel);
      this.Controls.Add(this.button_back);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.Name = "MainForm";
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
      this.ResumeLayout(false);
    }

    #endregion

    private System.Windows.Forms.Button button_back;
    private System.Windows.Forms.Button button_cancel;
    private System.Windows.Forms.Button button_next;
    private System.Windows.Forms.Panel panel_container;
    private System.Windows.Forms.Button button_help;
  }
}
