/*
 * Lists the serial ports, keeps the chosen one, and runs an external tool from the working
 * directory three times in a row against that port, with -m c.hex, then -p u.hex, then -r. On load
 * and on reload, the port list and combo box are filled and the last port is selected. The
 * selection-change handler stores portName and shows it in the title. The update handler reuses
 * one Process for all three runs. After each run it reads the output, waits up to five seconds for
 * exit, and stops at the first nonzero exit code, resetting the progress bar and re-enabling the
 * button.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;

namespace FecUpdater
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Static, so every MainForm instance shares it; each reload clears it and refills it with
        /// the same names that go into the combo box.
        /// </summary>
        private static List<string> portList;
        private string portName;
        /// <summary>
        /// Title prefix used once a port is selected; with no ports the designer's title stays
        /// unchanged.
        /// </summary>
        private string FormName;

        public MainForm()
        {
            InitializeComponent();
            portList = new List<string>();
            FormName = "FesUpdater V3.5 (2019.10.11 - Jó idők)";
        }

        private void UpdateButton_Click(object sender, EventArgs e)
        {
            // Progress moves 0, 10, 33, 75, 100 across the three runs, and every exit path sets it
            // back to 0.
            PBar.Value = 0;
            var Dir = Directory.GetCurrentDirectory();
            using Process p = new Process();
            PBar.Value = 10;

            // Stays disabled for the whole sequence; each return path below turns it back on.
            UpdateButton.Enabled = false;

            try
            {
                p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                // Resolved against the process's current directory, so starting the program from
                // another folder changes which file is run.
                p.StartInfo.FileName = Path.Combine(Dir, "a.exe");
                // The quotes keep a port name with spaces as one argument; for COM3 this gives -d
                // "COM3" -m c.hex.
                p.StartInfo.Arguments = "-d \"" + portName + "\" -m c.hex";
                // Redirecting standard output needs UseShellExecute set to false; without the
                // redirect, StandardOutput cannot be read.
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.RedirectStandardOutput = true;
                p.StartInfo.CreateNoWindow = true;
                p.Start();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Kritikus hiba az Updater indításánál!", "Hiba", MessageBoxButtons.OK, MessageBoxIcon.Error);
                UpdateButton.Enabled = true;
                PBar.Value = 0;
                return;
            }

            var Output = p.StandardOutput.ReadToEnd();
            long StartTicks = DateTime.Now.Ticks;
            long NowTicks;
            // Spins until the process exits or 5 × TicksPerSecond (50,000,000 ticks) pass.
            do
            {
                NowTicks = DateTime.Now.Ticks;
            } while (((NowTicks - StartTicks) <= 5 * TimeSpan.TicksPerSecond) && (p.HasExited == false));
            // The output is given exactly one closing '\n', so the reversed split starts with an empty
            // string: "ok\nerr" gives ["", "err"], and LastLines[1] is the last text line, or "" with no output.
            var LastLines = ((Output.TrimEnd('\n') + "\n").Split('\n').Reverse().Take(2)).ToArray();

            // The message joins the last output line and the code, e.g. "timeout, Exit code: 1".
            if (p.ExitCode != 0)
            {
                MessageBox.Show(LastLines[1] + ", Exit code: " + p.ExitCode, "Üzenet", MessageBoxButtons.OK, MessageBoxIcon.Information);
                UpdateButton.Enabled = true;
                PBar.Value = 0;
                return;
            }

            //flash
            PBar.Value = 33;
            try
            {
                // Only Arguments changes; the hidden-window and redirect settings from the first
                // run carry over to this start.
                p.StartInfo.Arguments = "-d \"" + portName + "\" -p u.hex";
                p.Start();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Kritikus hiba az Updater indításánál!", "Hiba", MessageBoxButtons.OK, MessageBoxIcon.Error);
                UpdateButton.Enabled = true;
                PBar.Value = 0;
                return;
            }

            Output = p.StandardOutput.ReadToEnd();

            StartTicks = DateTime.Now.Ticks;
            do
            {
                NowTicks = DateTime.Now.Ticks;
            } while (((NowTicks - StartTicks) <= 5 * TimeSpan.TicksPerSecond) && (p.HasExited == false));

            LastLines = ((Output.TrimEnd('\n') + "\n").Split('\n').Reverse().Take(2)).ToArray();

            if (p.ExitCode != 0)
            {
                MessageBox.Show(LastLines[1] + ", Exit code: " + p.ExitCode, "Üzenet", MessageBoxButtons.OK, MessageBoxIcon.Information);
                UpdateButton.Enabled = true;
                PBar.Value = 0;
                return;
            }

            PBar.Value = 75;
            try
            {
                // The third run gets the port and -r with no file.
                p.StartInfo.Arguments = "-d \"" + portName + "\" -r";
                p.Start();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Kritikus hiba az Updater indításánál!", "Hiba", MessageBoxButtons.OK, MessageBoxIcon.Error);
                UpdateButton.Enabled = true;
                PBar.Value = 0;
                return;
            }

            Output = p.StandardOutput.ReadToEnd();
            {
                StartTicks = DateTime.Now.Ticks;
                do
                {
                    NowTicks = DateTime.Now.Ticks;
                } while (((NowTicks - StartTicks) <= 5 * TimeSpan.TicksPerSecond) && (p.HasExited == false));

                LastLines = ((Output.TrimEnd('\n') + "\n").Split('\n').Reverse().Take(2)).ToArray();

                if (p.ExitCode != 0)
                {
                    MessageBox.Show(LastLines[1] + ", Exit code: " + p.ExitCode, "Üzenet", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    UpdateButton.Enabled = true;
                    PBar.Value = 0;
                    return;
                }

                // Reached only when all three runs ended with exit code 0.
                PBar.Value = 100;
                MessageBox.Show("Sikeres program frissítés!", "Üzenet", MessageBoxButtons.OK, MessageBoxIcon.Information);
                UpdateButton.Enabled = true;
                PBar.Value = 0;
            }
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            // Reuses the reload handler so the ports present at start are listed and one is
            // selected.
            Reload_Button_Click(sender, e);    
        }

        private void Reload_Button_Click(object sender, EventArgs e)
        {
            string[] ports = SerialPort.GetPortNames();

            // Both lists are cleared first so repeated reloads do not add duplicate entries.
            portList.Clear();
            PortComboBox.Items.Clear();

            foreach (string port in ports)
            {
                portList.Add(port);
                PortComboBox.Items.Add(port);
            }

            // With no ports, portName becomes "" and updating stays disabled until a later reload
            // finds a port.
            if(ports.Length == 0)
            {
                UpdateButton.Enabled = false;
                portName = "";
                MessageBox.Show("Nincs megnyitható soros interfész!", "Hiba", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                UpdateButton.Enabled = true;
                // Picks the last port; after the clear the index was -1, so this raises
                // SelectedIndexChanged, which sets portName and the title.
                PortComboBox.SelectedIndex = PortComboBox.Items.Count - 1;
            }

        }

        private void PortComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateButton.Enabled = true;
            portName = PortComboBox.SelectedItem.ToString();
            // With COM3 selected, the title becomes FormName followed by " - COM3".
            this.Text = FormName + " - " + portName;
        }
    }
}
