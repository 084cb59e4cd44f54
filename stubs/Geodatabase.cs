// Stand-in for the host platform's enterprise geodatabase (ESRI.ArcGIS.Geodatabase, ESRI.ArcGIS.DataSourcesGDB).
// Not the host: the storage is handed to PostgreSQL through Npgsql, so the program's own where clauses run on a
// real database. Feature classes are plain tables, recorded with their geometry type and spatial reference's
// name in the stand-in's table gdb_featureclasses.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geometry;
using Npgsql;
using NpgsqlTypes;

namespace ESRI.ArcGIS.Geodatabase
{
    public enum esriDatasetType { esriDTFeatureClass, esriDTTable }
    public enum esriFieldType { esriFieldTypeInteger, esriFieldTypeDate, esriFieldTypeOID, esriFieldTypeGeometry }
    public enum esriFeatureType { esriFTSimple }
    public enum esriConnectionDBMS { esriDBMS_Unknown, esriDBMS_PostgreSQL }

    public interface IWorkspace { }
    public interface IWorkspace2 { bool get_NameExists(esriDatasetType type, string name); }
    public interface IWorkspaceFactory { IWorkspace Open(IPropertySet connectionProperties, int hWnd); }
    public interface IGeodatabaseRelease4 { }
    public interface IDatabaseConnectionInfo2 { esriConnectionDBMS ConnectionDBMS { get; } }

    public interface ITransactions
    {
        void StartTransaction();
        void CommitTransaction();
        void AbortTransaction();
    }

    public interface IFeatureWorkspace
    {
        ITable OpenTable(string name);
        IFeatureClass OpenFeatureClass(string name);
        IFeatureClass CreateFeatureClass(string name, IFields fields, object clsid, object extClsid, esriFeatureType featureType, string shapeFieldName, string configKeyword);
    }

    public interface IDataset
    {
        string Name { get; }
        IWorkspace Workspace { get; }
    }

    public interface IGeometryDef
    {
        esriGeometryType GeometryType { get; }
        ISpatialReference SpatialReference { get; }
    }

    public interface IGeometryDefEdit : IGeometryDef
    {
        esriGeometryType GeometryType_2 { set; }
        ISpatialReference SpatialReference_2 { set; }
        bool HasZ_2 { set; }
        bool HasM_2 { set; }
    }

    public class GeometryDefClass : IGeometryDefEdit
    {
        public esriGeometryType GeometryType { get; private set; }
        public ISpatialReference SpatialReference { get; private set; }
        public esriGeometryType GeometryType_2 { set { GeometryType = value; } }
        public ISpatialReference SpatialReference_2 { set { SpatialReference = value; } }
        /// <summary>
        /// HasZ_2 and HasM_2 are ignored in this stub, unlike ArcObjects, whose geometry definition
        /// records whether shapes carry z and m values.
        /// </summary>
        public bool HasZ_2 { set { } }
        public bool HasM_2 { set { } }
    }

    public interface IField
    {
        string Name { get; }
        esriFieldType Type { get; }
        IGeometryDef GeometryDef { get; }
    }

    public interface IFieldEdit : IField
    {
        string Name_2 { set; }
        string AliasName_2 { set; }
        esriFieldType Type_2 { set; }
        int Length_2 { set; }
        int Precision_2 { set; }
        int Scale_2 { set; }
        bool IsNullable_2 { set; }
        bool Editable_2 { set; }
        bool DomainFixed_2 { set; }
        bool Required_2 { set; }
        IGeometryDef GeometryDef_2 { set; }
    }

    public class FieldClass : IFieldEdit
    {
        public string Name { get; private set; }
        public esriFieldType Type { get; private set; }
        public IGeometryDef GeometryDef { get; private set; }
        public string Name_2 { set { Name = value; } }
        /// <summary>
        /// The alias, length, precision, scale, nullability, editability, domain and required
        /// settings are dropped in this stub, unlike the ArcObjects field, which keeps each of
        /// them; only the name, type and geometry definition are kept here.
        /// </summary>
        public string AliasName_2 { set { } }
        public esriFieldType Type_2 { set { Type = value; } }
        public int Length_2 { set { } }
        public int Precision_2 { set { } }
        public int Scale_2 { set { } }
        public bool IsNullable_2 { set { } }
        public bool Editable_2 { set { } }
        public bool DomainFixed_2 { set { } }
        public bool Required_2 { set { } }
        public IGeometryDef GeometryDef_2 { set { GeometryDef = value; } }
    }

