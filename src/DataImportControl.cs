/*
 * Lets the user choose which configuration to load: none, minimal, quick-start, or a custom XML
 * file picked by path. Each radio button's CheckedChanged handler rewrites the read-only
 * description box to match the choice. The Upgrade setter switches the title, the description and
 * which choices are visible, and it stores a flag that the none and minimal handlers read to pick
 * their wording. ConfigFile turns the checked button into a path, and IsValid checks only that a
 * custom path has been entered.
 */
using System;
using System.Windows.Forms;

namespace JTXPostInstallation
{
    public partial class DataImportControl : UserControl, IJTXPostInstallPanel
    {
        /// <summary>
        /// Stays false until Upgrade is set; the none and minimal handlers read it to choose
        /// upgrade or new-repository text.
        /// </summary>
        bool m_bUpgrade;

        public DataImportControl()
        {
            InitializeComponent();
            // Minimal is checked by default, so the description starts with the matching
            // minimal-config text.
            txtImportDesc.Text = Properties.Resources.ConfigDescMinConfig;
            groupBox1.Text = Properties.Resources.ImportOptionsTitle;
        }

        private void radioButton_custom_CheckedChanged(object sender, EventArgs e)
        {
            txtImportDesc.Text = Properties.Resources.ConfigDescCustomConfig;

            // This handler also runs when custom is unchecked, and that is when this line disables
            // the path box.
            textBox_customConfig.Enabled = radioButton_custom.Checked;
        }

        private void textBox_customConfig_EnabledChanged(object sender, EventArgs e)
        {
            // Ties the browse button to the path box, so browsing is only possible while custom is
            // checked.
            button_browseConfig.Enabled = textBox_customConfig.Enabled;
        }

        private void button_browseConfig_Click(object sender, EventArgs e)
        {
            OpenFileDialog oFD = new OpenFileDialog();
            oFD.AddExtension = true;
            oFD.CheckFileExists = true;
            oFD.DefaultExt = JTXPostInstallation.Properties.Resources.xml;
            oFD.DereferenceLinks = true;
            oFD.Filter = Properties.Resources.xmlfilter;
            oFD.Multiselect = false;
            oFD.Title = Properties.Resources.configtitle;
            oFD.ValidateNames = true;
            // Only an OK result replaces the path, so cancelling keeps the earlier text;
            // CheckFileExists makes the dialog refuse names of files that do not exist.
            if (oFD.ShowDialog(this) == DialogResult.OK)
            {
                textBox_customConfig.Text = oFD.FileName;
            }
        }

        public string ConfigFile
        {
            get
            {
                // Buttons are tested in the order quick-start, custom, minimal; when none of them
                // is checked, the no-config choice gives null.
                if (radioButton_quickConfig.Checked)
                {
                    return JTXPostInstallation.Utilities.GetSchemaFileLocation(Properties.Resources.FileJTXQuickStartConfiguration);
                }
                else if (radioButton_custom.Checked)
                {
                    // The typed or browsed text is returned as is, with no check that the file
                    // exists.
                    return textBox_customConfig.Text;
                }
                else if (radioButton_minConfig.Checked)
                {
                    return JTXPostInstallation.Utilities.GetSchemaFileLocation(Properties.Resources.FileJTXMinConfiguration);
                }
                else
                {
                    return null;
                }
            }
        }

        public bool Upgrade
        {
            set
            {
                // Stored before the text changes so the none and minimal handlers use the new mode
                // from then on.
                m_bUpgrade = value;
                // An upgrade hides the custom and quick-start choices, leaving only none and
                // minimal; a new repository shows all four.
                if (m_bUpgrade)
                {
                    this.groupBox1.Text = Properties.Resources.MergeOptionsTitle;
                    txtImportDesc.Text = Properties.Resources.ConfigDescMinUpgrade;

                    radioButton_custom.Visible = false;
                    radioButton_quickConfig.Visible = false;
                    pnlCustom.Visible = false;
                }
                else
                {
                    this.groupBox1.Text = Properties.Resources.ImportOptionsTitle;
                    txtImportDesc.Text = Properties.Resources.ConfigDescMinConfig;

                    radioButton_custom.Visible = true;
                    radioButton_quickConfig.Visible = true;
                    pnlCustom.Visible = true;
                }
            }
        }

        #region IJTXPostInstallPanel Members

        public void Attach(ESRI.ArcGIS.Geodatabase.IWorkspace ipWorkspace)
        {
            //not used
        }

        public bool IsValid
        {
            get
            {
                if (radioButton_custom.Checked)
                {
                    // A blank box fails, but a single space passes because only the length is
                    // tested.
                    return (textBox_customConfig.Text.Length > 0);
                }

                return true;
            }
        }

        #endregion

        private void radioButton_noConfig_CheckedChanged(object sender, EventArgs e)
        {
            if (m_bUpgrade)
            {
                txtImportDesc.Text = Properties.Resources.ConfigDescNoUpgrade;
            }
            else
            {
                txtImportDesc.Text = Properties.Resources.ConfigDescNoConfig;
            }
        }

        private void radioButton_minConfig_CheckedChanged(object sender, EventArgs e)
        {
            if (m_bUpgrade)
            {
                txtImportDesc.Text = Properties.Resources.ConfigDescMinUpgrade;
            }
            else
            {
                txtImportDesc.Text = Properties.Resources.ConfigDescMinConfig;
            }
        }

        private void radioButton_quickConfig_CheckedChanged(object sender, EventArgs e)
        {
            txtImportDesc.Text = Properties.Resources.ConfigDescQuickConfig;
        }

        private void DataImportControl_Resize(object sender, EventArgs e)
        {
            // Fills the flow panel's width less the box's side margins; for example, a 400-pixel
            // panel with margins of 3 and 3 gives 394.
            txtImportDesc.Width = flowLayoutPanel1.Width - txtImportDesc.Margin.Left - txtImportDesc.Margin.Right;
        }
    }
}
