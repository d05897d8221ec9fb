/*
 * Checks the DTM assembly's COM registration, its installation path and its About box against the
 * registry's classes root and a running WinForms message loop. Dtm and DtmFolder are read once and
 * shared by all tests. The registration tests remove the keys they create in finally blocks, so a
 * failed assertion leaves no CLSID keys for the next run.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GALREREN.DTM.HART_Positioner_869X_879X;
using Microsoft.Win32;
using Xunit;

namespace Tests
{
    public class DtmTests
    {
        private static readonly Assembly Dtm = typeof(CDtmMain).Assembly;
        // The folder the assembly was loaded from, not its shadow copy.
        private static readonly string DtmFolder = Path.GetDirectoryName(new Uri(Dtm.CodeBase).LocalPath);

        /// <summary>
        /// Gives null when the key is missing. A missing value name also gives null, and a value
        /// that is not a string throws on the cast.
        /// </summary>
        private static string Value(string path, string name)
        {
            using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(path))
            {
                return key == null ? null : (string)key.GetValue(name);
            }
        }

        [Fact]
        public void RegisteringPointsThePresentationComponentAtTheWrapperAndRecordsHart()
        {
            string gui = Frame.ComRegistration.ClsidKey(typeof(CDtmGUIControl));
            string main = Frame.ComRegistration.ClsidKey(typeof(CDtmMain));
            try
            {
                Frame.ComRegistration.Register(Dtm);

                // The expected path is the CodeBase's local path with its leading slash removed
                // and slashes turned into backslashes, so /opt/dtm becomes opt\dtm. A Windows path
                // passes through unchanged.
                string folder = DtmFolder.TrimStart('/').Replace('/', '\\');
                Assert.Equal(folder + "\\CPPWrapper.ocx", Value(gui + @"\InprocServer32", ""));
                Assert.Equal("mscoree.dll", Value(main + @"\InprocServer32", ""));
                Assert.Equal("Hart", Value(gui + @"\DTM", "Protocol"));
                Assert.Equal("Hart", Value(main + @"\DTM", "Protocol"));

                // The unregister functions are called directly, before the finally block, to show
                // that they alone remove the DTM subkeys the register functions wrote.
                CDtmGUIControl.UnregisterFunction(typeof(CDtmGUIControl));
                CDtmMain.UnregisterFunction(typeof(CDtmMain));
                Assert.Null(Registry.ClassesRoot.OpenSubKey(gui + @"\DTM"));
                Assert.Null(Registry.ClassesRoot.OpenSubKey(main + @"\DTM"));
            }
            finally
            {
                Frame.ComRegistration.Unregister(Dtm);
            }
            // Runs only when the try block passed, and checks that Unregister removed the whole
            // CLSID tree.
            Assert.Null(Registry.ClassesRoot.OpenSubKey(gui));
        }

        [Fact]
        public void RegisteringThePresentationComponentWithoutCodeBaseTakesTheAssemblysCodeBase()
        {
            string gui = Frame.ComRegistration.ClsidKey(typeof(CDtmGUIControl));
            // Only an empty InprocServer32 key exists, so RegisterFunction finds no CodeBase value
            // there and has to take the assembly's own.
            Registry.ClassesRoot.CreateSubKey(gui + @"\InprocServer32").Close();
            try
            {
                CDtmGUIControl.RegisterFunction(typeof(CDtmGUIControl));
                Assert.Equal(DtmFolder.TrimStart('/').Replace('/', '\\') + "\\CPPWrapper.ocx", Value(gui + @"\InprocServer32", ""));
            }
            finally
            {
                Registry.ClassesRoot.DeleteSubKeyTree(gui, false);
            }
        }

        [Fact]
        public void InstallationPathIsTheAssemblysFolder()
        {
            Assert.Equal(DtmFolder, new CDtmMain().InstallationPath);
        }

        /// <summary>
        /// Shows the About box and answers it from a timer, returning the text it showed.
        /// </summary>
        private static string AboutText(CDtmMain dtm)
        {
            string text = null;
            // AboutDialog blocks in a modal loop. A WinForms timer still ticks on that loop, so
            // the handler can find the modal form, and it retries every 100 ms until the form
            // appears.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                if (box == null)
                {
                    return;
                }
                timer.Stop();
                // The shown text is read from the form's string fields by reflection, taking the
                // first that starts with the version prefix. First throws if no field does.
                text = box.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                    .Where(f => f.FieldType == typeof(string)).Select(f => (string)f.GetValue(box))
                    .First(s => s != null && s.StartsWith("IKS DTM Version"));
                // Closing the box ends the modal loop, which lets AboutDialog return and the timer
                // be disposed.
                box.Close();
            };
            timer.Start();
            dtm.AboutDialog();
            timer.Dispose();
            return text;
        }

        [Fact]
        public void AboutShowsTheVersionOnlyOnceARuntimeContextWasHandedIn()
        {
            CDtmMain dtm = new CDtmMain();
            Assert.Equal("IKS DTM Version: ", AboutText(dtm));

            dtm.SetRuntimeContext(new Frame.AppEnvironment(null, "deu"));
            Assert.Equal("IKS DTM Version: " + Dtm.GetName().Version, AboutText(dtm));
        }
    }
}
