// Stand-in for the DTM framework (not to be had here): ICS.DTM.Core, with only the members that
// the DTM calls. The frame stand-in in stubs/Frame hands in the runtime context.
using System.Windows.Forms;
using IKS.DTM.DeviceDTM.Business;

namespace ICS.DTM.Core
{
    /// <summary>
    /// Base of a DTM's business component.
    /// </summary>
    public class CDtmCoreDevice
    {
        public CDtmCoreDevice(CDtmContext dtmContext, string installationPath)
        {
            InstallationPath = installationPath;
        }

        /// <summary>
        /// The folder the DTM was installed in, as its component computed it.
        /// </summary>
        public string InstallationPath { get; private set; }

        /// <summary>
        /// The runtime context; null until the frame hands it in.
        /// </summary>
        public object RTContext { get; private set; }

        /// <summary>
        /// Called by the frame when it starts the DTM.
        /// </summary>
        public void SetRuntimeContext(object rtContext)
        {
            RTContext = rtContext;
        }

        public virtual void AboutDialog()
        {
        }
    }

    /// <summary>
    /// Base of a DTM's presentation component.
    /// </summary>
    public class CDtmCoreGUIControl : UserControl
    {
    }
}

namespace IKS.DTM.DeviceDTM.Business
{
    /// <summary>
    /// The DTM's own context, created by its business component.
    /// </summary>
    public class CDtmContext
    {
    }
}
