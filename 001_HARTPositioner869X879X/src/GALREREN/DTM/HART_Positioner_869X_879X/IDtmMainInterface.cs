using System.Runtime.InteropServices;

namespace GALREREN.DTM.HART_Positioner_869X_879X
{
    /// <summary>
    /// The DTM's own COM interface of its business component CDtmMain.
    /// </summary>
    [
        Guid(CProjectConstants.CBusiness.InterfaceId),
        ComVisible(true)
    ]
    public interface IDtmMainInterface
    {
    }
}
