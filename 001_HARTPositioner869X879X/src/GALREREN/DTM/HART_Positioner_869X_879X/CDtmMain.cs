/*
 * Exposes the device business object to COM under the business class ID and ProgId. Each
 * construction passes the base class a new context and the directory that holds this assembly. A
 * static helper works out that directory before the base constructor runs. AboutDialog reports the
 * assembly version, and both registration hooks hand off to the shared registration services.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Microsoft.Win32;

using ICS.DTM.Core;
using System.Reflection;

namespace GALREREN.DTM.HART_Positioner_869X_879X
{
    [
        ProgId(CProjectConstants.CBusiness.ProgId),
        ClassInterface(ClassInterfaceType.None),
        Guid(CProjectConstants.CBusiness.ClassId),
        ComVisible(true)
    ]
    public class CDtmMain : CDtmCoreDevice, IDtmMainInterface
    {

        #region c'tor

        public CDtmMain() :
            base(new IKS.DTM.DeviceDTM.Business.CDtmContext(), GetInstallationPath())
        {

        }

        #endregion

        #region Installation Path

        private static string GetInstallationPath()
        {
            System.Uri uriCodeBase = new System.Uri((MethodInfo.GetCurrentMethod()).DeclaringType.Assembly.CodeBase);

            return System.IO.Path.GetDirectoryName(uriCodeBase.LocalPath);
        }

        #endregion

        #region CDtmCoreDevice

        public override void AboutDialog()
        {
            string sMsg = "IKS DTM Version: ";

            // Without a runtime context, the message shows only the prefix and no version.
            if (RTContext != null)
            {
                System.Version version = System.Reflection.Assembly.GetAssembly(this.GetType()).GetName().Version;
                if (version != null)
                {
                    string sVersion = string.Format("{0}.{1}.{2}.{3}", version.Major, version.Minor, version.Build, version.Revision);
                    sMsg += sVersion;
                }
                else
                {
                    sMsg += "not yet accessible";
                }
            }

            MessageBox.Show(sMsg, "About IKS DTM");
        }

        #endregion

        #region Dtm Registration Data

        [
            ComRegisterFunction()
        ]
        public static void RegisterFunction(Type t)
        {
            IKS.DTM.FDT.Runtime.CRTRegisterServices.Register(t, CProjectConstants.RegisterServices);
        }

        [
            ComUnregisterFunction()
        ]
        public static void UnregisterFunction(Type t)
        {
            IKS.DTM.FDT.Runtime.CRTRegisterServices.Unregister(t);
        }

        #endregion
    }
}
