namespace JTXPostInstallation
{
  partial class AddConnectionControl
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddConnectionControl));
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.checkBox_addConnection = new System.Windows.Forms.CheckBox();
      this.label_alias = new System.Windows.Forms.Label();
      this.textBox_alias = new System.Windows.Forms.TextBox();
      this.label_repositoryName = new System.Windows.Forms.Label();
      this.textBox_repositoryName = new System.Windows.Forms.TextBox();
      this.checkBox_setAsDefault = new System.Windows.Forms.CheckBox();
      this.groupBox1.SuspendLayout();
      this.SuspendLayout();
      // 
      // groupBox1
      // 
      resources.ApplyResources(this.groupBox1, "groupBox1");
      this.groupBox1.Controls.Add(this.checkBox_addConnection);
      this.groupBox1.Controls.Add(this.label_alias);
      this.groupBox1.Controls.Add(this.textBox_alias);
      this.groupBox1.Controls.Add(this.label_repositoryName);
      this.groupBox1.Controls.Add(this.textBox_repositoryName);
      this.groupBox1.Controls.Add(this.checkBox_setAsDefault);
      this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.TabStop = false;
      // 
      // checkBox_addConnection
      // 
      resources.ApplyResources(this.checkBox_addConnection, "checkBox_addConnection");
      this.checkBox_addConnection.Checked = true;
      this.checkBox_addConnection.CheckState = System.Windows.Forms.CheckState.Checked;
      this.checkBox_addConnection.Name = "checkBox_addConnection";
      this.checkBox_addConnection.UseVisualStyleBackColor = true;
      this.checkBox_addConnection.CheckedChanged += new System.EventHandler(this.checkBox_addConnection_CheckedChanged);
      // 
      // label_alias
      // 
      resources.ApplyResources(this.label_alias, "label_alias");
      this.label_alias.Name = "label_alias";
      // 
      // textBox_alias
      // 
      resources.ApplyResources(this.textBox_alias, "textBox_alias");
      this.textBox_alias.Name = "textBox_alias";
      // 
      // label_repositoryName
      // 
      resources.ApplyResources(this.label_repositoryName, "label_repositoryName");
      this.label_repositoryName.Name = "label_repositoryName";
      // 
      // textBox_repositoryName
      // 
      resources.ApplyResources(this.textBox_repositoryName, "textBox_repositoryName");
      this.textBox_repositoryName.Name = "textBox_repositoryName";
      // 
      // checkBox_setAsDefault
      // 
      resources.ApplyResources(this.checkBox_setAsDefault, "checkBox_setAsDefault");
      this.checkBox_setAsDefault.Name = "checkBox_setAsDefault";
      this.checkBox_setAsDefault.UseVisualStyleBackColor = true;
      // 
      // AddConnectionControl
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.groupBox1);
      this.Name = "AddConnectionControl";
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.ResumeLayout(false);
    }

    #endregion

    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.CheckBox checkBox_addConnection;
    private System.Windows.Forms.Label label_alias;
    private System.Windows.Forms.TextBox textBox_alias;
    private System.Windows.Forms.Label label_repositoryName;
    private System.Windows.Forms.TextBox textBox_repositoryName;
    private System.Windows.Forms.CheckBox checkBox_setAsDefault;
  }
}
