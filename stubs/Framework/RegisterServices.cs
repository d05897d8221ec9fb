// Stand-in for the DTM framework (not to be had here): IKS.DTM.FDT.Runtime's registration
// services. It records, under a class's CLSID key, the protocol that the class is a DTM for.
using System;
using Microsoft.Win32;

namespace IKS.DTM.FDT.Runtime
{
    public class CRTRegisterServices
    {
        public enum RTCommProtocolId
        {
            Hart
        }

        /// <summary>
        /// The subkey of CLSID\{guid} that holds the record.
        /// </summary>
        private static string DtmKeyPath(Type t)
        {
            return @"CLSID\" + t.GUID.ToString("B") + @"\DTM";
        }

        public static void Register(Type t, RTCommProtocolId protocol)
        {
            using (RegistryKey key = Registry.ClassesRoot.CreateSubKey(DtmKeyPath(t)))
            {
                key.SetValue("Protocol", protocol.ToString());
            }
        }

        public static void Unregister(Type t)
        {
            Registry.ClassesRoot.DeleteSubKeyTree(DtmKeyPath(t), false);
        }
    }
}
