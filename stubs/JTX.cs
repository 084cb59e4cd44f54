// Stand-in for the host platform's job-tracking repository (ESRI.ArcGIS.JTX, ESRI.ArcGIS.JTX.Utilities).
// Not the host: the repository tables live in the geodatabase stand-in's PostgreSQL database, connections are
// "NAME=value" files, and a configuration is the stand-in's own plain XML: one element per repository table,
// one child per row, its attributes the columns.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.JTX.Utilities;
using Microsoft.Win32;

namespace ESRI.ArcGIS.JTX.Utilities
{
    public static class Constants
    {
        public const string JTX_TABLE_JTX_JOBS_TABLE = "JTX_JOBS";
        public const string JTX_TABLE_JTX_PROPERTIES_TABLE = "JTX_PROPERTIES";
        public const string JTX_TABLE_JTX_USERS_TABLE = "JTX_USERS";
        public const string JTX_TABLE_JTX_HOLD_TYPES_TABLE = "JTX_HOLD_TYPES";
        public const string JTX_TABLE_JTX_STATUSES_TABLE = "JTX_STATUSES";
        public const string JTX_TABLE_JTX_ACTIVITY_TYPES_TABLE = "JTX_ACTIVITY_TYPES";
        public const string JTX_TABLE_JTX_NOTIFICATIONS = "JTX_NOTIFICATIONS";
        public const string JTX_TABLE_JTX_PRIVILEGES_TABLE = "JTX_PRIVILEGES";
        public const string JTX_TABLE_JTX_PRIV_XREF_TABLE = "JTX_PRIV_XREF";
        public const string JTX_PROPERTY_USE_USER_DOMAIN = "USE_USER_DOMAIN";
        public const string FEATCLASS_AOI = "AOI";
        public const string FIELD_GENERAL_GUID = "GUID";
        public const string FIELD_JTX_PRIV_XREF_PRIV_UID = "PRIV_UID";
    }

    public static class JTXUtilities
    {
        private const string RegJTXKey = @"SOFTWARE\ESRI\JTX";

        internal static string RegistryValue(string name)
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(RegJTXKey))
                return Environment.ExpandEnvironmentVariables((string)key.GetValue(name));
        }

        public static void SetLocale()
        {
        }

        public static esriLicenseProductCode GetDefaultProductCode()
        {
            return esriLicenseProductCode.esriLicenseProductCodeAdvanced;
        }

        public static string GetJTXInstallDirectory()
        {
            return RegistryValue("InstallLocation");
        }

        private static string ConnPropsFile(string strFileName)
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "JTX",
                strFileName ?? "ConnectionProperties.txt");
        }

        /// <summary>The connection properties kept by an earlier run; an empty set when none are kept.</summary>
        public static IPropertySet RetrieveConnProps(string strFileName)
        {
            return PropertySetClass.Load(ConnPropsFile(strFileName));
        }

        /// <summary>Keeps the connection properties for the next run, the password left out.</summary>
        public static void StoreConnProp(IPropertySet props, string strFileName)
        {
            PropertySetClass.Save(props, ConnPropsFile(strFileName), "PASSWORD");
        }

        /// <summary>Copies the text, leaving out the characters that XML does not allow.</summary>
        public static void GetXMLSafeString(StringBuilder sb, TextReader reader)
        {
            foreach (char c in reader.ReadToEnd())
                if (XmlConvert.IsXmlChar(c) || char.IsSurrogate(c))
                    sb.Append(c);
        }

        /// <summary>How a string literal opens on the workspace's database.</summary>
        public static string GetLiteralMarker(IWorkspace ws)
        {
            return ((IDatabaseConnectionInfo2)ws).ConnectionDBMS == esriConnectionDBMS.esriDBMS_PostgreSQL ? "'" : "N'";
        }
    }
}

namespace ESRI.ArcGIS.JTX
{
    public interface IJTXDatabaseConnectionManager
    {
        void AddConnection(string name, IPropertySet props);
        void SetActiveDatabase(string name);
    }

    /// <summary>Connections are "&lt;name&gt;.jtc" files in the folder that the registry's "Connections File Path" names.</summary>
    public class JTXDatabaseConnectionManagerClass : IJTXDatabaseConnectionManager
    {
        private static string ConnectionsFolder
        {
            get { return JTXUtilities.RegistryValue("Connections File Path"); }
        }

        internal static string ConnectionFile(string name)
        {
            return Path.Combine(ConnectionsFolder, name + ".jtc");
        }

        public void AddConnection(string name, IPropertySet props)
        {
            PropertySetClass.Save(props, ConnectionFile(name), null);
        }

        public void SetActiveDatabase(string name)
        {
            File.WriteAllText(Path.Combine(ConnectionsFolder, "ActiveDatabase"), name);
        }
    }

    public interface IJTXConfigurationProperties
    {
        bool PropertyExists(string name);
        string GetProperty(string name);
    }

