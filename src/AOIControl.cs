/*
 * Keeps the spatial reference the user picks in the ArcGIS spatial reference dialog and shows its
 * name. MainForm polls IsValid to enable Next, calls Attach when the panel is shown and reads
 * AOISpatialReference when creating a new database.
 */
using System;
using System.Data;
using System.Windows.Forms;
using JTXPostInstallation.Properties;

using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.CatalogUI;
using ESRI.ArcGIS.Geodatabase;

namespace JTXPostInstallation
{
  public partial class AOIControl : UserControl, IJTXPostInstallPanel
  {
    ISpatialReference m_ipSR;

    public AOIControl()
    {
      InitializeComponent();
    }

    private void button_browseSR_Click(object sender, EventArgs e)
    {
      // launch the SR Dialog
      ISpatialReferenceDialog2 ipSRDialog = new SpatialReferenceDialogClass();
      // Cancelling the dialog gives a null result, which keeps any earlier choice, so IsValid
      // stays true once a reference has been chosen.
      ISpatialReference ipSR = ipSRDialog.DoModalCreate(true, false, false, 0);

      // set the string if we have one
      if (ipSR != null)
      {
        m_ipSR = ipSR;
        double west, east, north, south;
        west = east = north = south = 0.0;
        m_ipSR.GetDomain(out west, out east, out north, out south);
        textBox_sr.Text = m_ipSR.Name;
      }
    }

    #region IJTXPostInstallPanel Members

    public ISpatialReference AOISpatialReference
    {
      get { return m_ipSR; }
    }

    /// <summary>
    /// The workspace is not used here; Attach only moves focus to the browse button.
    /// </summary>
    public void Attach(IWorkspace ipWorkspace)
    {
      this.button_browseSR.Select();
    }

    public bool IsValid
    {
      get { return (m_ipSR != null); }
    }

    #endregion
  }
}
