/*
 * Drives MainForm through reflection on its private fields and checks the port list, the window
 * title and the update run against the machine's real serial ports and a temporary folder.
 * CatchBox does most of the work: a forms timer ticks while the action's modal message box pumps
 * messages, records the box's caption, its text and the progress bar, then closes the box so the
 * action can return. Open and Update build on it, and Update swaps the process's current directory
 * for the run.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace FecUpdater.Tests
{
    public class MainFormTests
    {
        const string FormName = "FesUpdater V3.5 (2019.10.11 - Jó idők)";
        /// <summary>
        /// Both records sum to zero mod 256: 04+00+00+00+01+02+03+04 is 0x0E and 0x0E+0xF2 is
        /// 0x100, and the end record 01+FF is also 0x100.
        /// </summary>
        const string GoodHex = ":0400000001020304F2\n:00000001FF\n";
        static readonly string StandIn = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "a.exe");

        /// <summary>
        /// A wrong name makes GetField return null, so the call throws.
        /// </summary>
        static T Get<T>(Form form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        // Runs the action and closes the message box it shows; returns its caption, its text and the bar's value then.
        static string[] CatchBox(MainForm form, Action action)
        {
            string[] box = null;
            // A forms timer ticks only while the UI thread pumps messages, so it fires only inside
            // a modal loop that the action starts; if the action shows nothing, null is returned.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                var f = Application.OpenForms.Cast<Form>().FirstOrDefault(o => o != form && o.Visible);
                // Only the first box is captured, and later ticks before disposal do nothing.
                if (f == null || box != null)
                    return;
                var text = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                box = new[] { f.Text, (string)text.GetValue(f), Get<ProgressBar>(form, "PBar").Value.ToString() };
                f.Close();
            };
            timer.Start();
            action();
            timer.Dispose();
            return box;
        }

        static MainForm Open(out string[] box)
        {
            var form = new MainForm();
            box = CatchBox(form, form.Show);
            return form;
        }

        [Fact]
        public void StartListsThePortsAndNamesTheLastOne()
        {
            string[] box;
            using (var form = Open(out box))
            {
                string[] ports = SerialPort.GetPortNames();
                var update = Get<Button>(form, "UpdateButton");
                Assert.Equal(ports, Get<ComboBox>(form, "PortComboBox").Items.Cast<string>());
                // Which branch runs depends on the serial ports of the test machine.
                if (ports.Length == 0)
                {
                    Assert.Equal(new[] { "Hiba", "Nincs megnyitható soros interfész!" }, box.Take(2));
                    Assert.False(update.Enabled);
                }
                else
                {
                    // With ports present, Show opens no box, so the timer never ticks.
                    Assert.Null(box);
                    Assert.Equal(ports.Length - 1, Get<ComboBox>(form, "PortComboBox").SelectedIndex);
                    Assert.Equal(FormName + " - " + ports.Last(), form.Text);
                    Assert.True(update.Enabled);
                }
            }
        }

        [Fact]
        public void ReloadListsThePortsOnce()
        {
            string[] box;
            using (var form = Open(out box))
            {
                CatchBox(form, Get<Button>(form, "Reload_Button").PerformClick);
                Assert.Equal(SerialPort.GetPortNames(), Get<ComboBox>(form, "PortComboBox").Items.Cast<string>());
            }
        }

        [Fact]
        public void ChosenPortNamesTheWindow()
        {
            string[] box;
            using (var form = Open(out box))
            {
                var cb = Get<ComboBox>(form, "PortComboBox");
                cb.Items.Add("/dev/chosen");
                cb.SelectedIndex = cb.Items.Count - 1;
                Assert.Equal(FormName + " - /dev/chosen", form.Text);
                Assert.True(Get<Button>(form, "UpdateButton").Enabled);
            }
        }

        // Update in a folder with the given programmer as a.exe (none if null), c.hex and u.hex, on a port that exists.
        static string[] Update(string programmer, string uhex)
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            if (programmer != null)
                File.Copy(programmer, Path.Combine(dir, "a.exe"));
            File.WriteAllText(Path.Combine(dir, "c.hex"), GoodHex);
            File.WriteAllText(Path.Combine(dir, "u.hex"), uhex);
            string old = Directory.GetCurrentDirectory();
            Directory.SetCurrentDirectory(dir);
            string[] box;
            try
            {
                using (var form = Open(out box))
                {
                    var cb = Get<ComboBox>(form, "PortComboBox");
                    // The path of c.hex is used as the port, so a check that the port exists
                    // passes on any machine.
                    cb.Items.Add(Path.Combine(dir, "c.hex"));
                    cb.SelectedIndex = cb.Items.Count - 1;
                    var update = Get<Button>(form, "UpdateButton");
                    box = CatchBox(form, update.PerformClick);
                    // After the box closes, the bar is back at zero and the button is enabled
                    // again, whether or not the run succeeded.
                    Assert.Equal(0, Get<ProgressBar>(form, "PBar").Value);
                    Assert.True(update.Enabled);
                }
            }
            finally
            {
                // The old directory is restored before the delete, so the temporary folder is no
                // longer the current one.
                Directory.SetCurrentDirectory(old);
                Directory.Delete(dir, true);
            }
            return box;
        }

        [Fact]
        public void UpdateRunsTheProgrammerThreeTimes()
        {
            Assert.Equal(new[] { "Üzenet", "Sikeres program frissítés!", "100" }, Update(StandIn, GoodHex));
        }

        [Fact]
        public void UpdateStopsOnAFailingStepOrMissingProgrammer()
        {
            // An F3 checksum makes the sum 0x101, so the first record fails and exit code 4 is
            // expected.
            Assert.Equal(new[] { "Üzenet", "u.hex: bad record at line 1, Exit code: 4", "33" }, Update(StandIn, ":0400000001020304F3\n"));
            Assert.Equal(new[] { "Hiba", "Kritikus hiba az Updater indításánál!", "10" }, Update(null, GoodHex));
            // /bin/false prints nothing and exits with 1, so only the exit-code suffix remains.
            Assert.Equal(new[] { "Üzenet", ", Exit code: 1", "10" }, Update("/bin/false", GoodHex));
        }
    }
}