    public interface IJTXDatabase
    {
        IWorkspace JTXWorkspace { get; }
        string QualifyDatasetName(string name);
        IJTXConfigurationProperties ConfigurationManager { get; }
    }

    public interface IJTXDatabaseManager2 { IJTXDatabase GetDatabase(string name); }

    public class JTXDatabaseManagerClass : IJTXDatabaseManager2
    {
        /// <summary>Opens the connection that the named connection file holds.</summary>
        public IJTXDatabase GetDatabase(string name)
        {
            string file = JTXDatabaseConnectionManagerClass.ConnectionFile(name);
            if (!File.Exists(file))
                throw new COMException("Unknown repository connection: " + name);
            return new JTXDatabase((Workspace)new DataSourcesGDB.SdeWorkspaceFactoryClass().Open(PropertySetClass.Load(file), 0));
        }
    }

    public interface IJTXXMLStreamReader { List<string> ImportConflicts { get; } }

    public interface IJTXTransfer
    {
        IJTXXMLStreamReader ReadXML(string xml, out bool validationConflicts);
        void ClearDatabase();
        void ImportXML(string xml, out bool validationConflicts, IJTXXMLStreamReader reader);
    }

    /// <summary>A parsed configuration: the rows of each known table, and its conflicts with the repository.</summary>
    internal class JTXXMLStreamReader : ComObjectBase, IJTXXMLStreamReader
    {
        static JTXXMLStreamReader()
        {
            ExtensibleClassFactory.RegisterObjectCreationCallback(agg => Marshal.GetIUnknownForObject(new object()));
        }

        // Members, not fields: the runtime reaches this object's fields only from its own code.
        internal List<KeyValuePair<Table, XmlElement>> Tables { get; } = new List<KeyValuePair<Table, XmlElement>>();
        internal List<string> ValidationConflicts { get; } = new List<string>();
        internal HashSet<XmlElement> ConflictRows { get; } = new HashSet<XmlElement>();
        /// <summary>Set by the conflicts dialog's OK: the file's rows replace the repository's.</summary>
        internal bool Resolved { get; set; }

        public List<string> ImportConflicts { get; } = new List<string>();
    }

    internal class JTXDatabase : IJTXDatabase, IJTXConfigurationProperties, IJTXTransfer
    {
        private static readonly string[] s_configTables = {
            Constants.JTX_TABLE_JTX_USERS_TABLE, Constants.JTX_TABLE_JTX_HOLD_TYPES_TABLE, Constants.JTX_TABLE_JTX_STATUSES_TABLE,
            Constants.JTX_TABLE_JTX_ACTIVITY_TYPES_TABLE, Constants.JTX_TABLE_JTX_NOTIFICATIONS,
            Constants.JTX_TABLE_JTX_PRIVILEGES_TABLE, Constants.JTX_TABLE_JTX_PRIV_XREF_TABLE };

        private readonly Workspace m_ws;

        internal JTXDatabase(Workspace ws) { m_ws = ws; }

        public IWorkspace JTXWorkspace { get { return m_ws; } }
        public IJTXConfigurationProperties ConfigurationManager { get { return this; } }

        public string QualifyDatasetName(string name)
        {
            return m_ws.Scalar("SELECT current_schema()") + "." + name;
        }

        public bool PropertyExists(string name)
        {
            return GetProperty(name) != null;
        }

        public string GetProperty(string name)
        {
            return m_ws.Scalar("SELECT property_value FROM " + Constants.JTX_TABLE_JTX_PROPERTIES_TABLE + " WHERE property_name = @p0", name) as string;
        }

        public IJTXXMLStreamReader ReadXML(string xml, out bool validationConflicts)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            JTXXMLStreamReader reader = new JTXXMLStreamReader();
            foreach (XmlNode tableNode in doc.DocumentElement.ChildNodes)
            {
                XmlElement tableEl = tableNode as XmlElement;
                if (tableEl == null)
                    continue;
                if (!m_ws.get_NameExists(esriDatasetType.esriDTTable, tableEl.Name))
                {
                    reader.ValidationConflicts.Add("Unknown table " + tableEl.Name);
                    continue;
                }
                Table table = (Table)m_ws.OpenTable(tableEl.Name);
                reader.Tables.Add(new KeyValuePair<Table, XmlElement>(table, tableEl));
                bool bHasGuid = table.FindField(Constants.FIELD_GENERAL_GUID) >= 0;
                foreach (XmlElement rowEl in tableEl.SelectNodes("*"))
                {
                    foreach (XmlAttribute attr in rowEl.Attributes)
                        if (table.FindField(attr.Name) < 0)
                            reader.ValidationConflicts.Add("Unknown column " + tableEl.Name + "." + attr.Name);
                    string guid = rowEl.GetAttribute(Constants.FIELD_GENERAL_GUID);
                    if (bHasGuid && guid.Length > 0 && (long)m_ws.Scalar("SELECT count(*) FROM " + tableEl.Name +
                        " WHERE lower(" + Constants.FIELD_GENERAL_GUID + ") = lower(@p0)", guid) > 0)
                    {
                        reader.ConflictRows.Add(rowEl);
                        reader.ImportConflicts.Add(tableEl.Name + " " + guid);
                    }
                }
            }
            validationConflicts = reader.ValidationConflicts.Count > 0;
            return reader;
        }

