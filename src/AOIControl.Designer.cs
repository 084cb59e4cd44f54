namespace JTXPostInstallation
{
  partial class AOIControl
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AOIControl));
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.label1 = new System.Windows.Forms.Label();
      this.button_browseSR = new System.Windows.Forms.Button();
      this.textBox_sr = new System.Windows.Forms.TextBox();
      this.groupBox1.SuspendLayout();
      this.SuspendLayout();
      // 
      // groupBox1
      // 
      resources.ApplyResources(this.groupBox1, "groupBox1");
      this.groupBox1.Controls.Add(this.label1);
      this.groupBox1.Controls.Add(this.button_browseSR);
      this.groupBox1.Controls.Add(this.textBox_sr);
      this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.TabStop = false;
      // 
      // label1
      // 
      resources.ApplyResources(this.label1, "label1");
      this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.label1.Name = "label1";
      // 
      // button_browseSR
      // 
      resources.ApplyResources(this.button_browseSR, "button_browseSR");
      this.button_browseSR.Name = "button_browseSR";
      this.button_browseSR.UseVisualStyleBackColor = true;
      this.button_browseSR.Click += new System.EventHandler(this.button_browseSR_Click);
      // 
      // textBox_sr
      // 
      resources.ApplyResources(this.textBox_sr, "textBox_sr");
      this.textBox_sr.BackColor = System.Drawing.SystemColors.ControlLight;
      this.textBox_sr.Name = "textBox_sr";
      this.textBox_sr.ReadOnly = true;
      this.textBox_sr.TabStop = false;
      // 
      // AOIControl
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.groupBox1);
      this.Name = "AOIControl";
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.ResumeLayout(false);
    }

    #endregion

    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.Button button_browseSR;
    private System.Windows.Forms.TextBox textBox_sr;
    private System.Windows.Forms.Label label1;
  }
}
