// Stand-in for the FDT frame and the DTM runtime that host this DTM (neither is to be had here).
// It does the host's part and no more:
//   register | unregister               regasm /codebase's part for the DTM assembly
//   open                                 create CDtmMain, hand it the runtime context, show CDtmGUIControl
//   call FUNCTION [ARG...]               call a private function by name, as the runtime does
//   tune DEVICEFILE [--english] [ARG...] host the tune panel on the device stand-in (DeviceChannel)
// An ARG is "value", "ID=value", or either with a leading "#" for an indexed parameter.
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GALREREN.DTM.HART_Positioner_869X_879X;
using GALREREN.DTM.PrivateFunction;
using IKS.DTM.PrivateFunctions;

namespace Frame
{
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            Assembly dtm = typeof(CDtmMain).Assembly;
            switch (args.Length == 0 ? "" : args[0])
            {
                case "register":
                    ComRegistration.Register(dtm);
                    ComRegistration.Print(dtm, Console.Out);
                    return 0;
                case "unregister":
                    ComRegistration.Unregister(dtm);
                    ComRegistration.Print(dtm, Console.Out);
                    return 0;
                case "open":
                    Open();
                    return 0;
                case "call":
                    if (args.Length > 1)
                    {
                        return Call(args[1], FunctionArgument.Parse(args.Skip(2)));
                    }
                    break;
                case "tune":
                    if (args.Length > 1)
                    {
                        bool english = args.Length > 2 && args[2] == "--english";
                        Tune(args[1], english, FunctionArgument.Parse(args.Skip(english ? 3 : 2)));
                        return 0;
                    }
                    break;
            }
            Console.Error.WriteLine("usage: Frame register | unregister | open | call FUNCTION [ARG...] | tune DEVICEFILE [--english] [ARG...]");
            return 2;
        }

        private static void Open()
        {
            CDtmMain dtmMain = new CDtmMain();
            // The runtime context that a frame hands a DTM when it starts it.
            dtmMain.SetRuntimeContext(new AppEnvironment(null, "deu"));
            Console.WriteLine("Installation path: " + dtmMain.InstallationPath);

            CDtmGUIControl gui = new CDtmGUIControl();
            gui.Dock = DockStyle.Fill;
            Form window = new Form();
            window.Text = gui.AssemblyName;
            window.Width = 640;
            window.Height = 480;
            MenuStrip menu = new MenuStrip();
            menu.Items.Add(new ToolStripMenuItem("About", null, (sender, e) => dtmMain.AboutDialog()));
            window.Controls.Add(gui);
            window.Controls.Add(menu);
            window.MainMenuStrip = menu;
            Application.Run(window);
        }

        private static int Call(string name, IFunctionArgument[] args)
        {
            MethodInfo function = typeof(CPrivateFunctionDispatcher).GetMethod(name, BindingFlags.Public | BindingFlags.Static);
            if (function == null)
            {
                Console.Error.WriteLine("no private function " + name);
                return 2;
            }
            try
            {
                object result = function.Invoke(null, new object[] { args, new AppEnvironment(null, "deu") });
                Console.WriteLine("result: " + result);
            }
            catch (TargetInvocationException ex)
            {
                Console.Error.WriteLine(name + " failed: " + ex.InnerException.Message);
                return 1;
            }
            FunctionArgument.Print(args, Console.Out);
            return 0;
        }

        private static void Tune(string deviceFile, bool english, IFunctionArgument[] args)
        {
            DeviceChannel channel = new DeviceChannel(deviceFile);
            channel.ErrorAsyncEvent += a_args => Console.WriteLine("device: no item " + a_args.Item);
            AppEnvironment env = new AppEnvironment(channel, english ? "eng" : "deu");
            IExternGUIControl panel = new CTuneControl(args, env);
            panel.updateDataEvent += (sender, e) =>
            {
                panel.UpdateDataFromExternalControl(args, env);
                Console.WriteLine("host arguments:");
                FunctionArgument.Print(args, Console.Out);
            };

            Form window = new Form();
            window.Text = "Tune: " + deviceFile;
            window.Width = 640;
            window.Height = 540;
            MenuStrip menu = new MenuStrip();
            ToolStripMenuItem channelItem = new ToolStripMenuItem("Channel");
            channelItem.Checked = true;
            channelItem.Click += (sender, e) =>
            {
                // The channel goes or comes back, and the runtime refreshes the panel.
                channelItem.Checked = !channelItem.Checked;
                env.Communication = channelItem.Checked ? channel : null;
                panel.UpdateDataToExternalControl(args, env);
            };
            ToolStripMenuItem languageItem = new ToolStripMenuItem("English");
            languageItem.Checked = english;
            languageItem.Click += (sender, e) =>
            {
                languageItem.Checked = !languageItem.Checked;
                env.Language = languageItem.Checked ? "eng" : "deu";
                panel.SetLanguage(env.Language);
            };
            menu.Items.Add(channelItem);
            menu.Items.Add(languageItem);
            panel.ExternControl.Dock = DockStyle.Fill;
            window.Controls.Add(panel.ExternControl);
            window.Controls.Add(menu);
            window.MainMenuStrip = menu;
            window.FormClosed += (sender, e) => panel.Close();
            Application.Run(window);
        }
    }
}