        /// <summary>Empties the configuration tables.</summary>
        public void ClearDatabase()
        {
            foreach (string name in s_configTables)
                if (m_ws.get_NameExists(esriDatasetType.esriDTTable, name))
                    m_ws.Execute("DELETE FROM " + name);
        }

        /// <summary>Writes the reader's rows; a conflicting row replaces the repository's only once resolved.</summary>
        public void ImportXML(string xml, out bool validationConflicts, IJTXXMLStreamReader ipReader)
        {
            JTXXMLStreamReader reader = (JTXXMLStreamReader)ipReader;
            validationConflicts = false;
            foreach (KeyValuePair<Table, XmlElement> table in reader.Tables)
                foreach (XmlElement rowEl in table.Value.SelectNodes("*"))
                {
                    if (reader.ConflictRows.Contains(rowEl))
                    {
                        if (!reader.Resolved)
                        {
                            validationConflicts = true;
                            continue;
                        }
                        m_ws.Execute("DELETE FROM " + table.Value.Name + " WHERE lower(" + Constants.FIELD_GENERAL_GUID + ") = lower(@p0)",
                            rowEl.GetAttribute(Constants.FIELD_GENERAL_GUID));
                    }
                    IRow row = table.Key.CreateRow();
                    foreach (XmlAttribute attr in rowEl.Attributes)
                        if (table.Key.FindField(attr.Name) >= 0)
                            row.set_Value(table.Key.FindField(attr.Name), attr.Value);
                    row.Store();
                }
        }
    }

    /// <summary>Creates the repository tables that are missing and records the repository's name.</summary>
    public class JTXDatabaseUpgradeManager
    {
        private const string ConfigColumns = "GUID varchar(38), NAME varchar(255), DESCRIPTION varchar(1024)";
        private static readonly string[,] s_tables = {
            { Constants.JTX_TABLE_JTX_JOBS_TABLE, "JOB_ID integer, JOB_NAME varchar(255)" },
            { Constants.JTX_TABLE_JTX_PROPERTIES_TABLE, "PROPERTY_NAME varchar(255), PROPERTY_VALUE varchar(1024)" },
            { Constants.JTX_TABLE_JTX_USERS_TABLE, "USERNAME varchar(255), FIRST_NAME varchar(255), LAST_NAME varchar(255), " +
                "FULL_NAME varchar(255), OBJECT_GUID varchar(38), OBJECT_MODIFIED timestamp, IS_ADMIN boolean" },
            { Constants.JTX_TABLE_JTX_HOLD_TYPES_TABLE, ConfigColumns },
            { Constants.JTX_TABLE_JTX_STATUSES_TABLE, ConfigColumns },
            { Constants.JTX_TABLE_JTX_ACTIVITY_TYPES_TABLE, ConfigColumns },
            { Constants.JTX_TABLE_JTX_NOTIFICATIONS, ConfigColumns },
            { Constants.JTX_TABLE_JTX_PRIVILEGES_TABLE, ConfigColumns },
            { Constants.JTX_TABLE_JTX_PRIV_XREF_TABLE, "PRIV_UID varchar(38), GROUP_ID integer" } };

        /// <summary>Appends what it did to the log file; false, the reason logged, when the database refuses.</summary>
        public bool UpgradeDatabase(IWorkspace ipWS, string configKeyword, string logFile, string repositoryName)
        {
            Workspace ws = (Workspace)ipWS;
            using (StreamWriter log = new StreamWriter(logFile, true))
            {
                try
                {
                    for (int i = 0; i < s_tables.GetLength(0); i++)
                    {
                        if (ws.get_NameExists(esriDatasetType.esriDTTable, s_tables[i, 0]))
                            continue;
                        ws.Execute("CREATE TABLE " + s_tables[i, 0] + " (OBJECTID serial PRIMARY KEY, " + s_tables[i, 1] + ")" +
                            Workspace.Storage(configKeyword));
                        log.WriteLine("Created table " + s_tables[i, 0]);
                    }
                    ws.Execute("DELETE FROM " + Constants.JTX_TABLE_JTX_PROPERTIES_TABLE + " WHERE property_name = @p0", "REPOSITORY_NAME");
                    ws.Execute("INSERT INTO " + Constants.JTX_TABLE_JTX_PROPERTIES_TABLE + " (property_name, property_value) VALUES (@p0, @p1)",
                        "REPOSITORY_NAME", repositoryName);
                    log.WriteLine("Repository name: " + repositoryName);
                    return true;
                }
                catch (Exception ex)
                {
                    log.WriteLine("Failed upgrading the repository: " + ex.Message);
                    return false;
                }
            }
        }
    }
}
