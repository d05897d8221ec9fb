/// <summary>
/// Holds project-wide constants: the nested classes group the COM class IDs and ProgIds that the
/// business and presentation classes put in their Guid and ProgId attributes.
/// </summary>
public class CProjectConstants
{
    public class CBusiness
    {
        public const string ClassId = "519F63A7-9ADA-4409-9741-19F5D829BD0E";
        public const string ProgId = "GALREREN_HART_869X_879X.CDtmMain";
        public const string InterfaceId = "9E82080F-5052-4b0d-A48B-048CA4AE3EB8";
    }

    public class CPresentation
    {
        public const string ClassId = "A494DD78-644E-4aad-B686-01C2B6B48936";
        public const string ProgId = "GALREREN_HART_869X_879X.CDtmGUIControl";
    }

    public const string Name = "GALREREN_HART_869X_879X";
    /// <summary>
    /// Both classes' register functions pass this value, so each class registers under the HART
    /// protocol.
    /// </summary>
    public const IKS.DTM.FDT.Runtime.CRTRegisterServices.RTCommProtocolId RegisterServices = IKS.DTM.FDT.Runtime.CRTRegisterServices.RTCommProtocolId.Hart;
    public const string TypeLibId = "3B49939E-3BFF-41f4-85C0-700417DE316A";
}
