// Stand-in for the host platform's job-tracking forms (ESRI.ArcGIS.JTXUI, ESRI.ArcGIS.JTXUI.Forms): plain
// Windows Forms with only the members that the program calls.
using System.Windows.Forms;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.JTX;

namespace ESRI.ArcGIS.JTXUI
{
    /// <summary>Lists a configuration's conflicts with the repository; OK resolves them in favour of the file.</summary>
    public class frmImportConflicts : Form
    {
        public DialogResult ShowDialog(IJTXDatabase database, IJTXXMLStreamReader reader)
        {
            JTXXMLStreamReader conflicts = (JTXXMLStreamReader)reader;
            ListBox list = new ListBox { Name = "listBox_conflicts", Left = 12, Top = 12, Width = 360, Height = 200 };
            list.Items.AddRange(conflicts.ValidationConflicts.ToArray());
            list.Items.AddRange(conflicts.ImportConflicts.ToArray());
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 216, Top = 224 };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 297, Top = 224 };
            Text = "Import Conflicts";
            ClientSize = new System.Drawing.Size(384, 260);
            Controls.AddRange(new Control[] { list, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
            DialogResult result = ShowDialog();
            conflicts.Resolved = result == DialogResult.OK;
            return result;
        }
    }
}

namespace ESRI.ArcGIS.JTXUI.Forms
{
    /// <summary>Boxes for the geodatabase connection's properties.</summary>
    public class ConnectionProperties : UserControl
    {
        private static readonly string[] s_names = { "SERVER", "INSTANCE", "DATABASE", "USER", "PASSWORD", "VERSION" };
        private static readonly string[] s_labels = { "Server:", "Instance:", "Database:", "User:", "Password:", "Version:" };
        private readonly TextBox[] m_boxes = new TextBox[s_names.Length];
        private readonly Label m_versionLabel;

        public ConnectionProperties()
        {
            Label label = null;
            for (int i = 0; i < s_names.Length; i++)
            {
                label = new Label { Text = s_labels[i], Left = 12, Top = 18 + 30 * i, Width = 90 };
                m_boxes[i] = new TextBox { Name = "textBox_" + s_names[i].ToLower(), Left = 110, Top = 15 + 30 * i, Width = 300 };
                Controls.Add(label);
                Controls.Add(m_boxes[i]);
            }
            m_boxes[4].UseSystemPasswordChar = true;
            m_versionLabel = label;
        }

        public bool ShowVersion
        {
            set { m_versionLabel.Visible = m_boxes[5].Visible = value; }
        }

        public string Service { get { return m_boxes[1].Text; } }
        public string UserName { get { return m_boxes[3].Text; } }

        public IPropertySet GetProperties()
        {
            IPropertySet props = new PropertySetClass();
            for (int i = 0; i < s_names.Length; i++)
                props.SetProperty(s_names[i], m_boxes[i].Text);
            return props;
        }

        public void SetProperties(IPropertySet props)
        {
            for (int i = 0; i < s_names.Length; i++)
                m_boxes[i].Text = (string)props.GetProperty(s_names[i]) ?? "";
        }

        /// <summary>Server, instance, database and user are filled.</summary>
        public bool ValidInput()
        {
            for (int i = 0; i < 4; i++)
                if (m_boxes[i].Text.Length == 0)
                    return false;
            return true;
        }
    }
}
