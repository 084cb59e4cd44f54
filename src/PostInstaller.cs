/*
 * Sets up a workflow (WMX/JTX) repository after installation: it creates or upgrades the database
 * schema, registers connection files, imports a configuration XML file, and rewrites GUIDs in
 * existing tables. CreateDB and UpgradeDB both run the same upgrade manager call first, and only
 * on success create or extend the AOI polygon feature class. ImportConfiguration registers a
 * temporary connection under a fresh GUID name and does all its writes inside one workspace
 * transaction: parse the XML, settle conflicts through a dialog or fall back to a minimum
 * configuration, optionally clear the database, import, and make the current user an
 * administrator. It then deletes the temporary connection file, whose folder it reads from the
 * registry. UpdateGUIDs maps fixed old GUID values to new ones in six tables, using hard-coded
 * dictionaries.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ESRI.ArcGIS.JTX;
using ESRI.ArcGIS.JTX.Utilities;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geometry;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using ESRI.ArcGIS.JTXUI;
using System.Runtime.InteropServices;

namespace JTXPostInstallation
{
    /// <summary>
    /// Stateless helper class: every member is static, and each public or internal entry point
    /// opens its own workspace or database from the arguments it receives.
    /// </summary>
    internal static class PostInstaller
    {
        /// <summary>
        /// Upgrades an existing WMX database.
        /// </summary>
        /// <param name="ipPropSet">An IPropertySet containing the connection properties for the database</param>
        /// <returns>true if upgrading is successful, false otherwise</returns>
        public static bool UpgradeDB(IPropertySet ipPropSet, string strConfigKeyword, string strLogFile, string strRepositoryName)
        {
            // UpgradeDB and CreateDB make this same UpgradeDatabase call. They differ only in the
            // AOI feature class step that follows it.
            JTXDatabaseUpgradeManager upgradeManager = new JTXDatabaseUpgradeManager();
            // The upgrade manager and the AOI step both use this one workspace, so the feature
            // class change lands in the database that was just upgraded.
            IWorkspace ipWS = Utilities.GetWorkspace(ipPropSet);
            bool bResult = upgradeManager.UpgradeDatabase(ipWS, strConfigKeyword, strLogFile, strRepositoryName);
            if (bResult)
            {
                // Adds the OBJECT_MODIFIED and LAST_SYNC fields only if they are missing. If the
                // AOI class does not exist, nothing is created here.
                UpgradeAOIFeatureClass(ipWS);
            }
            // The return value reflects only the upgrade manager call. An exception from the AOI
            // step is not caught, so it propagates instead of turning into false.
            return bResult;
        }

        /// <summary>
        /// Creates a WMX database
        /// </summary>
        /// <param name="ipPropSet">An IPropertySet containing the connection properties for the database</param>
        /// <param name="ipAOISR">An ISpatialReference containing the spatial reference for the AOI feature class</param>
        /// <returns>true if database creation is successful, false otherwise</returns>
        public static bool CreateDB(IPropertySet ipPropSet, ISpatialReference ipAOISR, string strConfigKeyword, string strLogFile, string strRepositoryName)
        {
            JTXDatabaseUpgradeManager upgradeManager = new JTXDatabaseUpgradeManager();
            IWorkspace ipWS = Utilities.GetWorkspace(ipPropSet);
            // A new repository goes through the same UpgradeDatabase call as an existing one, on
            // the workspace opened from the connection properties.
            bool bResult = upgradeManager.UpgradeDatabase(ipWS, strConfigKeyword, strLogFile, strRepositoryName);
            if (bResult)
            {
                // Builds the AOI polygon class with the caller's spatial reference and
                // configuration keyword. The step is skipped if a feature class with that name
                // already exists.
                CreateAOIFeatureClass(ipWS, ipAOISR, strConfigKeyword);
            }
            return bResult;
        }

        /// <summary>
        /// Creates the JTX connection file.
        /// </summary>
        /// <param name="strConnectionName">The connection name.</param>
        /// <param name="ipPropSet">An IPropertySet containing the connection properties for the database.</param>
        public static void CreateConnectionFile(string strConnectionName, IPropertySet ipPropSet, bool bSetAsDefault)
        {
            // The connection manager registers the properties under strConnectionName.
            // ImportConfiguration then looks the database up by this same name.
            IJTXDatabaseConnectionManager ipDBConnMgr = new JTXDatabaseConnectionManagerClass();
            ipDBConnMgr.AddConnection(strConnectionName, ipPropSet);
            if (bSetAsDefault)
            {
                // The connection becomes active only when asked. ImportConfiguration passes false,
                // so its temporary connection does not replace the active database.
                ipDBConnMgr.SetActiveDatabase(strConnectionName);
            }
        }

        /// <summary>
        /// Helper method to enforce garbage collection and free up references to the managed environment
        /// </summary>
        private static void InvokeGC()
        {
            // Collect followed by WaitForPendingFinalizers lets finalizers of objects that just
            // became unreachable, such as dropped XML strings and readers, run before the next
            // large allocation or COM call.
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        /// <summary>
        /// Imports the information found in a given configuration file into the WMX database
        /// </summary>
        /// <param name="ipPropSet">An IPropertySet containing the connection properties for the WMX database</param>
        /// <param name="strConfigFile">The name of the configuration file</param>
        /// <param name="bMerge">Indicates if the configuration file is to be merged with existing information in the WMX database</param>
        /// <returns>true if the import was successsful, false otherwise</returns>
        public static bool ImportConfiguration(IPropertySet ipPropSet, string strConfigFile, bool bMerge)
        {
            // A fresh GUID gives the temporary connection a name that cannot clash with an
            // existing one. The finally block reuses this same string to find and delete the
            // connection file.
            string strTempDBName = Guid.NewGuid().ToString();
            try
            {
                // Create a temporary connection file
                PostInstaller.CreateConnectionFile(strTempDBName, ipPropSet, false);

                IJTXDatabaseManager2 ipDBMgr = new JTXDatabaseManagerClass();
                // Opens the repository through the temporary connection registered just above. The
                // connection must be added before GetDatabase can resolve the name.
                IJTXDatabase ipDB = ipDBMgr.GetDatabase(strTempDBName);
                ITransactions ipTransactions = ipDB.JTXWorkspace as ITransactions;
                // Every write below (clearing, import, admin user row) happens inside this one
                // transaction. It is committed only after all of them succeed and aborted in the
                // catch below.
                ipTransactions.StartTransaction();
                try
                {
                    IJTXTransfer ipTransfer = ipDB as IJTXTransfer;
                    bool bValidationConflicts = false;
                    FileInfo F = new FileInfo(strConfigFile);
                    int size = 0;
                    if (F == null)
                    {
                        size = 100000;
                    }
                    else
                    {
                        // Pre-sizes the StringBuilder to the file length plus 300 characters so it
                        // seldom has to grow. For example, a 10,000-byte file gives a capacity of
                        // 10,300.
                        size = (int)F.Length + 300;
                    }
                    // UTF-8 is the default encoding, but the true argument lets a byte order mark
                    // in the file select another encoding.
                    TextReader File = new StreamReader(strConfigFile, Encoding.UTF8, true, 1);
                    StringBuilder SB = new StringBuilder(size);
                    try
                    {
                        // The reader and builder go to JTXUtilities.GetXMLSafeString. The
                        // builder's contents are then used as the XML text, and the finally block
                        // closes the file even if that call throws.
                        JTXUtilities.GetXMLSafeString(SB, File);
                    }
                    finally
                    {
                        File.Close();
                    }
                    File = null;
                    string strXML = SB.ToString();
                    SB = null;
                    // Drops the references to the reader and builder, then forces a collection, so
                    // only the single XML string remains in memory before parsing.
                    InvokeGC();

                    // ReadXML parses the XML into a reader without importing it yet. Validation
                    // problems come back through the out flag, and import conflicts through
                    // xmlReader.ImportConflicts.
                    IJTXXMLStreamReader xmlReader = ipTransfer.ReadXML(strXML, out bValidationConflicts);
                    if (bValidationConflicts || xmlReader.ImportConflicts.Count > 0)
                    {
                        // Display dialog box for conflicts wrapper
                        frmImportConflicts frmConflicts = new frmImportConflicts();
                        // An OK result from the conflicts dialog clears the validation flag, and
                        // the same reader is imported below.
                        if (frmConflicts.ShowDialog(ipDB, xmlReader) == DialogResult.OK)
                        {
                            // Conflicts resolved, proceed with the import
                            bValidationConflicts = false;
                        }
                        else
                        {
                            // Fall back to importing the minimum configuration
                            if (MessageBox.Show(Properties.Resources.ImportConfigConflicts,
                                Properties.Resources.ImportConfigConflictsCaption,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Asterisk) == DialogResult.OK)
                            {
                                // Frees the rejected XML string and releases the COM reader before
                                // loading the fallback file, so the two parsed configurations are
                                // not held in memory together.
                                strXML = "";
                                strXML = null;
                                Marshal.ReleaseComObject(xmlReader);
                                xmlReader = null;
                                InvokeGC();

                                // The minimum configuration file is located through
                                // Utilities.GetSchemaFileLocation by its resource file name. It is
                                // read whole with ReadToEnd rather than through GetXMLSafeString.
                                string strMinSchemaFile = Utilities.GetSchemaFileLocation(Properties.Resources.FileJTXMinConfiguration);
                                File = new StreamReader(strMinSchemaFile);
                                strXML = File.ReadToEnd();
                                File.Close();
                                File = null;

                                bValidationConflicts = false;
                                // The reader built from the minimum configuration is imported as
                                // is. Its conflicts are not passed through the dialog again.
                                xmlReader = ipTransfer.ReadXML(strXML, out bValidationConflicts);
                            }
                            else
                            {
                                // Declining the fallback message makes the method return false.
                                // The outer finally still removes the temporary connection file.
                                return false;
                            }
                        }
                    }
                    strXML = "";
                    strXML = null;
                    // Releases the XML text before the import, since from here on only the parsed
                    // reader is needed.
                    InvokeGC();
                    if (!bMerge)
                    {
                        // Without merge, the existing configuration is cleared first, so the
                        // import replaces it instead of adding to it.
                        ipTransfer.ClearDatabase();
                    }
                    // The XML string argument is null because the already parsed reader supplies
                    // the content. The validation flag is overwritten by this call and not checked
                    // afterwards.
                    ipTransfer.ImportXML(null, out bValidationConflicts, xmlReader);

                    // Runs inside the open transaction, so the administrator row is committed or
                    // aborted together with the imported configuration.
                    AddCurrentUserAsAdmin(ipDB);

                    // Commit comes before the reader is released. An exception on either path goes
                    // to the catch, which aborts the transaction.
                    ipTransactions.CommitTransaction();
                    Marshal.ReleaseComObject(xmlReader);
                    xmlReader = null;
                }
                catch (Exception inner)
                {
                    // Rolls back every write made since StartTransaction, then rethrows the
                    // original exception to the caller after the finally block runs.
                    ipTransactions.AbortTransaction();
                    throw;
                }
            }
            finally
            {
                // Remove connection file used for import
                RegistryKey HKLM = Registry.LocalMachine;
                // The connection file folder is read from a value under HKEY_LOCAL_MACHINE, whose
                // key and value names come from resources. Environment variables in it are
                // expanded.
                RegistryKey JTXKey = HKLM.OpenSubKey(JTXPostInstallation.Properties.Resources.RegJTXKey);
                string strConnPath = (string)JTXKey.GetValue(Properties.Resources.RegConnPath);
                JTXKey.Close();
                strConnPath = Environment.ExpandEnvironmentVariables(strConnPath);
                // strTempDBName is reused to hold the full path <connection folder>\<guid>.jtc of
                // the temporary connection file.
                strTempDBName = Path.Combine(strConnPath, strTempDBName + ".jtc");
                if (File.Exists(strTempDBName))
                {
                    // Any deletion error is caught and discarded, so it neither replaces an
                    // exception coming from the import nor changes the method's result.
                    try
                    {
                        File.Delete(strTempDBName);
                    }
                    catch (Exception ex)
                    {
                    }
                }
            }
            // Reached only when the import committed. Both the fallback path and the conflict-free
            // path end here with true.
            return true;
        }

        /// <summary>
        /// Adds the current user to the JTX_USERS_TABLE as an administrator
        /// </summary>
        /// <param name="db">The WMX database where the user row will be added</param>
        private static void AddCurrentUserAsAdmin(IJTXDatabase db)
        {

            // Table names are qualified through the database, so the SQL and OpenTable calls below
            // work on enterprise geodatabases where names carry an owner prefix.
            string strPropTableName = db.QualifyDatasetName(Constants.JTX_TABLE_JTX_PROPERTIES_TABLE);
            string strUsersTableName = db.QualifyDatasetName(Constants.JTX_TABLE_JTX_USERS_TABLE);

            IFeatureWorkspace ipFWS = (IFeatureWorkspace)db.JTXWorkspace;
            ITable ipTable = ipFWS.OpenTable(strUsersTableName);
            ITable ipPropTable = ipFWS.OpenTable(strPropTableName);

            // Without domain security the stored user name is the bare Windows login. With it, the
            // name becomes DOMAIN\login.
            string strUser = Environment.UserName;
            string strSQLUser = null;
            IDataset ipDS = (IDataset)ipTable;
            if (UsingDomain(db))
            {
                string strSeparator = "\\";
                strUser = Environment.UserDomainName + strSeparator + strUser;
                IWorkspace ipWS = ipDS.Workspace;
                IDatabaseConnectionInfo2 ipDBConnInfo = (IDatabaseConnectionInfo2)ipWS;
                if (ipDBConnInfo != null)
                {
                    esriConnectionDBMS theDBMS = ipDBConnInfo.ConnectionDBMS;
                    // Only for PostgreSQL is a second form built with the backslash doubled, for
                    // example DOM\\USER. Users stored in either form are then matched.
                    if (theDBMS == esriConnectionDBMS.esriDBMS_PostgreSQL)
                    {
                        strSQLUser = strUser.Replace(strSeparator, @"\\");
                    }
                }
            }

            string strUpperUser = strUser.ToUpper();
            IQueryFilter ipFilter = new QueryFilterClass();
            // The literal marker from JTXUtilities is placed before each value, and a closing
            // quote follows each one. Embedded single quotes are doubled. With both forms the
            // clause reads UPPER(USERNAME) IN (<marker>DOM\USER',<marker>DOM\\USER'), so the match
            // ignores case.
            string strWhereClause = String.Concat(@"UPPER(USERNAME) IN (", JTXUtilities.GetLiteralMarker(ipDS.Workspace),
                strUpperUser.Replace("'", "''"));
            if (strSQLUser != null)
            {
                strWhereClause = String.Concat(strWhereClause, @"',",
                    JTXUtilities.GetLiteralMarker(ipDS.Workspace), strSQLUser.ToUpper().Replace("'", "''"));
            }
            strWhereClause = strWhereClause + @"')";
            ipFilter.WhereClause = strWhereClause;
            
            ICursor ipCursor = null;
            IRow ipRow = null;
            try
            {
                // A failed search is only logged. ipRow then stays null and the code goes on to
                // insert a new user row.
                ipCursor = ipTable.Search(ipFilter, false);
                ipRow = ipCursor.NextRow();
            }
            catch (Exception ex)
            {
                Utilities.LogMessage("Failed adding the administrator user: " + ex.Message);
            }
            finally
            {
                // Only the cursor is released. A row it returned stays usable for the updates
                // below.
                if (ipCursor != null)
                    Marshal.ReleaseComObject(ipCursor);
            }
            // No matching user row exists, so one is inserted. The loop first looks for an unused
            // display name.
            if (ipRow == null)
            {
                string incrementor = "";
                // Tries the suffixes "", "1", …, "999" and stops at the first full name that no
                // row has. For example, if the plain name and name + "1" both exist, the suffix
                // becomes "2". If all 1000 are taken, the suffix stays "999".
                for (int i = 0; i <= 999; i++)
                {
                    incrementor = i == 0 ? "" : i.ToString();
                    // The resource text is upper-cased like the column, so the comparison ignores
                    // case. Its quotes are not escaped.
                    ipFilter.WhereClause = @"UPPER(FULL_NAME) = " + JTXUtilities.GetLiteralMarker(ipDS.Workspace) +
                        (Properties.Resources.PostInstallUserFullName + incrementor).ToUpper() + "'";
                    int count = ipTable.RowCount(ipFilter);
                    if (count == 0)
                    {
                        break;
                    }
                }
                // The same suffix is added to both LAST_NAME and FULL_NAME, so the stored full
                // name is the one the loop just found free.
                ipRow = ipTable.CreateRow();
                ipRow.set_Value(ipRow.Fields.FindField("USERNAME"), strUser);
                ipRow.set_Value(ipRow.Fields.FindField("FIRST_NAME"),
                    Properties.Resources.PostInstallUserFirstName);
                ipRow.set_Value(ipRow.Fields.FindField("LAST_NAME"),
                    Properties.Resources.PostInstallUserLastName + incrementor);
                ipRow.set_Value(ipRow.Fields.FindField("FULL_NAME"),
                    Properties.Resources.PostInstallUserFullName + incrementor);
                // The "b" format writes the GUID in braces, as
                // {xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx}.
                ipRow.set_Value(ipRow.Fields.FindField("OBJECT_GUID"),
                    System.Guid.NewGuid().ToString("b"));
            }
            // Existing and new rows alike get a UTC modification time and IS_ADMIN set to true.
            // Store then writes the row within the caller's transaction.
            ipRow.set_Value(ipRow.Fields.FindField("OBJECT_MODIFIED"),
                System.DateTime.Now.ToUniversalTime());
            ipRow.set_Value(ipRow.Fields.FindField("IS_ADMIN"), true);
            ipRow.Store();
        }

        /// <summary>
        /// Checks if the JTX installation is using domains for user security
        /// </summary>
        /// <param name="db">The JTX repository</param>
        /// <returns>true if the JTX installation is using domains for user security, false otherwise</returns>
        private static bool UsingDomain(IJTXDatabase db)
        {
            // The repository configuration properties are read through the database's
            // configuration manager.
            IJTXConfigurationProperties props = (IJTXConfigurationProperties)db.ConfigurationManager;
            if (props.PropertyExists(Constants.JTX_PROPERTY_USE_USER_DOMAIN))
            {
                string str = props.GetProperty(Constants.JTX_PROPERTY_USE_USER_DOMAIN);
                // Only the value "TRUE", in any letter case, turns domain security on. A missing
                // property or any other value gives false.
                if (str.ToUpper() == "TRUE")
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Upgrades the AOI feature class adding any missing fields
        /// </summary>
        /// <param name="ipWS">The IWorkspace of the JTX repository</param>
        private static void UpgradeAOIFeatureClass(IWorkspace ipWS)
        {
            // Unlike CreateAOIFeatureClass, this does nothing when the AOI class is missing. It
            // only adds fields to an existing one.
            IWorkspace2 ipWS2 = ipWS as IWorkspace2;
            IFeatureWorkspace ipFWS = (IFeatureWorkspace)ipWS;
            if (ipWS2.get_NameExists(esriDatasetType.esriDTFeatureClass, Constants.FEATCLASS_AOI))
            {
                Utilities.LogMessage("Feature class " + Constants.FEATCLASS_AOI + " already exists");
                IFeatureClass ipFeatClass = ipFWS.OpenFeatureClass(Constants.FEATCLASS_AOI);
                // FindField returns a negative index for a missing field. Only then is the field
                // added, so running this again on an upgraded class changes nothing.
                int lFieldPos = ipFeatClass.FindField("OBJECT_MODIFIED");
                if (lFieldPos < 0)
                {
                    // Matches the OBJECT_MODIFIED definition used when creating the class: a
                    // nullable date field with length 36 and zero precision and scale.
                    IFieldEdit ipFld = new FieldClass();
                    ipFld.Name_2 = "OBJECT_MODIFIED";
                    ipFld.IsNullable_2 = true;
                    ipFld.Type_2 = esriFieldType.esriFieldTypeDate;
                    ipFld.Length_2 = 36;
                    ipFld.Precision_2 = 0;
                    ipFld.Scale_2 = 0;

                    ipFeatClass.AddField(ipFld);
                    Utilities.LogMessage("Field OBJECT_MODIFIED" +
                        " created successfully in feature class " + Constants.FEATCLASS_AOI);
                }

                // LAST_SYNC goes through the same check-then-add step with the same nullable date
                // definition, independently of whether OBJECT_MODIFIED was just added.
                lFieldPos = ipFeatClass.FindField("LAST_SYNC");
                if (lFieldPos < 0)
                {
                    IFieldEdit ipFld = new FieldClass();
                    ipFld.Name_2 = "LAST_SYNC";
                    ipFld.IsNullable_2 = true;
                    ipFld.Type_2 = esriFieldType.esriFieldTypeDate;
                    ipFld.Length_2 = 36;
                    ipFld.Precision_2 = 0;
                    ipFld.Scale_2 = 0;

                    ipFeatClass.AddField(ipFld);
                    Utilities.LogMessage("Field LAST_SYNC" +
                        " created successfully in feature class " + Constants.FEATCLASS_AOI);
                }
            }
        }

        /// <summary>
        /// Creates the AOI Feature Class
        /// </summary>
        /// <param name="ipWS">The IWorkspace in which the feature class will be created</param>
        /// <param name="ipSR">The ISpatialReference of the AOI feature class</param>
        /// <param name="strConfigKeyword">The configuration keyword used to create the feature class</param>
        private static void CreateAOIFeatureClass(IWorkspace ipWS, ISpatialReference ipSR, string strConfigKeyword)
        {
            IWorkspace2 ipWS2 = ipWS as IWorkspace2;
            IFeatureWorkspace ipFWS = ipWS as IFeatureWorkspace;
            // Runs only when no feature class with the AOI name exists, so an existing class and
            // its data are never replaced.
            if (!ipWS2.get_NameExists(esriDatasetType.esriDTFeatureClass, Constants.FEATCLASS_AOI))
            {
                IFieldsEdit ipFields = new FieldsClass();

                IFieldEdit ipOIDFld = new FieldClass();
                IFieldEdit ipJOBIDFld = new FieldClass();
                IFieldEdit ipShapeFld = new FieldClass();
                IFieldEdit ipModDateFld = new FieldClass();
                IFieldEdit ipLastSyncFld = new FieldClass();

                // Create the ObjectID field
                ipOIDFld.Name_2 = "OBJECTID";
                // The ObjectID field is required, non-nullable and not editable. The geodatabase
                // assigns its values.
                ipOIDFld.Editable_2 = false;
                ipOIDFld.DomainFixed_2 = true;
                ipOIDFld.IsNullable_2 = false;
                ipOIDFld.Required_2 = true;
                ipOIDFld.Type_2 = esriFieldType.esriFieldTypeOID;
                
                // Create the JOB ID field
                ipJOBIDFld.Name_2 = "JOB_ID";
                ipJOBIDFld.IsNullable_2 = true;
                // JOB_ID is a nullable integer with precision 10.
                ipJOBIDFld.Precision_2 = 10;
                ipJOBIDFld.Type_2 = esriFieldType.esriFieldTypeInteger;
                ipJOBIDFld.AliasName_2 = "Job Identifier";

                ipModDateFld.Name_2 = "OBJECT_MODIFIED";
                ipModDateFld.IsNullable_2 = true;
                ipModDateFld.Type_2 = esriFieldType.esriFieldTypeDate;
                ipModDateFld.Length_2 = 36;
                ipModDateFld.Precision_2 = 0;
                ipModDateFld.Scale_2 = 0;

                ipLastSyncFld.Name_2 = "LAST_SYNC";
                ipLastSyncFld.IsNullable_2 = true;
                ipLastSyncFld.Type_2 = esriFieldType.esriFieldTypeDate;
                ipLastSyncFld.Length_2 = 36;
                ipLastSyncFld.Precision_2 = 0;
                ipLastSyncFld.Scale_2 = 0;

                // Create the geometry definition for the feature
                IGeometryDefEdit ipGeomDefEdit = new GeometryDefClass();
                // AOI shapes are two-dimensional polygons in the caller's spatial reference, with
                // no Z or M values.
                ipGeomDefEdit.GeometryType_2 = esriGeometryType.esriGeometryPolygon;
                ipGeomDefEdit.SpatialReference_2 = ipSR;
                ipGeomDefEdit.HasZ_2 = false;
                ipGeomDefEdit.HasM_2 = false;

                // The name SHAPE must match the shape field name passed to CreateFeatureClass
                // below.
                ipShapeFld.Name_2 = "SHAPE";
                ipShapeFld.Type_2 = esriFieldType.esriFieldTypeGeometry;
                ipShapeFld.GeometryDef_2 = ipGeomDefEdit;

                // Field order in the new class is OBJECTID, JOB_ID, SHAPE, OBJECT_MODIFIED,
                // LAST_SYNC.
                ipFields.AddField(ipOIDFld);
                ipFields.AddField(ipJOBIDFld);
                ipFields.AddField(ipShapeFld);
                ipFields.AddField(ipModDateFld);
                ipFields.AddField(ipLastSyncFld);

                // Create the feature class
                ipFWS.CreateFeatureClass(Constants.FEATCLASS_AOI, ipFields, null, null, esriFeatureType.esriFTSimple, "SHAPE", strConfigKeyword);
                Utilities.LogMessage("Feature class " + Constants.FEATCLASS_AOI + " successfully created");
            }
        }

        /// <summary>
        /// Updates existing JTX_* tables to have unique GUIDs per record based on the GUIDs from previous releases
        /// </summary>
        /// <param name="ipPropSet">An IPropertySet containing the connection properties for the database</param>
        internal static void UpdateGUIDs(IPropertySet ipPropSet)
        {
            // Opens a workspace of its own from the property set. Unlike ImportConfiguration, no
            // transaction is started, so each row update is handled by the workspace directly.
            IWorkspace ipWS = Utilities.GetWorkspace(ipPropSet);
            IFeatureWorkspace ipFWS = ipWS as IFeatureWorkspace;
            ITable ipTab = ipFWS.OpenTable(Constants.JTX_TABLE_JTX_HOLD_TYPES_TABLE);
            ITable ipStatusTab = ipFWS.OpenTable(Constants.JTX_TABLE_JTX_STATUSES_TABLE);
            ITable ipActivityTab = ipFWS.OpenTable(Constants.JTX_TABLE_JTX_ACTIVITY_TYPES_TABLE);
            ITable ipNotificationTab = ipFWS.OpenTable(Constants.JTX_TABLE_JTX_NOTIFICATIONS);
            ITable ipPrivTab = ipFWS.OpenTable(Constants.JTX_TABLE_JTX_PRIVILEGES_TABLE);
            ITable ipPrivXrefTab = ipFWS.OpenTable(Constants.JTX_TABLE_JTX_PRIV_XREF_TABLE);
            // Each call gets a freshly built map. Errors in one table are logged inside
            // UpdateGUIDs and do not stop the later tables.
            UpdateGUIDs(ipTab, Constants.FIELD_GENERAL_GUID, BuildHoldTypeGUIDMap(), true);
            UpdateGUIDs(ipStatusTab, Constants.FIELD_GENERAL_GUID, BuildStatusTypeGUIDMap(), true);
            UpdateGUIDs(ipActivityTab, Constants.FIELD_GENERAL_GUID, BuildActivityTypeGUIDMap(), true);
            UpdateGUIDs(ipNotificationTab, Constants.FIELD_GENERAL_GUID, BuildNotificationTypeGUIDMap(), true);
            // The privileges map is built once and shared, so privilege rows and the
            // cross-reference rows that point to them are rewritten to the same new values.
            Dictionary<string, string> strPrivGUIDMap = BuildPrivGUIDMap();
            UpdateGUIDs(ipPrivTab, Constants.FIELD_GENERAL_GUID, strPrivGUIDMap, true);
            // The cross-reference table is matched on its privilege UID field with isUnique false.
            // Every matching row is rewritten even if the new value already appears in that table.
            UpdateGUIDs(ipPrivXrefTab, Constants.FIELD_JTX_PRIV_XREF_PRIV_UID, strPrivGUIDMap, false);
        }

        /// <summary>
        /// Updates the GUIDs in an existing JTX_* table based on a set of GUIDs from previous releases
        /// </summary>
        /// <param name="ipTab">The ITable to be examined and updated</param>
        /// <param name="strField">The name of the field where the old GUIDs are stored</param>
        /// <param name="ipGUIDs">A Dictionary containing the list of specific GUIDs from previous releases</param>
        private static void UpdateGUIDs(ITable ipTab, string strField, Dictionary<string, string> ipGUIDs, bool isUnique)
        {
            ICursor ipCursor = null;
            try
            {
                // The dataset name goes into the log so that each table's pass can be told apart.
                Utilities.LogMessage("Updating GUIDs in field " + strField + " for " + ((IDataset)ipTab).Name);
                
                IRow ipRow = null;
                StringBuilder strWhere = new StringBuilder();
                // The map must not be empty: the Remove below strips the last ", " separator. With
                // keys a and b, the clause is LOWER(GUID) in ('a', 'b'). Keys are lowercase so
                // they compare against LOWER of the field.
                strWhere.AppendFormat("LOWER({0}) in (", strField);
                foreach (string strGUID in ipGUIDs.Keys)
                {
                    strWhere.AppendFormat("'{0}', ", strGUID);
                }
                strWhere.Remove(strWhere.Length - 2, 2);
                strWhere.Append(")");

                IQueryFilter ipFilter = new QueryFilterClass();
                ipFilter.WhereClause = strWhere.ToString();
                // SubFields limits the fetched columns to the GUID field, the only one read or
                // written here.
                ipFilter.SubFields = strField;

                // Update opens an update cursor over the matching rows. UpdateRow writes each
                // changed row back through this same cursor.
                ipCursor = ipTab.Update(ipFilter, false);
                int lFieldPos = ipCursor.FindField(strField);
                IQueryFilter ipCheckDistinctFilter = new QueryFilterClass();
                while ((ipRow = ipCursor.NextRow()) != null)
                {
                    string strGUID = ipRow.get_Value(lFieldPos) as string;
                    // The stored value is lowercased so the dictionary lookup succeeds whatever
                    // letter case the database holds.
                    strGUID = strGUID.ToLower();
                    if (ipGUIDs.ContainsKey(strGUID))
                    {
                        string strNewGUID = ipGUIDs[strGUID];
                        ipCheckDistinctFilter.WhereClause = string.Format("LOWER({0}) = '{1}'", strField, strNewGUID);
                        // For unique fields, a row is changed only if no row already has the new
                        // GUID. Otherwise the row keeps its old value and a message is logged.
                        // This stops two rows from ending up with the same identifier.
                        if (!isUnique || ipTab.RowCount(ipCheckDistinctFilter) == 0)
                        {
                            ipRow.set_Value(lFieldPos, strNewGUID);
                            ipCursor.UpdateRow(ipRow);
                        }
                        else
                        {
                            Utilities.LogMessage(string.Format("New GUID already exists for {0}", strNewGUID));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged rather than rethrown, so a failure in one table does not
                // stop UpdateGUIDs from processing the remaining tables.
                Utilities.LogMessage("Could not update GUIDs due: " + ex.Message);
            }
            finally
            {
                // The update cursor is released whether the table's update finished or threw.
                if (ipCursor != null)
                    Marshal.ReleaseComObject(ipCursor);
            }
        }

        /// <summary>
        /// Builds a Dictionary of all the default hold types and their new unique GUIDs
        /// </summary>
        /// <returns>A Dictionary object containing the list of GUIDs to update</returns>
        private static Dictionary<string, string> BuildHoldTypeGUIDMap()
        {
            // Fixed mapping from old to new hold type GUIDs, five pairs, all lowercase with
            // braces. Dictionary.Add throws on a repeated old key.
            Dictionary<string, string> guidMap = new Dictionary<string, string>();
            guidMap.Add("{b5f4aae5-f86e-4dca-b371-1f2efe4c2111}", "{9ca4a149-0252-4835-a0fe-31a6a7c22656}");
            guidMap.Add("{555e0d40-331e-4f1c-bcb3-ed19acc0e71b}", "{08c64b0b-a566-4dfd-aac3-a830592d8d73}");
            guidMap.Add("{0c7e9ece-d959-45d7-8e8b-fc951b7435db}", "{5c378fcf-7c6f-435a-9231-fb36a6fa1709}");
            guidMap.Add("{92970b44-67f3-49aa-be4c-c8bdf84492b8}", "{1a0ab4ef-8dee-4ee9-a429-d2272a9f4b8a}");
            guidMap.Add("{4da8cf2e-b1a6-49d8-8866-0c783d749ab5}", "{86cf620c-f4c3-4183-bca1-a1f232c19dfb}");
            return guidMap;
        }

        /// <summary>
        /// Builds a Dictionary of all the default status types and their new unique GUIDs
        /// </summary>
        /// <returns>A Dictionary object containing the list of GUIDs to update</returns>
        private static Dictionary<string, string> BuildStatusTypeGUIDMap()
        {
            // Fixed mapping of five status type GUIDs, in the same lowercase, braced form used by
            // the LOWER comparisons in UpdateGUIDs.
            Dictionary<string, string> guidMap = new Dictionary<string, string>();
            guidMap.Add("{50cf4f6d-cc8a-4253-9a68-c9636ba4e5dd}", "{a8729dfe-f9f7-41e3-8db8-b40332528ba6}");
            guidMap.Add("{78fd30fb-25c8-4dba-875e-4daaba28169b}", "{b3f60690-1ecd-4875-873d-922b0886153c}");
            guidMap.Add("{c70c5a09-79fe-4b2b-869f-bb192d46f368}", "{8b26e602-1eb4-42b4-9591-9996f827f0e3}");
            guidMap.Add("{1db30614-6035-400b-b9c3-1ba2db9157ac}", "{f7972cf9-093d-435d-bd0c-b0e246e029ab}");
            guidMap.Add("{d4746807-1ae2-4d22-a3ee-b40b6910d934}", "{07147f0f-4891-4f19-8ba3-8e6b29fdaeda}");
            return guidMap;
        }

        /// <summary>
        /// Builds a Dictionary of all the default activity types and their new unique GUIDs
        /// </summary>
        /// <returns>A Dictionary object containing the list of GUIDs to update</returns>
        private static Dictionary<string, string> BuildActivityTypeGUIDMap()
        {
            // Fixed mapping of twenty-nine activity type GUIDs. Each old key appears once, since
            // Add would throw on a duplicate.
            Dictionary<string, string> guidMap = new Dictionary<string, string>();
            guidMap.Add("{61681f96-1b6e-4aca-a63b-2c79342d5508}", "{0765abf7-8988-4538-ade4-eda76a8d6d49}");
            guidMap.Add("{1598dd3f-1638-48bf-9781-fc21bd1e993c}", "{94861bc9-765d-4352-bcc7-bc1f5fd70a25}");
            guidMap.Add("{1c5b0724-8555-42f0-a4a0-74682ce64f96}", "{ee4e481d-85f3-4495-be3a-4af3403905f1}");
            guidMap.Add("{76a8602e-5d00-434b-833e-eebeee3821d9}", "{0e0a49ec-f861-4397-a955-29b22da745a3}");
            guidMap.Add("{f2456c5f-08fe-4206-96fd-51f64927ddaa}", "{276ab673-c80a-410c-8a23-48dd4cf8e369}");
            guidMap.Add("{87b797c3-1143-448f-be96-8ecdad12d532}", "{19f6d8b7-0f04-4915-9512-7a6ff0b10fa5}");
            guidMap.Add("{a58e63dd-99f2-45a9-9933-e0481d06b3c1}", "{ace69060-a3d3-4f0f-82bf-ea5f1c21a75e}");
            guidMap.Add("{e8e438d9-70d1-44d8-a1fc-09459aa23528}", "{8724d19f-4deb-4111-8b81-0c1bac6ede1b}");
            guidMap.Add("{80ee4e6f-5852-4332-af9a-e60b4f903563}", "{3bbf52e0-1f7c-438e-8786-4ebf3cddd751}");
            guidMap.Add("{b92e2659-8082-46de-8cf9-1decfad3a38f}", "{7b8fbe97-2193-491a-a39d-15ef44fa2dfa}");
            guidMap.Add("{468f6cf4-8332-4eb1-8e3c-36081b9a290f}", "{4b2f80c0-a290-4053-9c8f-1aa9b504e5bb}");
            guidMap.Add("{2b9a5d34-4f01-4ae3-a899-bfd1ba59f466}", "{4a6b844f-6d20-4dfc-a46c-073c12757669}");
            guidMap.Add("{14540e62-1f01-4771-a973-fde331522c90}", "{7febbbbe-2093-4d31-bd34-b2359197668e}");
            guidMap.Add("{52446171-5f5a-461e-a7fe-3a277ddeec49}", "{19373eab-f1d2-4dfd-8677-c00b5270d694}");
            guidMap.Add("{955d6f9e-0a1f-419d-a765-a6f0b5917d1a}", "{90714e53-e339-40b8-8516-74c82c5a68be}");
            guidMap.Add("{c23e8728-427d-4e01-b73c-a5faf14d4be9}", "{fe8abde2-5bbf-468e-b058-2af41b016774}");
            guidMap.Add("{e723d6c4-814a-4c9a-9fc2-04e791ab6b83}", "{fd1aefe6-d495-4232-a68c-127eb3ab58b9}");
            guidMap.Add("{9db5dfef-74d2-4432-87fd-02aac4338ac9}", "{d86ba027-c044-4bfe-ba90-7edb70d7fc6f}");
            guidMap.Add("{d02a915b-459b-41e9-9866-d65ec6427c7c}", "{d9c4c8ae-d6f2-4dcc-8e70-c0bb9ebabf7c}");
            guidMap.Add("{40c4264e-396b-4023-947c-3c7cc12b1312}", "{d09f35f0-7607-430c-bf2c-f4c77563240c}");
            guidMap.Add("{f772374e-c168-4a0f-b1d1-d5ee1d0f8ebe}", "{9723377a-db16-46a0-b906-050ac9a01f8e}");
            guidMap.Add("{d8b791db-ebd2-4dd0-96b3-4305e3f34015}", "{08845be4-43c3-42f0-855e-8c44d3305052}");
            guidMap.Add("{74d24fa4-4945-444b-8b14-fc52d900caeb}", "{a3432307-dd78-40aa-846e-8a6de8ac2bcb}");
            guidMap.Add("{f6ff65d2-9d6a-4adb-8b58-6b6673cb7647}", "{604771ac-272d-4f30-a3e0-b01aa14c5e36}");
            guidMap.Add("{02e7eede-b945-4d4f-bd01-373e752c70af}", "{53df2727-0fcc-4134-8bbe-b6fe90d96e63}");
            guidMap.Add("{dd89abeb-52ec-4ded-80f1-f48ca481ee28}", "{2885ad74-5bc4-4881-9fa7-d778838c1462}");
            guidMap.Add("{1a57ccf5-8756-40f7-b5c0-961ba8aacf9f}", "{b23ce0d2-50cf-4584-904c-f8d402cbcf5d}");
            guidMap.Add("{b4e20666-9c4a-4f54-b444-c3214394db44}", "{235eabde-fd97-4906-bb67-3120b45aaee8}");
            guidMap.Add("{8ced566e-d9ac-41e2-8b33-34c0a549e369}", "{dca48614-e035-4fa8-a969-03b7b6bc05e7}");
            return guidMap;
        }

        /// <summary>
        /// Builds a Dictionary of all the default notification types and their new unique GUIDs
        /// </summary>
        /// <returns>A Dictionary object containing the list of GUIDs to update</returns>
        private static Dictionary<string, string> BuildNotificationTypeGUIDMap()
        {
            // Fixed mapping of twenty-five notification type GUIDs, applied to the notifications
            // table with the uniqueness check on.
            Dictionary<string, string> guidMap = new Dictionary<string, string>();
            guidMap.Add("{1972a0af-24e4-4dae-a5b7-fc39770bb22f}", "{34318069-bd56-480f-9a7d-1d62de2fccd8}");
            guidMap.Add("{0e8a0f0f-c4c9-43b1-a07a-3e8c65b014bb}", "{395e6841-6205-4323-9f07-4f9a55c0bad2}");
            guidMap.Add("{da6e635d-8ec9-4ff6-a321-3954f4864cdf}", "{9086c6c1-21cb-491b-9854-83f10241327d}");
            guidMap.Add("{6cc381a1-016f-42f6-8e8a-b771e48dba7f}", "{aeb08fbf-293a-48af-8be9-efa2adb6778e}");
            guidMap.Add("{73f1992d-2930-40e2-bf33-e0f7647ea24b}", "{f21a39ca-7729-4bb7-995a-561a6404ed5a}");
            guidMap.Add("{6497f3ec-cac9-40b4-ab59-701a86ef11a2}", "{b0c7d2d7-b266-4c1f-89f2-800d06e26e7f}");
            guidMap.Add("{7d81c336-9f13-4b51-8bd9-0647869af870}", "{0dccf4c3-4c5f-4e3c-934c-5d852f42a341}");
            guidMap.Add("{7c5c8f5f-209d-41ee-89df-acc194eae130}", "{e2f33f6e-1985-4d83-8bad-5904d4401095}");
            guidMap.Add("{d6f5ba57-07a5-4a76-8f6f-60aa27c4e144}", "{3897fe59-4f17-41dd-aeb5-65beeef7e807}");
            guidMap.Add("{bab0085c-c6f3-4141-a4e9-d21c86497abd}", "{5ce25083-00d5-40e7-8447-3fbab5f04a11}");
            guidMap.Add("{21871c8a-2239-4094-96d5-e4661811eb5d}", "{dea41865-11c8-4d6b-b719-7f74228bfe06}");
            guidMap.Add("{bc7d4fa0-9817-4314-99ff-67b74e6df1e7}", "{0e333272-7bae-4653-9050-cd0a110b89be}");
            guidMap.Add("{b42e075f-6f8d-45b7-b872-6c845a0f0e00}", "{84fe96b0-c598-488c-b02e-5da7b2ec6c04}");
            guidMap.Add("{6928fe3d-74de-4e69-b2a9-073ea7fd76bd}", "{c0aaf432-75f2-421a-bca1-0b6c02e7388d}");
            guidMap.Add("{d72133c0-f12b-4f8f-975e-462c66e70acf}", "{a49c328e-50af-4852-bca2-a0477b09d2b1}");
            guidMap.Add("{78b799ca-e014-47c4-a0e1-8e3402af36da}", "{84458597-6823-47f3-8842-70e3d1b4f6b5}");
            guidMap.Add("{7de8112c-0b90-44d6-a83c-5b1a643bbb34}", "{b3f7ae6b-3403-4c82-8bab-721acef2adb5}");
            guidMap.Add("{b5ee4689-6e4a-4081-bad0-a781c8620298}", "{0a563fe0-91dd-42af-b66b-d9c5e9dead96}");
            guidMap.Add("{e01d5cb3-0e0d-4274-ba8a-886cac83c207}", "{eb982ba1-c9de-4dba-907c-4f3981c0ea35}");
            guidMap.Add("{4cbf634a-688a-4e92-bca8-a66f35ba40f4}", "{061529c5-7e17-4139-8b2f-2b9224ba72ea}");
            guidMap.Add("{39940dfc-7a52-4dcf-80a7-e62f0c4c75b9}", "{b5c3ee01-c69e-4f4d-91d9-da8476069269}");
            guidMap.Add("{5da56888-661d-4ad8-adb7-e18ca98c003b}", "{f8300da5-1a72-450b-8ba3-19d73b1de5d9}");
            guidMap.Add("{d233277a-e095-4e3a-acb6-d5c9f5506945}", "{66e38d1f-c13d-496c-a565-49e46c064393}");
            guidMap.Add("{06097c86-2680-474f-899b-dac01d4e31b3}", "{5ef31e85-eed1-48f3-a559-d624deb5b976}");
            guidMap.Add("{abad2b85-47c7-436b-b105-48fed20261f7}", "{f2df2371-0921-4fd8-8c2f-049baec6afc7}");
            return guidMap;
        }

        /// <summary>
        /// Builds a Dictionary of all the default privileges and their new unique GUIDs
        /// </summary>
        /// <returns>A Dictionary object containing the list of GUIDs to update</returns>
        private static Dictionary<string, string> BuildPrivGUIDMap()
        {
            // Fixed mapping of thirty privilege GUIDs, used for both the privileges table and the
            // privilege cross-reference table.
            Dictionary<string, string> guidMap = new Dictionary<string, string>();
            guidMap.Add("{561e50e4-15f1-4f85-9d05-9d4d2483f985}", "{2220611a-2b5b-4b50-80ce-c3e0ed25d5f9}");
            guidMap.Add("{476f673a-34aa-4009-9df0-7d9db1cf3fcd}", "{7dc5b0f5-5b33-4191-9f82-2a7c23c3ceb8}");
            guidMap.Add("{313a8d91-a419-4c64-a11b-08957e40bd44}", "{b8e76efd-d82f-47d8-b480-500d785a0e3d}");
            guidMap.Add("{86b50083-5818-4e3c-abbd-3ac18259d84d}", "{fc007de4-3b1c-40ec-af22-c2caa718e03b}");
            guidMap.Add("{475c52d1-54de-41a2-a588-6d4757adc439}", "{f85f431d-0a13-4361-9a0e-47ebe42d0f79}");
            guidMap.Add("{c0d1bc2d-aa45-4e8b-adec-cd26930c6fce}", "{94519396-5f15-4f2e-b09d-dc238bb0c691}");
            guidMap.Add("{3c67bb40-adad-4a41-80f0-9e9ffdfc26db}", "{d17ee985-d3b8-447f-908a-33ff5dfd35de}");
            guidMap.Add("{417e39f0-ee6f-4847-b414-805f744edefd}", "{63c6c01d-3c7a-42e2-8476-bd02e2d6992e}");
            guidMap.Add("{cab2a9d1-41de-469c-b163-c7c42a7482a6}", "{f3cb1b88-0b50-47d9-addd-e783444955c3}");
            guidMap.Add("{c453dd34-c1da-45f5-a531-cfa022200d4f}", "{38d2594e-87d3-4353-99e3-52ade91da0a2}");
            guidMap.Add("{501da9ed-8959-4942-8d9d-1e04987d4867}", "{26a8d6e7-46a4-49bb-a79d-6bb6a7d1603b}");
            guidMap.Add("{9a7f51ee-55fc-474d-9a25-bf6afca231f9}", "{e85b8687-9421-4300-917e-77ef25c286d3}");
            guidMap.Add("{9ff36d8b-79fe-42c6-abd6-cb6dc5752543}", "{83ea29b9-394d-4e49-add4-f0a9d7bf55c1}");
            guidMap.Add("{c25f1d48-b1e0-4ab0-be51-32a089547dbb}", "{b8849c72-12d9-4005-a5a4-b220384acc11}");
            guidMap.Add("{7234f6d8-e7c5-49ce-858d-6d5844e94b0d}", "{50e6a667-d188-444b-b4b5-096342636d30}");
            guidMap.Add("{d9face50-3b7a-4f03-879a-4c2de5490390}", "{159dece9-6958-4260-935c-866c7198ba7a}");
            guidMap.Add("{3e116352-6e52-47d3-ba02-b8155ed0def3}", "{b07841f7-e9db-4c80-a56d-0630bd167ee8}");
            guidMap.Add("{07a30aae-d8de-4002-8c4a-34a33eee46b1}", "{8b306446-9815-4b9f-9c91-47ea949677b2}");
            guidMap.Add("{cee4c632-cca8-4872-ab5f-247cf16d93d8}", "{bb6596e7-2d4d-45cf-8510-66de6a2f3865}");
            guidMap.Add("{d3335f96-9f2e-4f98-b6cb-3e9b93f7baab}", "{360c0fc9-b451-4168-8bce-2767bfae3b25}");
            guidMap.Add("{9fe922f4-e6f8-4e52-abde-a331d8266c56}", "{b1d2f0e1-2995-4edc-861d-d7b49b833f53}");
            guidMap.Add("{64a1d8b7-2547-455b-a91a-412ecdd8ef90}", "{d58a1b70-743b-4f7e-a671-e28870781665}");
            guidMap.Add("{67390588-9d0b-454d-a6b0-22d13a9364f1}", "{8e9ce36c-25b1-4453-b20f-54bb61757d10}");
            guidMap.Add("{6141307f-3d63-43fd-89c8-4415a6feb940}", "{fdc7c5cb-b457-4b2b-9714-6e0c49597204}");
            guidMap.Add("{6c18c2fb-adef-4b1e-9f62-b117f6285b78}", "{ee5bfcf8-5776-4210-b411-5ea984d93179}");
            guidMap.Add("{004880a0-35cc-4d56-920b-a341aee427d5}", "{7915dc84-419c-4144-8cd5-61938caf646e}");
            guidMap.Add("{360f12e1-dd09-4e9d-a9cd-5b7bd6d1c372}", "{30d718a1-1b56-4170-b1c6-d56fc6931afc}");
            guidMap.Add("{5da2a76e-fddd-421c-a369-cdb8cf5c25ee}", "{12716a11-df2b-4db8-ba00-6c3fab640ccb}");
            guidMap.Add("{60d650b7-b21d-4e66-996c-8fb2b41a9e12}", "{f127818e-af4a-44a6-ac4f-67f3ae88c81e}");
            guidMap.Add("{382d9259-d46a-41c7-9a6d-a2c4e1c0afae}", "{625b650f-1583-4c82-8680-acaf66ac2291}");

            return guidMap;
        }
    }
}
