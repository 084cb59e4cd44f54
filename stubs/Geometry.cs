// Stand-in for the host platform's spatial references (ESRI.ArcGIS.Geometry) and their dialog (ESRI.ArcGIS.CatalogUI).
// Not the host: there is no projection engine; a spatial reference is the coordinate system's name with a fixed domain.
using System.Windows.Forms;

namespace ESRI.ArcGIS.Geometry
{
    public enum esriGeometryType { esriGeometryPolygon = 4 }

    public interface ISpatialReference
    {
        string Name { get; }
        void GetDomain(out double xMin, out double xMax, out double yMin, out double yMax);
    }

    internal class SpatialReference : ISpatialReference
    {
        internal SpatialReference(string name) { Name = name; }

        public string Name { get; private set; }

        public void GetDomain(out double xMin, out double xMax, out double yMin, out double yMax)
        {
            xMin = yMin = -450359962737.05;
            xMax = yMax = 450359962737.05;
        }
    }
}

namespace ESRI.ArcGIS.CatalogUI
{
    using ESRI.ArcGIS.Geometry;

    public interface ISpatialReferenceDialog2
    {
        ISpatialReference DoModalCreate(bool bProjected, bool bGeographic, bool bVertical, int hWnd);
    }

    /// <summary>A modal dialog where a coordinate system's name is entered: OK gives it, Cancel null.</summary>
    public class SpatialReferenceDialogClass : ISpatialReferenceDialog2
    {
        public ISpatialReference DoModalCreate(bool bProjected, bool bGeographic, bool bVertical, int hWnd)
        {
            using (Form form = new Form())
            {
                TextBox name = new TextBox { Name = "textBox_name", Left = 12, Top = 12, Width = 260 };
                Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 116, Top = 44 };
                Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 197, Top = 44 };
                form.Text = "Spatial Reference";
                form.ClientSize = new System.Drawing.Size(284, 80);
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.Controls.AddRange(new Control[] { name, ok, cancel });
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                if (form.ShowDialog() != DialogResult.OK || name.Text.Trim().Length == 0)
                    return null;
                return new SpatialReference(name.Text.Trim());
            }
        }
    }
}
