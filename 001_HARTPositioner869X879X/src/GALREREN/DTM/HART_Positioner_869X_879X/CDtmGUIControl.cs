using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.InteropServices;

using Microsoft.Win32;

using ICS.DTM.Core;
using System.Reflection;

namespace GALREREN.DTM.HART_Positioner_869X_879X
{
    /// <summary>
    /// COM-visible presentation component; the Guid and ProgId attributes take their values from
    /// CProjectConstants.CPresentation, so changing those constants changes the registered
    /// identity.
    /// </summary>
    [
        Guid(CProjectConstants.CPresentation.ClassId),
        ProgId(CProjectConstants.CPresentation.ProgId),
        ComVisible(true),
        ClassInterface(ClassInterfaceType.None)
    ]
    public class CDtmGUIControl : CDtmCoreGUIControl
    {

        /// <summary>
        ///  Erforderliche Designervariable
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The base constructor runs before InitializeComponent, so the designer container exists
        /// only once construction finishes.
        /// </summary>
        public CDtmGUIControl()
            : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The designer container is disposed only on an explicit dispose, never from the finalizer
        /// path; the base class is always disposed last.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

        /// <summary>
        /// Returns the executing assembly's display name (name, version, culture, public key
        /// token), not a file path.
        /// </summary>
        public string AssemblyName
        {
            get
            {
                return System.Reflection.Assembly.GetExecutingAssembly().ToString();
            }
        }

        #region DTM Registration data

        /// <summary>
        /// This part is for registration and the deregistration of the GUI component
        /// </summary>
        /// <param name="t"></param>
        [
            ComRegisterFunction()
        ]
        public static void RegisterFunction(Type t)
        {
            IKS.DTM.FDT.Runtime.CRTRegisterServices.Register(t, CProjectConstants.RegisterServices);

            // Our wrapper control requires us to do some extra initialisation
            RegistryKey rkeyCLSID = Registry.ClassesRoot.OpenSubKey(@"CLSID\" + t.GUID.ToString("B") + @"\InprocServer32", true);

            // If the CLSID key cannot be opened, the InprocServer32 default is left as written by
            // the register call above.
            if (rkeyCLSID != null)
            {
                // Without a CodeBase value (e.g. installed into the global assembly cache) the
                // assembly's own code base is used.
                string sPath = rkeyCLSID.GetValue("CodeBase", t.Assembly.CodeBase).ToString();
                sPath = sPath.Replace("file:///", "").Replace("/", "\\");

                //The code base contains the assembly's file name, so remove it,
                //append the wrapper control's file name and set the InProcServer32 to that value
                sPath = sPath.Substring(0, sPath.LastIndexOf("\\"));

                // The default value of InprocServer32 is pointed at CPPWrapper.ocx in the same
                // folder as the assembly, e.g. "C:\Dtm\CPPWrapper.ocx".
                rkeyCLSID.SetValue("", sPath + "\\" + "CPPWrapper.ocx");

                rkeyCLSID.Close();

            }
        }


        /// <summary>
        /// This part is for registration and the deregistration of the GUI component
        /// </summary>
        /// <param name="t"></param>
        [
            ComUnregisterFunction()
        ]
        public static void UnregisterFunction(Type t)
        {
            // Registration is undone by the services call alone; the rewritten InprocServer32
            // default is not touched here.
            IKS.DTM.FDT.Runtime.CRTRegisterServices.Unregister(t);
        }


        #endregion

    }

}