    public interface IFields
    {
        int FieldCount { get; }
        IField get_Field(int index);
        int FindField(string name);
    }

    public interface IFieldsEdit : IFields { void AddField(IField field); }

    public class FieldsClass : IFieldsEdit
    {
        private readonly List<IField> m_fields = new List<IField>();

        public int FieldCount { get { return m_fields.Count; } }
        public IField get_Field(int index) { return m_fields[index]; }
        public void AddField(IField field) { m_fields.Add(field); }

        /// <summary>Names are compared without regard to case, as the database folds them.</summary>
        public int FindField(string name)
        {
            return m_fields.FindIndex(f => string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase));
        }
    }

    public interface IQueryFilter
    {
        string WhereClause { get; set; }
        string SubFields { get; set; }
    }

    public class QueryFilterClass : IQueryFilter
    {
        public string WhereClause { get; set; }
        public string SubFields { get; set; }
    }

    public interface IRow
    {
        IFields Fields { get; }
        object get_Value(int index);
        void set_Value(int index, object value);
        void Store();
    }

    public interface ICursor
    {
        IRow NextRow();
        int FindField(string name);
        void UpdateRow(IRow row);
    }

    public interface ITable
    {
        ICursor Search(IQueryFilter filter, bool recycling);
        ICursor Update(IQueryFilter filter, bool recycling);
        int RowCount(IQueryFilter filter);
        IRow CreateRow();
    }

    public interface IFeatureClass
    {
        int FindField(string name);
        void AddField(IField field);
    }

    /// <summary>A workspace on one PostgreSQL connection; every command joins its open transaction.</summary>
    internal class Workspace : IWorkspace, IWorkspace2, IFeatureWorkspace, IGeodatabaseRelease4, ITransactions, IDatabaseConnectionInfo2
    {
        internal readonly NpgsqlConnection Connection;
        private NpgsqlTransaction m_transaction;

        internal Workspace(string connectionString)
        {
            Connection = new NpgsqlConnection(connectionString);
            Connection.Open();
        }

        internal NpgsqlCommand Command(string sql, params object[] values)
        {
            NpgsqlCommand cmd = new NpgsqlCommand(sql, Connection, m_transaction);
            for (int i = 0; i < values.Length; i++)
            {
                NpgsqlParameter p = cmd.Parameters.AddWithValue("p" + i, values[i] ?? DBNull.Value);
                // Text goes untyped, so the database reads it as the column's own type.
                if (values[i] is string)
                    p.NpgsqlDbType = NpgsqlDbType.Unknown;
            }
            return cmd;
        }

        internal int Execute(string sql, params object[] values)
        {
            using (NpgsqlCommand cmd = Command(sql, values))
                return cmd.ExecuteNonQuery();
        }

        internal object Scalar(string sql, params object[] values)
        {
            using (NpgsqlCommand cmd = Command(sql, values))
                return cmd.ExecuteScalar();
        }

        /// <summary>The tablespace clause for a configuration keyword: empty or DEFAULTS is the default storage.</summary>
        internal static string Storage(string configKeyword)
        {
            if (string.IsNullOrEmpty(configKeyword) || configKeyword.ToUpper() == "DEFAULTS")
                return "";
            return " TABLESPACE \"" + configKeyword.Replace("\"", "\"\"") + "\"";
        }

        internal static string ColumnType(IField field)
        {
            switch (field.Type)
            {
                case esriFieldType.esriFieldTypeOID: return "serial PRIMARY KEY";
                case esriFieldType.esriFieldTypeDate: return "timestamp";
                case esriFieldType.esriFieldTypeGeometry: return "bytea";
                default: return "integer";
            }
        }

        public bool get_NameExists(esriDatasetType type, string name)
        {
            bool bTable = (bool)Scalar("SELECT to_regclass(@p0) IS NOT NULL", name);
            if (type == esriDatasetType.esriDTTable || !bTable)
                return bTable;
            return (bool)Scalar("SELECT to_regclass('gdb_featureclasses') IS NOT NULL") &&
                (long)Scalar("SELECT count(*) FROM gdb_featureclasses WHERE lower(name) = lower(@p0)", name) > 0;
        }

        public ITable OpenTable(string name)
        {
            return new Table(this, name);
        }

        public IFeatureClass OpenFeatureClass(string name)
        {
            if (!get_NameExists(esriDatasetType.esriDTFeatureClass, name))
                throw new COMException("Feature class not found: " + name);
            return new Table(this, name);
        }

        /// <summary>
        /// The class IDs and the feature type are ignored in this stub, while ArcObjects applies
        /// them to the new feature class.
        /// </summary>
        public IFeatureClass CreateFeatureClass(string name, IFields fields, object clsid, object extClsid, esriFeatureType featureType, string shapeFieldName, string configKeyword)
        {
            List<string> columns = new List<string>();
            for (int i = 0; i < fields.FieldCount; i++)
                columns.Add(fields.get_Field(i).Name + " " + ColumnType(fields.get_Field(i)));
            IGeometryDef shape = fields.get_Field(fields.FindField(shapeFieldName)).GeometryDef;
            Execute("CREATE TABLE IF NOT EXISTS gdb_featureclasses (name varchar(128) PRIMARY KEY, geometry_type integer, spatial_reference varchar(255))");
            Execute("CREATE TABLE " + name + " (" + string.Join(", ", columns) + ")" + Storage(configKeyword));
            Execute("INSERT INTO gdb_featureclasses (name, geometry_type, spatial_reference) VALUES (@p0, @p1, @p2)",
                name.ToLower(), (int)shape.GeometryType, shape.SpatialReference.Name);
            return new Table(this, name);
        }

        public void StartTransaction() { m_transaction = Connection.BeginTransaction(); }
        public void CommitTransaction() { m_transaction.Commit(); m_transaction = null; }
        public void AbortTransaction() { m_transaction.Rollback(); m_transaction = null; }

        /// <summary>
        /// Always PostgreSQL in this stub, whatever the connection, whereas ArcObjects reports the
        /// database the workspace is actually on.
        /// </summary>
        public esriConnectionDBMS ConnectionDBMS { get { return esriConnectionDBMS.esriDBMS_PostgreSQL; } }
    }

    /// <summary>A table or feature class; its fields are the database catalog's columns.</summary>
    internal class Table : ITable, IFeatureClass, IDataset
    {
        private readonly Workspace m_ws;
        private readonly string m_name;
        internal FieldsClass Fields;

        internal Table(Workspace ws, string name)
        {
            m_ws = ws;
            m_name = name;
            if (!ws.get_NameExists(esriDatasetType.esriDTTable, name))
                throw new COMException("Table not found: " + name);
            Fields = new FieldsClass();
            using (NpgsqlCommand cmd = ws.Command("SELECT attname FROM pg_attribute WHERE attrelid = to_regclass(@p0) AND attnum > 0 AND NOT attisdropped ORDER BY attnum", name))
            using (NpgsqlDataReader reader = cmd.ExecuteReader())
                while (reader.Read())
                    Fields.AddField(new FieldClass { Name_2 = reader.GetString(0) });
        }

        public string Name { get { return m_name; } }
        public IWorkspace Workspace { get { return m_ws; } }
        public int FindField(string name) { return Fields.FindField(name); }

        private static string Where(IQueryFilter filter)
        {
            return (filter == null || string.IsNullOrEmpty(filter.WhereClause)) ? "" : " WHERE " + filter.WhereClause;
        }

        /// <summary>Reads every row before handing them out, so the connection is free for the next command.</summary>
        public ICursor Search(IQueryFilter filter, bool recycling)
        {
            string columns = "*";
            if (filter != null && !string.IsNullOrEmpty(filter.SubFields) && filter.SubFields.Trim() != "*")
                columns = "objectid, " + filter.SubFields;
            Cursor cursor = new Cursor();
            using (NpgsqlCommand cmd = m_ws.Command("SELECT " + columns + " FROM " + m_name + Where(filter)))
            using (NpgsqlDataReader reader = cmd.ExecuteReader())
            {
                for (int i = 0; i < reader.FieldCount; i++)
                    cursor.Fields.AddField(new FieldClass { Name_2 = reader.GetName(i) });
                while (reader.Read())
                {
                    object[] values = new object[reader.FieldCount];
                    reader.GetValues(values);
                    cursor.Rows.Add(new Row(this, cursor.Fields, values));
                }
            }
            return cursor;
        }

        public ICursor Update(IQueryFilter filter, bool recycling)
        {
            // Update hands back the same read-ahead cursor as Search, and the recycling flag is
            // ignored in both, so each row is its own object; in ArcObjects a recycling cursor
            // reuses one row object for every row it returns.
            return Search(filter, recycling);
        }

        public int RowCount(IQueryFilter filter)
        {
            return Convert.ToInt32(m_ws.Scalar("SELECT count(*) FROM " + m_name + Where(filter)));
        }

        public IRow CreateRow()
        {
            return new Row(this, Fields, new object[Fields.FieldCount]);
        }

        public void AddField(IField field)
        {
            m_ws.Execute("ALTER TABLE " + m_name + " ADD COLUMN " + field.Name + " " + ESRI.ArcGIS.Geodatabase.Workspace.ColumnType(field));
            Fields.AddField(field);
        }

        /// <summary>Inserts a new row, or updates a read one by its OBJECTID, with the values set on it.</summary>
        internal void Store(Row row)
        {
            List<string> names = new List<string>();
            List<string> places = new List<string>();
            List<object> values = new List<object>();
            for (int i = 0; i < row.Changed.Length; i++)
                if (row.Changed[i])
                {
                    names.Add(row.Fields.get_Field(i).Name);
                    places.Add("@p" + values.Count);
                    values.Add(row.Values[i]);
                }
            int oidPos = row.Fields.FindField("objectid");
            object oid = row.Values[oidPos];
            if (oid == null)
            {
                row.Values[oidPos] = m_ws.Scalar("INSERT INTO " + m_name + " (" + string.Join(", ", names) + ") VALUES (" +
                    string.Join(", ", places) + ") RETURNING objectid", values.ToArray());
            }
            else if (names.Count > 0)
            {
                List<string> sets = names.ConvertAll(n => n + " = " + places[names.IndexOf(n)]);
                values.Add(oid);
                m_ws.Execute("UPDATE " + m_name + " SET " + string.Join(", ", sets) + " WHERE objectid = @p" + names.Count, values.ToArray());
            }
            Array.Clear(row.Changed, 0, row.Changed.Length);
        }
    }

    internal class Row : IRow
    {
        private readonly Table m_table;
        internal readonly object[] Values;
        internal readonly bool[] Changed;

        internal Row(Table table, FieldsClass fields, object[] values)
        {
            m_table = table;
            Fields = fields;
            Values = values;
            Changed = new bool[values.Length];
        }

        public IFields Fields { get; private set; }
        public object get_Value(int index) { return Values[index] is DBNull ? null : Values[index]; }
        public void set_Value(int index, object value) { Values[index] = value; Changed[index] = true; }
        public void Store() { m_table.Store(this); }
    }

    /// <summary>A COM object to the runtime, so the program can release it.</summary>
    internal class Cursor : ComObjectBase, ICursor
    {
        static Cursor()
        {
            ExtensibleClassFactory.RegisterObjectCreationCallback(agg => Marshal.GetIUnknownForObject(new object()));
        }

        // Members, not fields: the runtime reaches this object's fields only from its own code.
        internal FieldsClass Fields { get; } = new FieldsClass();
        internal List<Row> Rows { get; } = new List<Row>();
        private int m_next;

        public IRow NextRow() { return m_next < Rows.Count ? Rows[m_next++] : null; }
        public int FindField(string name) { return Fields.FindField(name); }
        public void UpdateRow(IRow row) { row.Store(); }
    }
}

