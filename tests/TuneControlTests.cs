/*
 * Drives the panel's XTUNE, PQ.LIN and PTUNE sequences against a temporary file that DeviceChannel
 * reads and writes, one "Cmd167_<item>_Value=<value>" line per device item. A test opens the panel
 * with a set of items and clicks a start button. It then changes items with Set and calls a
 * timer's handler through reflection to move the sequence on, and checks labels, buttons and the
 * items the panel wrote. Values the panel hands back reach args through the event wired in Open.
 * xUnit makes a new instance per test and calls Dispose afterwards, which closes the panel and
 * deletes the file.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Frame;
using GALREREN.DTM.PrivateFunction;
using IKS.DTM.PrivateFunctions;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The tune panel as the runtime hosts it, on the device stand-in; timer ticks are driven
    /// directly instead of waiting 5 s for each.
    /// </summary>
    public class TuneControlTests : IDisposable
    {
        private readonly string device = Path.GetTempFileName();
        private readonly TestEnvironment env = new TestEnvironment { Language = "eng" };
        private readonly Form window = new Form();
        /// <summary>
        /// Item 0 = 32768 is the variant that shows the PQ.LIN and PTUNE buttons; the last test
        /// sets it to 0 to hide them.
        /// </summary>
        private readonly FunctionArgument[] args = FunctionArgument.Parse(new[] { "32768", "0", "5", "0" });
        private DeviceChannel channel;
        private CTuneControl panel;

        private void Open(params string[] items)
        {
            // An item without "=" starts at 0, so "008" writes Cmd167_008_Value=0 and "012=5"
            // writes Cmd167_012_Value=5.
            File.WriteAllLines(device, items.Select(item => "Cmd167_" + (item.Contains("=") ? item.Replace("=", "_Value=") : item + "_Value=0")));
            channel = new DeviceChannel(device);
            env.Communication = channel;
            // The handler wired next passes values the panel hands back into args. Without it,
            // Host would keep showing the start values.
            panel = new CTuneControl(args, env);
            ((IExternGUIControl)panel).updateDataEvent += (sender, e) => panel.UpdateDataFromExternalControl(args, env);
            window.Controls.Add(panel);
            // Showing the window creates the panel's handles, and pumping lets queued messages run
            // before the first click.
            window.Show();
            Pump();
        }

        private static void Pump()
        {
            // Five rounds of DoEvents with short sleeps give work posted to the message queue time
            // to run before the test asserts.
            for (int i = 0; i < 5; i++)
            {
                Application.DoEvents();
                Thread.Sleep(5);
            }
        }

        private void Set(string item, string value)
        {
            // Replaces the item's line. A null value removes the line, so the panel's next read of
            // that item fails.
            File.WriteAllLines(device, File.ReadAllLines(device)
                .Where(line => !line.StartsWith("Cmd167_" + item + "_Value="))
                .Concat(value == null ? new string[0] : new[] { "Cmd167_" + item + "_Value=" + value }));
        }

        private string Device(string item)
        {
            // Single throws if the item is missing or appears twice.
            return File.ReadAllLines(device).Single(line => line.StartsWith("Cmd167_" + item + "_Value=")).Split('=')[1];
        }

        private void Click(string button)
        {
            ((Button)panel.Controls[button]).PerformClick();
            Pump();
        }

        private void Tick(string timer)
        {
            // The handlers are private, so they are looked up as "<timer>_Tick" and called with a
            // null sender.
            typeof(CTuneControl).GetMethod(timer + "_Tick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(panel, new object[] { null, EventArgs.Empty });
            Pump();
        }

        private bool Polling(string timer)
        {
            // Reads the private timer field to tell whether the panel is still polling.
            return ((System.Windows.Forms.Timer)typeof(CTuneControl).GetField(timer, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(panel)).Enabled;
        }

        private string Text(string control)
        {
            return panel.Controls[control].Text;
        }

        private string Host()
        {
            return string.Join(" ", args.Select(a => a.Value));
        }

        public void Dispose()
        {
            // Guards against a panel that is already disposed.
            if (!panel.IsDisposed)
            {
                panel.Close();
            }
            window.Dispose();
            File.Delete(device);
        }

        [Fact]
        public void XTuneRunsFromItsStartCheckToItsResult()
        {
            Open("008", "009", "012=5", "090");
            Click("button_StartXTUNE");
            Assert.Equal("XTUNE start", Text("lbl_TUNE"));
            // Starting writes 0 to item 012 and 2 to item 009, and the other sequences' start
            // buttons stay disabled while XTUNE runs.
            Assert.Equal("0 2", Device("012") + " " + Device("009"));
            Assert.False(panel.Controls["button_StartPQLIN"].Enabled);

            // Item 012 = 3 is reported as TIME OPEN and shows the break button. 0 then ends the
            // run, and the result timer reads the outcome.
            Set("012", "3");
            Tick("timer_XTUNEProgress");
            Assert.Equal("TIME OPEN", Text("lbl_TUNE"));
            Assert.True(panel.Controls["button_brkXTUNE"].Visible);

            Set("012", "0");
            Tick("timer_XTUNEProgress");
            Assert.Equal("XTUNE end", Text("lbl_TUNE"));
            Tick("timer_XTUNEResult");
            Assert.Equal("XTUNE end: TUNE OKAY", Text("lbl_TUNE"));
            Assert.True(panel.Controls["button_StartXTUNE"].Visible && panel.Controls["button_StartXTUNE"].Enabled && panel.Controls["button_StartPTUNE"].Enabled);
            Assert.False(Polling("timer_XTUNEResult"));
        }

        [Fact]
        public void CancelledXTuneReportsItsBreak()
        {
            Open("008=2", "012=4", "090=0");
            Click("button_StartXTUNE");
            Assert.Equal("XTUNE running", Text("lbl_TUNE"));
            Tick("timer_XTUNEProgress");
            Assert.Equal("POSITION SENSOR", Text("lbl_TUNE"));

            // Break writes 99 to item 090 and 14 to item 012. The progress timer then shows END -
            // SAFE DATA, and the result timer reports the break.
            Click("button_brkXTUNE");
            Assert.Equal("99 14", Device("090") + " " + Device("012"));
            Tick("timer_XTUNEProgress");
            Assert.Equal("END - SAFE DATA", Text("lbl_TUNE"));
            Tick("timer_XTUNEResult");
            Assert.Equal("XTUNE break", Text("lbl_TUNE"));
        }

        [Fact]
        public void SuccessfulPqLinHandsItsValuesToTheHostOnce()
        {
            // Item 008 = 5 refuses the XTUNE start without touching the host values. PQ.LIN still
            // starts, writing 0 to item 057 and 9 to item 009.
            Open("008=5", "003=2", "009", "057", "090");
            Click("button_StartXTUNE");
            Assert.Equal("XTUNE start not possible", Text("lbl_TUNE"));
            Assert.Equal("32768 0 5 0", Host());

            Click("button_StartPQLIN");
            Assert.Equal("PQ.LIN start", Text("label_PQLIN"));
            Assert.Equal("0 9", Device("057") + " " + Device("009"));
            Set("057", "1");
            Tick("timer_PQLINProgress");
            Assert.Equal("PQ.LIN running: Sampling defined nodes", Text("label_PQLIN"));
            Set("057", "0");
            Tick("timer_PQLINProgress");
            // The values reach the host only at the result tick, not when item 057 returns to 0.
            // The result sets items 1 to 3 to 128, 133 and 7.
            Assert.Equal("32768 0 5 0", Host());
            Tick("timer_PQLINResult");
            Assert.Equal("PQLIN end: PQLIN OKAY", Text("label_PQLIN"));
            Assert.Equal("32768 128 133 7", Host());

            // A second update with fresh items leaves them at their start values, so the results
            // are handed over only once.
            FunctionArgument[] again = FunctionArgument.Parse(new[] { "32768", "0", "5", "0" });
            panel.UpdateDataFromExternalControl(again, env);
            Assert.Equal("0 5 0", string.Join(" ", again.Skip(1).Select(a => a.Value)));
        }

        [Fact]
        public void PTuneStartsOnlyOnAStatusThatAllowsIt()
        {
            // Status 2 in item 003 refuses PTUNE without writing item 191 and leaves the other
            // start buttons enabled. Status 4 lets it start, writing 0 to item 191 and 10 to item
            // 009.
            Open("003=2", "009", "191=3", "090=1");
            Click("button_StartPTUNE");
            Assert.Equal("PTUNE start not possible", Text("label_PTUNE"));
            Assert.Equal("3", Device("191"));
            Assert.True(panel.Controls["button_StartXTUNE"].Enabled && panel.Controls["button_StartPQLIN"].Enabled);

            Set("003", "4");
            Click("button_StartPTUNE");
            Assert.Equal("PTUNE start", Text("label_PTUNE"));
            Assert.Equal("0 10", Device("191") + " " + Device("009"));
            Set("191", "5");
            Tick("timer_PTUNEProgress");
            Assert.Equal("determination of PID structure / parameter", Text("label_PTUNE"));
            Set("191", "0");
            Tick("timer_PTUNEProgress");
            Tick("timer_PTUNEResult");
            Assert.Equal("ERR1: no supply pressure or no change of process value", Text("label_PTUNE"));
        }

        [Fact]
        public void ADeviceErrorStopsThePollingAndGivesTheStartButtonsBack()
        {
            Open("008", "009", "012");
            Click("button_StartXTUNE");
            Assert.True(Polling("timer_XTUNEProgress"));
            // Removing item 012 makes the next read fail, which stops polling, hides the break
            // button and re-enables all start buttons. Putting the item back lets XTUNE start
            // again.
            Set("012", null);
            Tick("timer_XTUNEProgress");
            Assert.False(Polling("timer_XTUNEProgress"));
            Assert.False(panel.Controls["button_brkXTUNE"].Visible);
            Assert.All(new[] { "button_StartXTUNE", "button_StartPQLIN", "button_StartPTUNE" }, b => Assert.True(panel.Controls[b].Enabled));

            Set("012", "0");
            Click("button_StartXTUNE");
            Assert.True(Polling("timer_XTUNEProgress"));
        }

        [Fact]
        public void ClosingStopsThePolling()
        {
            Open("008", "009", "012");
            Click("button_StartXTUNE");
            Assert.True(Polling("timer_XTUNEProgress"));
            Assert.True(((IExternGUIControl)panel).Close());
            Assert.False(Polling("timer_XTUNEProgress"));
            Assert.Null(channel.invokeControl);
        }

        [Fact]
        public void StartButtonsFollowTheChannel()
        {
            Open("008");
            // Open alone does not set invokeControl. UpdateDataToExternalControl sets it to the
            // panel and enables the start buttons only when a channel is present, and disables the
            // buttons when there is none.
            env.Communication = null;
            panel.UpdateDataToExternalControl(args, env);
            Assert.Null(channel.invokeControl);
            Assert.DoesNotContain(new[] { "button_StartXTUNE", "button_StartPQLIN", "button_StartPTUNE" }, b => panel.Controls[b].Enabled);

            env.Communication = channel;
            panel.UpdateDataToExternalControl(args, env);
            Assert.Same(panel, channel.invokeControl);
            Assert.All(new[] { "button_StartXTUNE", "button_StartPQLIN", "button_StartPTUNE" }, b => Assert.True(panel.Controls[b].Enabled));
        }

        [Fact]
        public void PqLinAndPTuneOnlyFor32768AndTextsFollowTheLanguage()
        {
            // With item 0 = 0 only XTUNE is offered, and the texts follow env.Language at creation
            // and SetLanguage afterwards.
            args[0].Value = "0";
            env.Language = "deu";
            Open("008");
            Assert.False(panel.Controls["button_StartPQLIN"].Visible || panel.Controls["button_StartPTUNE"].Visible);
            Assert.True(panel.Controls["button_StartXTUNE"].Visible);
            Assert.StartsWith("Warnung", Text("label_Warning"));
            panel.SetLanguage("eng");
            Assert.StartsWith("Risk of injury", Text("label_Warning"));

            env.Language = "eng";
            args[0].Value = "32768";
            // This panel's environment is given no Communication, so its XTUNE button starts
            // disabled, while 32768 still shows PQ.LIN and PTUNE.
            CTuneControl other = new CTuneControl(args, new TestEnvironment { Language = "eng" });
            window.Controls.Add(other);
            Assert.True(other.Controls["button_StartPQLIN"].Visible && other.Controls["button_StartPTUNE"].Visible);
            Assert.False(other.Controls["button_StartXTUNE"].Enabled);
        }
    }
}
