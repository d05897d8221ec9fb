using System.Runtime.InteropServices;

// The DTM assembly's type library id.
[assembly: Guid(CProjectConstants.TypeLibId)]