namespace ESRI.ArcGIS.DataSourcesGDB
{
    using ESRI.ArcGIS.Geodatabase;

    public class SdeWorkspaceFactoryClass : IWorkspaceFactory
    {
        // One open workspace for each set of connection properties, as the host keeps them, so the
        // number of connections stays bounded however often the program opens the same database.
        private static readonly Dictionary<string, Workspace> s_workspaces = new Dictionary<string, Workspace>();

        /// <summary>SERVER is the host, INSTANCE the port; a refused connection throws.</summary>
        public IWorkspace Open(IPropertySet props, int hWnd)
        {
            NpgsqlConnectionStringBuilder csb = new NpgsqlConnectionStringBuilder();
            csb.Host = (string)props.GetProperty("SERVER");
            int port;
            if (int.TryParse((string)props.GetProperty("INSTANCE"), out port))
                csb.Port = port;
            csb.Database = (string)props.GetProperty("DATABASE");
            csb.Username = (string)props.GetProperty("USER");
            csb.Password = (string)props.GetProperty("PASSWORD");
            csb.Pooling = false;
            string key = csb.ConnectionString;
            lock (s_workspaces)
            {
                Workspace ws;
                if (!s_workspaces.TryGetValue(key, out ws) || ws.Connection.State != System.Data.ConnectionState.Open)
                    s_workspaces[key] = ws = new Workspace(key);
                return ws;
            }
        }
    }
}
