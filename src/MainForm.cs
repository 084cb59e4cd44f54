/*
 * Runs a step-by-step wizard that creates or upgrades a JTX repository in a geodatabase. The first
 * panel collects connection properties, prefilled from stored ones. Leaving it opens a workspace,
 * checks for the jobs table to choose between creating and upgrading, and builds the matching
 * panels into panel_container. Panels are shown one at a time by index, and a one-second timer
 * enables Next from the current panel's validity. Finish reads every panel through
 * m_controlLookup, creates or upgrades the repository, writes a log and swaps in a completion
 * panel. Closing the form checks in the JTX extension and shuts down ArcObjects.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using JTXPostInstallation.Properties;

using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.JTXUI.Forms;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.DataSourcesGDB;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.JTX.Utilities;
using ESRI.ArcGIS.CatalogUI;
using ESRI.ArcGIS.JTX;

namespace JTXPostInstallation
{
  public partial class MainForm : Form
  {
    // Panels where input is required
    private enum PanelType { ConnectionProperties, KeyConfig, AOI, 
                             /// <summary>
                             /// Keys for m_controlLookup. Only the current workflow's panels are
                             /// present: New adds KeyConfig, AOI, DataImport and AddConnection;
                             /// Upgrade adds UpgradeDB, DataImport and AddConnection.
                             /// </summary>
                             UpgradeDB, DataImport, AddConnection };
    /// <summary>
    /// Records which panel set is built, so LoadPostInstallPanels rebuilds only when the workflow
    /// changes; Undefined until the first successful Next.
    /// </summary>
    private enum UpgradeType { Undefined = 0, New = 1, Upgrade = 2 };
    /// <summary>
    /// Character class of the characters an alias may not contain: backslash, slash, colon,
    /// asterisk, question mark, angle brackets, pipe and double quote.
    /// </summary>
    private const string strInvalidAliasPattern = @"[\\/:\*\?<>\|""]";

    /// <summary>
    /// Lets PerformPostInstall reach each panel by role rather than by position; the
    /// ConnectionProperties entry survives every rebuild.
    /// </summary>
    private Dictionary<PanelType, UserControl> m_controlLookup;
    /// <summary>
    /// The panel now shown, which the timer polls for validity.
    /// </summary>
    Control m_currentControl;
    private System.Windows.Forms.Timer m_validationTimer = new System.Windows.Forms.Timer();
    /// <summary>
    /// Set when leaving the connection panel and passed to each panel's Attach.
    /// </summary>
    IWorkspace m_ipCurrentWorkspace;
    UpgradeType m_prevUpgradeType;
    /// <summary>
    /// Decided each time the connection panel is left; chooses create or upgrade in
    /// PerformPostInstall.
    /// </summary>
    bool m_bNewDB;
    /// <summary>
    /// Panels are added in wizard order, so this index is both the step number and the position in
    /// panel_container.Controls; 0 is the connection panel.
    /// </summary>
    int m_controlIndex;      // Index of current panel in panel_container

    public MainForm()
    {
      InitializeComponent();
      this.Icon = Properties.Resources.JTX_Post_Install;
      this.m_controlLookup = new Dictionary<PanelType, UserControl>();

      // Initialize the first panel -- ConnectionProperties
      ConnectionProperties connPropsPanel = new ConnectionProperties();

      // Stored connection properties are used to prefill the panel only when some exist.
      IPropertySet ipPtySet = JTXUtilities.RetrieveConnProps(null);
      if (ipPtySet.Count > 0)
        connPropsPanel.SetProperties(ipPtySet);

      this.SuspendLayout();
      this.panel_container.Controls.Add(connPropsPanel);
      connPropsPanel.Dock = DockStyle.Fill;
      connPropsPanel.ShowVersion = false;
      this.ResumeLayout(true);

      m_controlLookup.Add(PanelType.ConnectionProperties, connPropsPanel);
      m_currentControl = connPropsPanel;

      // Start our next button control ticker
      m_validationTimer.Interval = 1000;
      // Next's enabled state is refreshed every 1000 ms from the current panel, not on each edit,
      // so it can lag input by up to a second.
      m_validationTimer.Tick += new EventHandler(m_validationTimer_Tick);
      m_validationTimer.Start();
    }

    /// <summary>
    /// Wizard panels report IsValid and the connection panel reports ValidInput; any other control
    /// leaves Next as it is.
    /// </summary>
    void m_validationTimer_Tick(object sender, EventArgs e)
    {
      if (m_currentControl is IJTXPostInstallPanel)
        this.button_next.Enabled = ((IJTXPostInstallPanel)m_currentControl).IsValid;
      else if (m_currentControl is ConnectionProperties)
        this.button_next.Enabled = ((ConnectionProperties)m_currentControl).ValidInput();
    }

    private void button_help_Click(object sender, EventArgs e)
    {
      // open the post install help topic from the CHM
      string strJTXDir = JTXUtilities.GetJTXInstallDirectory();
      // The help file path is the JTX install directory joined with a relative CHM path from
      // resources.
      string strHelpFile = System.IO.Path.Combine(strJTXDir,
                            Resources.PathToHelpCHM);
      Help.ShowHelp(null, strHelpFile, Resources.PostInstallTopic);
    }

    private void button_back_Click(object sender, EventArgs e)
    {
      // hide the current control
      this.panel_container.Controls[m_controlIndex].Visible = false;
      // Reaching index 0 means the connection panel, which has no step before it.
      m_controlIndex--;
      if (m_controlIndex == 0)
        this.button_back.Enabled = false;
      // Any step back leaves the last panel, so the Finish label reverts to Next.
      this.button_next.Text = Resources.LabelNext;

      // show the control before
      this.panel_container.Controls[m_controlIndex].Visible = true;
      m_currentControl = panel_container.Controls[m_controlIndex];
    }

    private void button_next_Click(object sender, EventArgs e)
    {
      // The button's text picks its role: Finish runs the post-install, Close ends the wizard, and
      // anything else advances.
      if (this.button_next.Text == Resources.LabelFinish)
      {
        AddConnectionControl addConnCtrl = 
          (AddConnectionControl)m_controlLookup[PanelType.AddConnection];
        // The alias is checked only when a connection will be added; an alias like "a/b" is
        // rejected and the wizard stays on the last panel.
        if (addConnCtrl.AddConnection && System.Text.RegularExpressions.Regex.IsMatch(addConnCtrl.ConnectionAlias, strInvalidAliasPattern))
        {
          MessageBox.Show(Resources.ErrorInvalidAlias);
          return;
        }

        // perform the post-install
        PerformPostInstall();

        // store/update the connection properties if they exist
        if (m_controlLookup.ContainsKey(PanelType.ConnectionProperties))
        {
          // This runs after PerformPostInstall returns whether it succeeded or not, because that
          // method catches its own exceptions.
          ConnectionProperties connPropsCtrl =
            ((ConnectionProperties)m_controlLookup[PanelType.ConnectionProperties]);
          if (connPropsCtrl != null)
          {
            IPropertySet ipPtySet = connPropsCtrl.GetProperties();
            JTXUtilities.StoreConnProp(ipPtySet, null);
          }
        }
      }
      else if (this.button_next.Text == Resources.LabelClose)
      {
        this.Close();
      }
      else
      {
        // get a workspace to generate the dynamic panels with
        // note: server validation was done in validticker timer
        bool bConnOK = true;
        // Only leaving the connection panel opens a workspace and builds panels; later steps just
        // advance.
        if (panel_container.Controls[m_controlIndex] is ConnectionProperties)
        {
          ConnectionProperties connPropsCtrl =
            ((ConnectionProperties)panel_container.Controls[m_controlIndex]);
          IPropertySet ipPtySet = connPropsCtrl.GetProperties();
          try
          {
            Cursor.Current = Cursors.WaitCursor;
            // A thrown exception or a null workspace both count as a failed connection, reported
            // at the end of this method.
            m_ipCurrentWorkspace =
              Utilities.GetWorkspace(ipPtySet);
          }
          catch (Exception)
          {
            bConnOK = false;
          }
          finally
          {
            Cursor.Current = Cursors.Default;
          }

          if (m_ipCurrentWorkspace == null)
          {
            bConnOK = false;
          }
          else if (!(m_ipCurrentWorkspace is IGeodatabaseRelease4))
          {
            MessageBox.Show(this, Resources.MsgNotGeodatabase, Resources.MsgConnectionError, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return;
          }

          // build the new panels if we haven't yet
          if (bConnOK)
          {
            try
            {
              Cursor.Current = Cursors.WaitCursor;
              // Any exception from the jobs-table check or from building panels is shown as a
              // failed connection.
              m_bNewDB = IsNewDB();
              LoadPostInstallPanels(m_bNewDB);
            }
            catch (Exception)
            {
              bConnOK = false;
            }
            finally
            {
              Cursor.Current = Cursors.Default;
            }
          }
        }

        // move to the new controller panel if our validations were ok
        if (bConnOK)
        {
          this.panel_container.Controls[m_controlIndex].Visible = false;
          // Hide the current panel, step forward, then show the next one further below.
          m_controlIndex++;
          this.button_back.Enabled = true;
          if (panel_container.Controls[m_controlIndex] is IJTXPostInstallPanel)
          {
            // Enables Next at once from the new panel instead of waiting for the next timer tick.
            this.button_next.Enabled =
              ((IJTXPostInstallPanel)panel_container.Controls[m_controlIndex]).IsValid;
          }
          // The last panel gets Finish: with a new database the container holds 5 panels, so index
          // 4 does; with an upgrade it holds 4, so index 3 does.
          if (m_controlIndex >= (panel_container.Controls.Count - 1))
          {
            this.button_next.Text = Resources.LabelFinish;
          }

          // Build a default alias for the add connection control
          if (panel_container.Controls[m_controlIndex] is AddConnectionControl)
          {
            ConnectionProperties connPropsCtrl =
              ((ConnectionProperties)m_controlLookup[PanelType.ConnectionProperties]);
            // The default is the service plus "_" and the user name when one is given, e.g.
            // service "5151" and user "jtx" give "5151_jtx". It is written to both alias and
            // repository name each time this panel is reached, replacing earlier edits.
            string strAlias = connPropsCtrl.Service;
            if (connPropsCtrl.UserName.Length > 0)
              strAlias += "_" + connPropsCtrl.UserName;
            ((AddConnectionControl)panel_container.Controls[m_controlIndex]).ConnectionAlias = strAlias;
            ((AddConnectionControl)panel_container.Controls[m_controlIndex]).RepositoryName = strAlias;
          }

          this.panel_container.Controls[m_controlIndex].Visible = true;
          m_currentControl = panel_container.Controls[m_controlIndex];
          // Attach runs each time a panel is reached through Next, so panels must accept repeated
          // calls.
          if (m_currentControl is IJTXPostInstallPanel)
            ((IJTXPostInstallPanel)m_currentControl).Attach(m_ipCurrentWorkspace);
        }
        else
        {
          MessageBox.Show(this, Resources.MsgConnectionFailed, Resources.MsgConnectionError, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
      }
    }

    private void button_cancel_Click(object sender, EventArgs e)
    {
      // FormClosing then does the timer and license cleanup.
      this.DialogResult = DialogResult.Cancel;
      this.Close();
    }

    private bool IsNewDB()
    {
      // determine if this is a new database or an upgrade
      // check for the existence of the jobs table
      ConnectionProperties connPropsCtrl =
        ((ConnectionProperties)m_controlLookup[PanelType.ConnectionProperties]);

      // Opens a second connection through the SDE workspace factory from the panel's properties,
      // separate from m_ipCurrentWorkspace. The database counts as new when the jobs table does
      // not exist.
      IWorkspaceFactory ipWSFactory = new SdeWorkspaceFactoryClass();
      IWorkspace2 ipWorkspace =
        ipWSFactory.Open(connPropsCtrl.GetProperties(), 0) as IWorkspace2;
      return (!(ipWorkspace.get_NameExists(esriDatasetType.esriDTTable,
                                         ESRI.ArcGIS.JTX.Utilities.Constants.JTX_TABLE_JTX_JOBS_TABLE)));
    }

    /// <summary>
    /// Builds the workflow's panels the first time, or replaces them when the database type changed
    /// since the last connect. Reconnecting to the same type keeps the existing panels and what was
    /// entered in them.
    /// </summary>
    private void LoadPostInstallPanels(bool bNewDB)
    {
      // the current UI is for the other worflow -- reset UI
      if (m_prevUpgradeType == UpgradeType.Undefined ||
        ((m_prevUpgradeType == UpgradeType.Upgrade) && (bNewDB == true)) ||
        ((m_prevUpgradeType == UpgradeType.New) && (bNewDB == false)))
      {
        // delete all but the first panel in the list (the connectionproperties)
        int numPanels = panel_container.Controls.Count;
        if (numPanels > 1)
        {
          // Removes from the end back to index 1 so the remaining indexes do not shift; index 0 is
          // the connection panel. Each removed panel is disposed, and the lookup is reset to hold
          // only the connection panel.
          for (int i = (numPanels-1); i > 0; i--)
          {
            Control removedPanel = panel_container.Controls[i];
            panel_container.Controls.RemoveAt(i);
            removedPanel.Dispose();
          }
          // remove the other types
          UserControl conPropsPanel = m_controlLookup[PanelType.ConnectionProperties];
          m_controlLookup.Clear();
          m_controlLookup.Add(PanelType.ConnectionProperties,conPropsPanel);
        }

        // create the panels and add to UI
        if (bNewDB)
        {
          // load all new database panels
          ConfigurationKeywordControl newConfigKeyPanel = new ConfigurationKeywordControl();
          // Each panel is added hidden and docked to fill the container; the order of Add calls is
          // the wizard's step order.
          newConfigKeyPanel.Visible = false;
          panel_container.Controls.Add(newConfigKeyPanel);
          newConfigKeyPanel.Dock = DockStyle.Fill;
          m_controlLookup.Add(PanelType.KeyConfig, newConfigKeyPanel);

          AOIControl newAOIPanel = new AOIControl();
          newAOIPanel.Visible = false;
          panel_container.Controls.Add(newAOIPanel);
          newAOIPanel.Dock = DockStyle.Fill;
          m_controlLookup.Add(PanelType.AOI, newAOIPanel);

          DataImportControl newDataImportPanel = new DataImportControl();
          newDataImportPanel.Visible = false;
          panel_container.Controls.Add(newDataImportPanel);
          newDataImportPanel.Dock = DockStyle.Fill;
          m_controlLookup.Add(PanelType.DataImport, newDataImportPanel);

          AddConnectionControl newAddConnPanel = new AddConnectionControl();
          newAddConnPanel.Visible = false;
          panel_container.Controls.Add(newAddConnPanel);
          newAddConnPanel.Dock = DockStyle.Fill;
          m_controlLookup.Add(PanelType.AddConnection, newAddConnPanel);
          m_prevUpgradeType = UpgradeType.New;
        }
        else
        {
          UpgradeDBControl upgradeDBPanel = new UpgradeDBControl();
          upgradeDBPanel.Visible = false;
          panel_container.Controls.Add(upgradeDBPanel);
          upgradeDBPanel.Dock = DockStyle.Fill;
          m_controlLookup.Add(PanelType.UpgradeDB, upgradeDBPanel);

          DataImportControl newDataImportPanel = new DataImportControl();
          newDataImportPanel.Visible = false;
          // Marks the data import panel as part of the upgrade workflow.
          newDataImportPanel.Upgrade = true;
          panel_container.Controls.Add(newDataImportPanel);
          newDataImportPanel.Dock = DockStyle.Fill;
          m_controlLookup.Add(PanelType.DataImport, newDataImportPanel);

          AddConnectionControl newAddConnPanel = new AddConnectionControl();
          newAddConnPanel.Visible = false;
          panel_container.Controls.Add(newAddConnPanel);
          newAddConnPanel.Dock = DockStyle.Fill;
          m_controlLookup.Add(PanelType.AddConnection, newAddConnPanel);
          m_prevUpgradeType = UpgradeType.Upgrade;
        }
      }
    }

    private void PerformPostInstall()
    {
      Cursor.Current = Cursors.WaitCursor;
      // The log path is the TEMP environment variable's folder plus a fixed file name. The same
      // path goes to CreateDB or UpgradeDB and to the completion panel.
      String strLogFile = Environment.GetEnvironmentVariable("TEMP") + "\\WMXDatabaseUpgradeLog.txt";

      try
      {
        // Log messages are buffered by Utilities.LogMessage and flushed with WriteLog; the buffer
        // is cleared first so earlier runs do not leak in.
        System.GC.Collect();
        Utilities.ClearLog();

        // get the connection properties
        ConnectionProperties connPropsCtrl =
          ((ConnectionProperties)m_controlLookup[PanelType.ConnectionProperties]);
        IPropertySet ipPtySet = connPropsCtrl.GetProperties();

        // our success variable
        bool bCreatedDB = false;

        // determine if this db is new or old
        if (m_bNewDB)
        {
          Utilities.LogMessage("Creating new database repository...");

          // gather the new options
          Utilities.LogMessage("Gathering post-install options...");
          ConfigurationKeywordControl configKeyCtrl =  
            ((ConfigurationKeywordControl)m_controlLookup[PanelType.KeyConfig]);
          AOIControl aoiCtrl = 
            ((AOIControl)m_controlLookup[PanelType.AOI]);
          DataImportControl dataImpCtrl =
            ((DataImportControl)m_controlLookup[PanelType.DataImport]);
          AddConnectionControl addConnCtrl =
            ((AddConnectionControl)m_controlLookup[PanelType.AddConnection]);
          string strConfigFile = dataImpCtrl.ConfigFile;
          ISpatialReference ipSR = aoiCtrl.AOISpatialReference;
          Utilities.LogMessage("Completed gathering post-install options");

          // Without a spatial reference nothing is created and bCreatedDB stays false, so the
          // completion panel still appears and reports failure.
          if (ipSR == null)
          {
            MessageBox.Show(this, Resources.MsgUndefinedSpatialReference, Resources.MsgErrorCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
          }
          else
          {
            // create the database
            Utilities.LogMessage("Creating the database tables...");
            // Messages gathered so far are written to the log file and cleared before CreateDB
            // receives the same path.
            Utilities.WriteLog(strLogFile, false);
            Utilities.ClearLog();
            bCreatedDB =
              PostInstaller.CreateDB(
                ipPtySet,
                ipSR,
                configKeyCtrl.ConfigurationKeyword,
                strLogFile,
                addConnCtrl.RepositoryName);

            if (bCreatedDB)
            {
              // import the post install configuration options
              if (strConfigFile != null)
              {
                Utilities.LogMessage("Importing JTX database configuration...");
                PostInstaller.ImportConfiguration(ipPtySet, strConfigFile, false);
                Utilities.LogMessage("Finished importing");
                PostInstaller.UpdateGUIDs(ipPtySet);
              }

              // add connection if specified
              if (addConnCtrl.AddConnection)
              {
                Utilities.LogMessage("Creating a connection to the repository...");
                PostInstaller.CreateConnectionFile(
                  addConnCtrl.ConnectionAlias,
                  ipPtySet,
                  addConnCtrl.SetAsDefault);
                Utilities.LogMessage("Connection created");
              }
            }
            else
            {
              Utilities.LogMessage("Failed creating the database tables");
            }
          }
        }
        else
        {
          // Perform database upgrade
          UpgradeDBControl upgradeDBCtrl =
            ((UpgradeDBControl)m_controlLookup[PanelType.UpgradeDB]);
          DataImportControl dataImpCtrl =
            ((DataImportControl)m_controlLookup[PanelType.DataImport]);
          string strConfigFile = dataImpCtrl.ConfigFile;
          AddConnectionControl addConnCtrl =
            ((AddConnectionControl)m_controlLookup[PanelType.AddConnection]);

          Utilities.LogMessage("Upgrading the database tables...");
          Utilities.WriteLog(strLogFile, false);
          Utilities.ClearLog();
          bCreatedDB =
            PostInstaller.UpgradeDB(
              ipPtySet,
              upgradeDBCtrl.ConfigurationKeyword,
              strLogFile,
              addConnCtrl.RepositoryName);

          // always update the guids on upgrade
          PostInstaller.UpdateGUIDs(ipPtySet);

          if (bCreatedDB)
          {
            // also import the post install configuration options
            if (strConfigFile != null)
            {
              Utilities.LogMessage("Importing JTX database configuration...");
              PostInstaller.ImportConfiguration(ipPtySet, strConfigFile,true);
              Utilities.LogMessage("Finished importing");
              PostInstaller.UpdateGUIDs(ipPtySet);
            }

            // add connection if specified
            if (addConnCtrl.AddConnection)
            {
              Utilities.LogMessage("Creating a connection to the repository...");
              PostInstaller.CreateConnectionFile(addConnCtrl.ConnectionAlias, ipPtySet, addConnCtrl.SetAsDefault);
              Utilities.LogMessage("Connection created");
            }
          }
        }

        // Writes the messages buffered since the create or upgrade call.
        Utilities.WriteLog(strLogFile, true);
        Utilities.ClearLog();

        // determine success of operation and go to the complete panel
        PostInstallComplete completePanel =
          new PostInstallComplete(bCreatedDB, strLogFile);
        // Only the completion panel remains; Back and Cancel are disabled and Next becomes Close,
        // so the wizard can only be closed from here.
        panel_container.Controls.Clear();
        panel_container.Controls.Add(completePanel);
        this.button_back.Enabled = false;
        this.button_cancel.Enabled = false;
        this.button_next.Enabled = true;
        this.button_next.Text = Resources.LabelClose;
      }
      catch (Exception ex)
      {
        // On an exception the error is shown and logged, and the wizard stays on the last panel
        // with Finish, so the user can try again.
        MessageBox.Show(this, ex.Message, Resources.MsgErrorCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        Utilities.LogMessage("EXCEPTION: " + ex.Message);
        Utilities.WriteLog(strLogFile, true);
        Utilities.ClearLog();
      }
      finally
      {
        Cursor.Current = Cursors.Default;
      }
    }

    /// <summary>
    /// Runs on every close, Cancel included, so the validation timer is released, the JTX extension
    /// is checked in and ArcObjects shut down.
    /// </summary>
    private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
    {
      // The timer is disposed first so no tick runs while the form closes.
      m_validationTimer.Dispose();
      // make sure we no longer hold the license
      IAoInitialize ipAOInit = new AoInitializeClass();
      ipAOInit.CheckInExtension(esriLicenseExtensionCode.esriLicenseExtensionCodeJTX);
      ipAOInit.Shutdown();
    }
  }
}
