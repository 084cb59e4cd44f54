namespace JTXPostInstallation
{
    partial class DataImportControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataImportControl));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.radioButton_noConfig = new System.Windows.Forms.RadioButton();
            this.radioButton_minConfig = new System.Windows.Forms.RadioButton();
            this.radioButton_quickConfig = new System.Windows.Forms.RadioButton();
            this.radioButton_custom = new System.Windows.Forms.RadioButton();
            this.pnlCustom = new System.Windows.Forms.Panel();
            this.button_browseConfig = new System.Windows.Forms.Button();
            this.textBox_customConfig = new System.Windows.Forms.TextBox();
            this.txtImportDesc = new System.Windows.Forms.TextBox();
            this.groupBox1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.pnlCustom.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.flowLayoutPanel1);
            this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.radioButton_noConfig);
            this.flowLayoutPanel1.Controls.Add(this.radioButton_minConfig);
            this.flowLayoutPanel1.Controls.Add(this.radioButton_quickConfig);
            this.flowLayoutPanel1.Controls.Add(this.radioButton_custom);
            this.flowLayoutPanel1.Controls.Add(this.pnlCustom);
            this.flowLayoutPanel1.Controls.Add(this.txtImportDesc);
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // radioButton_noConfig
            // 
            resources.ApplyResources(this.radioButton_noConfig, "radioButton_noConfig");
            this.radioButton_noConfig.Name = "radioButton_noConfig";
            this.radioButton_noConfig.UseVisualStyleBackColor = true;
            this.radioButton_noConfig.CheckedChanged += new System.EventHandler(this.radioButton_noConfig_CheckedChanged);
            // 
            // radioButton_minConfig
            // 
            resources.ApplyResources(this.radioButton_minConfig, "radioButton_minConfig");
            this.radioButton_minConfig.Checked = true;
            this.radioButton_minConfig.Name = "radioButton_minConfig";
            this.radioButton_minConfig.TabStop = true;
            this.radioButton_minConfig.UseVisualStyleBackColor = true;
            this.radioButton_minConfig.CheckedChanged += new System.EventHandler(this.radioButton_minConfig_CheckedChanged);
            // 
            // radioButton_quickConfig
            // 
            resources.ApplyResources(this.radioButton_quickConfig, "radioButton_quickConfig");
            this.radioButton_quickConfig.Name = "radioButton_quickConfig";
            this.radioButton_quickConfig.UseVisualStyleBackColor = true;
            this.radioButton_quickConfig.CheckedChanged += new System.EventHandler(this.radioButton_quickConfig_CheckedChanged);
            // 
            // radioButton_custom
            // 
            resources.ApplyResources(this.radioButton_custom, "radioButton_custom");
            this.radioButton_custom.Name = "radioButton_custom";
            this.radioButton_custom.UseVisualStyleBackColor = true;
            this.radioButton_custom.CheckedChanged += new System.EventHandler(this.radioButton_custom_CheckedChanged);
            // 
            // pnlCustom
            // 
            resources.ApplyResources(this.pnlCustom, "pnlCustom");
            this.pnlCustom.Controls.Add(this.button_browseConfig);
            this.pnlCustom.Controls.Add(this.textBox_customConfig);
            this.pnlCustom.Name = "pnlCustom";
            // 
            // button_browseConfig
            // 
            resources.ApplyResources(this.button_browseConfig, "button_browseConfig");
            this.button_browseConfig.Name = "button_browseConfig";
            this.button_browseConfig.UseVisualStyleBackColor = true;
            this.button_browseConfig.Click += new System.EventHandler(this.button_browseConfig_Click);
            // 
            // textBox_customConfig
            // 
            resources.ApplyResources(this.textBox_customConfig, "textBox_customConfig");
            this.textBox_customConfig.Name = "textBox_customConfig";
            this.textBox_customConfig.EnabledChanged += new System.EventHandler(this.textBox_customConfig_EnabledChanged);
            // 
            // txtImportDesc
            // 
            resources.ApplyResources(this.txtImportDesc, "txtImportDesc");
            this.txtImportDesc.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtImportDesc.Name = "txtImportDesc";
            this.txtImportDesc.ReadOnly = true;
            // 
            // DataImportControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "DataImportControl";
            this.Resize += new System.EventHandler(this.DataImportControl_Resize);
            this.groupBox1.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.pnlCustom.ResumeLayout(false);
            this.pnlCustom.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton radioButton_minConfig;
        private System.Windows.Forms.RadioButton radioButton_noConfig;
        private System.Windows.Forms.RadioButton radioButton_quickConfig;
        private System.Windows.Forms.Button button_browseConfig;
        private System.Windows.Forms.TextBox textBox_customConfig;
        private System.Windows.Forms.RadioButton radioButton_custom;
        private System.Windows.Forms.TextBox txtImportDesc;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Panel pnlCustom;
    }
}
