// Part of the frame stand-in: regasm /codebase's part for the DTM assembly, since Mono has no
// COM and no RegistrationServices. It writes the keys that regasm writes for each COM-visible
// class with a Guid and a ProgId, then calls the class's [ComRegisterFunction] method.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace Frame
{
    public static class ComRegistration
    {
        public static IEnumerable<Type> ComClasses(Assembly assembly)
        {
            // Only classes with their own ComVisible(true) and an explicit ProgId are taken here.
            // regasm also registers public classes made visible by the assembly-level default, and
            // gives a class without a ProgId one built from its full type name.
            return assembly.GetTypes().Where(t => t.IsClass
                && t.GetCustomAttribute<ComVisibleAttribute>()?.Value == true
                && t.GetCustomAttribute<GuidAttribute>() != null
                && t.GetCustomAttribute<ProgIdAttribute>() != null);
        }

        public static string ClsidKey(Type t)
        {
            return @"CLSID\" + t.GUID.ToString("B");
        }

        public static void Register(Assembly assembly)
        {
            foreach (Type t in ComClasses(assembly))
            {
                string progId = t.GetCustomAttribute<ProgIdAttribute>().Value;
                using (RegistryKey key = Registry.ClassesRoot.CreateSubKey(ClsidKey(t)))
                {
                    key.SetValue("", t.FullName);
                    using (RegistryKey sub = key.CreateSubKey("ProgId"))
                    {
                        sub.SetValue("", progId);
                    }
                    // regasm also writes ThreadingModel and RuntimeVersion here, and repeats these
                    // values under a subkey named after the assembly version. This stub writes
                    // none of them.
                    using (RegistryKey sub = key.CreateSubKey("InprocServer32"))
                    {
                        sub.SetValue("", "mscoree.dll");
                        sub.SetValue("Class", t.FullName);
                        sub.SetValue("Assembly", assembly.FullName);
                        sub.SetValue("CodeBase", assembly.CodeBase);
                    }
                }
                using (RegistryKey key = Registry.ClassesRoot.CreateSubKey(progId + @"\CLSID"))
                {
                    key.SetValue("", t.GUID.ToString("B"));
                }
                CallMarked(t, typeof(ComRegisterFunctionAttribute));
            }
        }

        public static void Unregister(Assembly assembly)
        {
            foreach (Type t in ComClasses(assembly))
            {
                CallMarked(t, typeof(ComUnregisterFunctionAttribute));
                Registry.ClassesRoot.DeleteSubKeyTree(ClsidKey(t), false);
                Registry.ClassesRoot.DeleteSubKeyTree(t.GetCustomAttribute<ProgIdAttribute>().Value, false);
            }
        }

        private static void CallMarked(Type t, Type attribute)
        {
            foreach (MethodInfo method in t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.DeclaredOnly))
            {
                if (method.IsDefined(attribute, false))
                {
                    try
                    {
                        method.Invoke(null, new object[] { t });
                    }
                    catch (TargetInvocationException ex)
                    {
                        ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                    }
                }
            }
        }

        /// <summary>
        /// Writes what stands under each class's CLSID key and its ProgId key.
        /// </summary>
        public static void Print(Assembly assembly, TextWriter output)
        {
            foreach (Type t in ComClasses(assembly))
            {
                PrintKey(ClsidKey(t), output);
                PrintKey(t.GetCustomAttribute<ProgIdAttribute>().Value, output);
            }
        }

        private static void PrintKey(string path, TextWriter output)
        {
            using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(path))
            {
                if (key == null)
                {
                    output.WriteLine(@"HKCR\" + path + " (not registered)");
                    return;
                }
                output.WriteLine(@"HKCR\" + path);
                foreach (string name in key.GetValueNames())
                {
                    output.WriteLine("    " + (name == "" ? "(Default)" : name) + " = " + key.GetValue(name));
                }
                foreach (string sub in key.GetSubKeyNames())
                {
                    PrintKey(path + @"\" + sub, output);
                }
            }
        }
    }
}
