/*
 * Declares a panel contract that takes a geodatabase workspace and exposes a read-only validity
 * flag.
 */
using ESRI.ArcGIS.Geodatabase;

namespace JTXPostInstallation
{
	internal interface IJTXPostInstallPanel
	{
		void Attach(IWorkspace ipWorkspace);		
		bool IsValid
		{
			get;
		}
	}
}
