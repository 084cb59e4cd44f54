// Stand-in for the host platform's runtime binding and licensing (ESRI.ArcGIS, ESRI.ArcGIS.esriSystem).
// Not the host: the runtime always binds, and the licence server always refuses.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace ESRI.ArcGIS
{
    public enum ProductCode { Desktop }

    public static class RuntimeManager
    {
        public static bool Bind(ProductCode code)
        {
            return true;
        }
    }
}

namespace ESRI.ArcGIS.esriSystem
{
    public enum esriLicenseStatus
    {
        esriLicenseAvailable, esriLicenseNotLicensed, esriLicenseUnavailable, esriLicenseFailure,
        esriLicenseAlreadyInitialized, esriLicenseNotInitialized, esriLicenseCheckedOut
    }

    public enum esriLicenseProductCode { esriLicenseProductCodeStandard, esriLicenseProductCodeAdvanced }

    public enum esriLicenseExtensionCode
    {
        esriLicenseExtensionCodeWorkflowManager,
        // One extension under two names.
        esriLicenseExtensionCodeJTX = esriLicenseExtensionCodeWorkflowManager
    }

    public interface IAoInitialize
    {
        esriLicenseStatus IsProductCodeAvailable(esriLicenseProductCode productCode);
        esriLicenseStatus Initialize(esriLicenseProductCode productCode);
        bool IsExtensionCheckedOut(esriLicenseExtensionCode extensionCode);
        esriLicenseStatus IsExtensionCodeAvailable(esriLicenseProductCode productCode, esriLicenseExtensionCode extensionCode);
        esriLicenseStatus CheckOutExtension(esriLicenseExtensionCode extensionCode);
        esriLicenseStatus CheckInExtension(esriLicenseExtensionCode extensionCode);
        void Shutdown();
    }

    /// <summary>Licence-server stand-in: no product code is ever available, nothing is initialized or checked out.</summary>
    public class AoInitializeClass : IAoInitialize
    {
        public esriLicenseStatus IsProductCodeAvailable(esriLicenseProductCode productCode) { return esriLicenseStatus.esriLicenseNotLicensed; }
        public esriLicenseStatus Initialize(esriLicenseProductCode productCode) { return esriLicenseStatus.esriLicenseNotLicensed; }
        public bool IsExtensionCheckedOut(esriLicenseExtensionCode extensionCode) { return false; }
        public esriLicenseStatus IsExtensionCodeAvailable(esriLicenseProductCode productCode, esriLicenseExtensionCode extensionCode) { return esriLicenseStatus.esriLicenseNotLicensed; }
        public esriLicenseStatus CheckOutExtension(esriLicenseExtensionCode extensionCode) { return esriLicenseStatus.esriLicenseNotLicensed; }
        public esriLicenseStatus CheckInExtension(esriLicenseExtensionCode extensionCode) { return esriLicenseStatus.esriLicenseNotInitialized; }
        public void Shutdown() { }
    }

    public interface IPropertySet
    {
        int Count { get; }
        void SetProperty(string name, object value);
        object GetProperty(string name);
        void GetAllProperties(out object names, out object values);
    }

    public class PropertySetClass : IPropertySet
    {
        private readonly Dictionary<string, object> m_props = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public int Count { get { return m_props.Count; } }

        public void SetProperty(string name, object value) { m_props[name] = value; }

        public object GetProperty(string name)
        {
            object value;
            return m_props.TryGetValue(name, out value) ? value : null;
        }

        public void GetAllProperties(out object names, out object values)
        {
            names = new List<string>(m_props.Keys).ToArray();
            values = new List<object>(m_props.Values).ToArray();
        }

        /// <summary>Reads "NAME=value" lines; a missing file gives an empty set.</summary>
        internal static IPropertySet Load(string path)
        {
            IPropertySet props = new PropertySetClass();
            if (File.Exists(path))
                foreach (string line in File.ReadAllLines(path))
                {
                    int eq = line.IndexOf('=');
                    if (eq > 0)
                        props.SetProperty(line.Substring(0, eq), line.Substring(eq + 1));
                }
            return props;
        }

        /// <summary>Writes the set as "NAME=value" lines, leaving out the property named by skip.</summary>
        internal static void Save(IPropertySet props, string path, string skip)
        {
            object names, values;
            props.GetAllProperties(out names, out values);
            string[] nameArr = (string[])names;
            List<string> lines = new List<string>();
            for (int i = 0; i < nameArr.Length; i++)
                if (!string.Equals(nameArr[i], skip, StringComparison.OrdinalIgnoreCase))
                    lines.Add(nameArr[i] + "=" + ((object[])values)[i]);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllLines(path, lines.ToArray());
        }
    }

    /// <summary>
    /// Base of the stand-in's objects that the program hands to Marshal.ReleaseComObject: the runtime
    /// treats a class derived from a ComImport class as a COM object, while its managed members keep working.
    /// </summary>
    [ComImport, Guid("5D4E9A2C-7B1F-4C3E-9F60-2A8B1C7D3E45")]
    internal class ComObjectBase
    {
    }
}
