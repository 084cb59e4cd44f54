/*
 * Handles setup support for a Workflow Manager post-installation tool. It buffers log messages in
 * memory and writes them to a file, opens an SDE geodatabase workspace from connection properties,
 * and builds a schema file path from a registry install directory. It also reads string properties
 * from a property set and initializes ArcObjects licensing together with the Workflow Manager
 * extension. The log buffer is static, so every caller shares it until ClearLog empties it.
 */
using System;
using System.IO;
using System.Collections.Generic;

using Microsoft.Win32;

using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.DataSourcesGDB;

using ESRI.ArcGIS.JTX.Utilities;

using JTXPostInstallation.Properties;


namespace JTXPostInstallation
{
    static class Utilities
    {
        #region Private members

        /// <summary>
        /// Keeps messages in the order LogMessage added them; WriteLog reads this list without
        /// emptying it.
        /// </summary>
        private static List<string> m_strLogMessages = new List<string>();

        #endregion

        public static void ClearLog()
        {
            m_strLogMessages.Clear();
        }

        public static void LogMessage(string strMessage)
        {
            m_strLogMessages.Add(strMessage);
        }

        /// <summary>
        /// Writes each buffered message as its own line; bAppend true adds to an existing file,
        /// false replaces it. Calling it twice without ClearLog writes the same messages again.
        /// </summary>
        public static void WriteLog(string strFileName, bool bAppend)
        {
            using (StreamWriter sw = new StreamWriter(strFileName, bAppend))
            {
                foreach (string strMessage in m_strLogMessages)
                {
                    sw.WriteLine(strMessage);
                }

                sw.Close();
            }
        }

        public static IWorkspace GetWorkspace(IPropertySet ipPropSet)
        {
            IWorkspaceFactory wsf = new SdeWorkspaceFactoryClass();
            // The second argument is the parent window handle for any connection prompt; 0 means
            // none.
            return wsf.Open(ipPropSet, 0);
        }

        public static string GetSchemaFileLocation()
        {
            return GetSchemaFileLocation("JTXSchema.xml");
        }

        public static string GetSchemaFileLocation(string strConfigFileName)
        {
            RegistryKey LocalMachine = Registry.LocalMachine;
            RegistryKey JTXKey = LocalMachine.OpenSubKey(Resources.RegJTXKey);
            // The install directory comes from a value under a local machine key whose names are
            // held in the resources.
            string strInstallDir = (String)JTXKey.GetValue(Resources.RegInstallLocation);
            JTXKey.Close();
            strInstallDir = System.IO.Path.Combine(strInstallDir, Resources.RegDBConfigFolder);
            // Gives installDir, then the config folder, then the file name, so the default call
            // ends in the config folder followed by JTXSchema.xml.
            return System.IO.Path.Combine(strInstallDir, strConfigFileName);
        }

        public static string GetStringProperty(IPropertySet pProps, string sPropName)
        {
            //Get property set
            object propNames = null;
            object propValues = null;
            // Both outputs come back as plain objects, so the names must be cast to a string array
            // before searching.
            pProps.GetAllProperties(out propNames, out propValues);
            string[] propNamesArr = (string[])propNames;

            //Search prop set for property
            foreach (string sProps in propNamesArr)
            {
                // Matching is exact and case-sensitive. A value stored as something other than a
                // string makes the cast throw.
                if (sProps == sPropName)
                    return (string)pProps.GetProperty(sPropName);
            }

            //Property was not found so return empty string
            return "";
        }

        public static bool IsLicensed()
        {
            //Check that a JTX license is available
            IAoInitialize pAOInit = new AoInitializeClass();
            if (pAOInit == null)
                throw new Exception(Resources.MsgUnableToInitializeAO);

            JTXUtilities.SetLocale();

            esriLicenseStatus pLicStatus;
            // Only Advanced or Standard product codes pass this check; any other code throws
            // before initialization is tried.
            esriLicenseProductCode eProdCode = JTXUtilities.GetDefaultProductCode();
            if (eProdCode != esriLicenseProductCode.esriLicenseProductCodeAdvanced && eProdCode != esriLicenseProductCode.esriLicenseProductCodeStandard)
                // inadequate license - bail
                throw new Exception(Resources.MsgNotLicensed);

            // Initialize is called only when the product reports itself available, so the status
            // checks below only see its result.
            if (pAOInit.IsProductCodeAvailable(eProdCode) == esriLicenseStatus.esriLicenseAvailable)
                pLicStatus = pAOInit.Initialize(eProdCode);
            else
                throw new Exception(Resources.MsgNotLicensed);

            //handling license errors
            if (pLicStatus == esriLicenseStatus.esriLicenseNotLicensed)
                throw new Exception(Resources.MsgNotLicensed);
            else if (pLicStatus == esriLicenseStatus.esriLicenseUnavailable)
                throw new Exception(Resources.MsgLicenseInUse);
            else if (pLicStatus == esriLicenseStatus.esriLicenseFailure)
                throw new Exception(Resources.MsgLicenseFailure);
            else if (pLicStatus == esriLicenseStatus.esriLicenseAlreadyInitialized)
                throw new Exception(Resources.MsgLicenseAlreadyInitialize);
            else if (pLicStatus == esriLicenseStatus.esriLicenseCheckedOut)
            {
                // The extension is checked out only if it is not already, after confirming it is
                // available under the same product code.
                if (!pAOInit.IsExtensionCheckedOut(esriLicenseExtensionCode.esriLicenseExtensionCodeWorkflowManager))
                {
                    pLicStatus = pAOInit.IsExtensionCodeAvailable(eProdCode, esriLicenseExtensionCode.esriLicenseExtensionCodeWorkflowManager);
                    if (pLicStatus != esriLicenseStatus.esriLicenseAvailable)
                        throw new Exception(Resources.MsgJTXLicenseUnavailable);

                    pLicStatus = pAOInit.CheckOutExtension(esriLicenseExtensionCode.esriLicenseExtensionCodeWorkflowManager);
                    if (pLicStatus != esriLicenseStatus.esriLicenseCheckedOut)
                        throw new Exception(Resources.MsgJTXLicenseFailure);
                }
                // Only the checked-out status reaches true; a status not listed above returns
                // false.
                return true;
            }
            else
                return false;
        }
    }
}
