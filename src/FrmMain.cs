/*
 * Main window of a tool that connects to a printer device over serial or UDP and sends it
 * commands. Open checks the inputs of the chosen transport, stores them in APPConfig, builds a
 * SerialPrinter or UDPPrinter and toggles Active. Active enables the command panel only while a
 * printer exists. Each button handler reads the timeout and makes one FMUPrinter call. Each
 * handler logs failures in red through WriteLog. WriteLog also serves as the printer's OnLog
 * callback, so it can be called from any thread.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Net;
using LibBaseForm.Helper;
using Newtonsoft.Json.Linq;

namespace FMUTestUtility
{
    public partial class FrmMain : Form
    {
        /// <summary>
        /// Appends one line to rtbLogs, in red when the flag is true; WriteLog runs it directly or
        /// queues it to the UI thread.
        /// </summary>
        private Action<bool, string> actionLog;
        /// <summary>
        /// Backing field for Active; change it only through the property so the controls follow it.
        /// </summary>
        private bool active = false;

        /// <summary>
        /// Assigned on a successful open and cleared on close. The handlers that use it are
        /// reachable only while Active has enabled their panel.
        /// </summary>
        private FMUPrinter fmuPrinter = null;


        public FrmMain()
        {
            InitializeComponent();
            // The address of the config file's RemoteHost setting replaces the designer's.
            if (!string.IsNullOrEmpty(APPConfig.RemoteHost))
                tbUDP.Text = APPConfig.RemoteHost;
            // Starts closed, so every control in pnlOwner is disabled until Open succeeds.
            Active = false;

            var buf = new List<string>();

            foreach (var s in Enum.GetNames(typeof(Command)))
            {
                // Active and Sync are left out of the list, so they cannot be chosen for Send.
                if (s == Command.Active.ToString() || s == Command.Sync.ToString())
                {
                    continue;
                }
                buf.Add(s);
            }

            // The list is sorted by name, not by enum value.
            buf.Sort();
            cbbCommand.Items.Clear();
            cbbCommand.Items.AddRange(buf.ToArray());
            // Preselects MachineNum. If the name is missing, IndexOf returns -1 and nothing is
            // selected, which makes Send do nothing.
            cbbCommand.SelectedIndex = cbbCommand.Items.IndexOf(Command.MachineNum.ToString());

            actionLog = (e, t) =>
            {
                // Every entry ends with a newline; non-error lines use the normal window text
                // colour.
                rtbLogs.AppendText(t, e ? Color.Red : SystemColors.WindowText, true);
            };
        }

        public bool Active
        {
            get { return active; }
            set
            {
                active = value;

                btnOpen.Text = active ? "Close" : "Open";

                // Connection inputs are locked while open. On close, both the serial and the UDP
                // inputs are enabled, whichever radio button is checked.
                rbSerial.Enabled = !active;
                rbUDP.Enabled = !active;

                cbbSerial.Enabled = !active;
                tbUDP.Enabled = !active;

                // This covers every child of pnlOwner, including the log group as well as the
                // command panel.
                foreach (Control c in pnlOwner.Controls)
                    c.Enabled = active;

            }

        }

        /// <summary>
        /// Shared by both radio buttons: only the input of the checked transport is enabled.
        /// </summary>
        private void rbSerial_CheckedChanged(object sender, EventArgs e)
        {
            tbUDP.Enabled = rbUDP.Checked;
            cbbSerial.Enabled = rbSerial.Checked;
        }

        private void cbbSerial_DropDown(object sender, EventArgs e)
        {
            // The list is rebuilt on every drop-down so that newly attached ports appear. Clearing
            // the list also clears the current selection.
            cbbSerial.Items.Clear();

            cbbSerial.Items.AddRange(UIHelper.GetSerialPorts());
        }

        /// <summary>
        /// When closed, a failed check returns before Active changes, so the form stays closed.
        /// When open, the click drops the printer.
        /// </summary>
        private void btnOpen_Click(object sender, EventArgs e)
        {
            if (!Active)
            {
                if (rbSerial.Checked)
                {
                    if (cbbSerial.SelectedIndex < 0)
                    {
                        UIHelper.ShowError(this, string.Format("{0} Empty!", rbSerial.Text), "Error");
                        if (cbbSerial.CanFocus)
                            cbbSerial.Focus();
                        return;
                    }
                    if (cbbBaudRate.SelectedIndex < 0)
                    {
                        UIHelper.ShowError(this, string.Format("{0} Empty!", lbBaudRate.Text), "Error");
                        if (cbbBaudRate.CanFocus)
                            cbbBaudRate.Focus();
                        return;
                    }
                    APPConfig.ConnMode = ConnectMode.Serial;
                    APPConfig.RemoteHost = cbbSerial.Text;
                    // For serial, RemotePort carries the baud rate, for example 115200. The list
                    // holds only numbers, so int.Parse succeeds once an item is selected.
                    APPConfig.RemotePort = int.Parse(cbbBaudRate.Text);

                    fmuPrinter = new SerialPrinter(APPConfig.RemoteHost, APPConfig.RemotePort);
                    fmuPrinter.OnLog = WriteLog;
                }
                else if (rbUDP.Checked)
                {
                    if (string.IsNullOrEmpty(tbUDP.Text))
                    {
                        UIHelper.ShowError(this, string.Format("{0} Empty!", rbUDP.Text), "Error");
                        if (tbUDP.CanFocus)
                            tbUDP.Focus();
                        return;
                    }
                    IPAddress ip;
                    // Only a literal IP address passes; host names fail TryParse because no name
                    // lookup is done.
                    if (!IPAddress.TryParse(tbUDP.Text, out ip))
                    {
                        UIHelper.ShowError(this, string.Format("{0} Error, Invalid IP Address!", rbUDP.Text), "Error");
                        if (tbUDP.CanFocus)
                            tbUDP.Focus();
                        return;
                    }
                    APPConfig.ConnMode = ConnectMode.UDP;
                    APPConfig.RemoteHost = tbUDP.Text;
                    // The UDP port is fixed at 24222; only the address comes from the form.
                    APPConfig.RemotePort = 24222;

                    fmuPrinter = new UDPPrinter(APPConfig.RemoteHost, APPConfig.RemotePort);
                    fmuPrinter.OnLog = WriteLog;
                }
            }
            else
            {
                // Closing releases the printer reference; the toggle below then disables the
                // command panel again.
                fmuPrinter = null;
            }
            // Reached after a successful open or on any close, so Active is true exactly when
            // fmuPrinter is set.
            Active = !Active;
        }

        /// <summary>
        /// When called off the UI thread, it queues actionLog with BeginInvoke and returns without
        /// waiting for the line to be written.
        /// </summary>
        private void WriteLog(bool error, string text)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(actionLog, error, text);
            }
            else
            {
                actionLog(error, text);
            }
        }

        private void btnSend_Click(object sender, EventArgs e)
        {
            // With no command selected, nothing is sent.
            if (cbbCommand.SelectedIndex < 0)
            {
                return;
            }

            try
            {
                // The combo box holds enum names, so its text parses straight back to a Command.
                Command cmd = (Command)Enum.Parse(typeof(Command), cbbCommand.Text);
                byte[] buf = Encoder.GetBytes(tbData.Text, false);

                int timeout = UIHelper.GetUpDownValue<int>(nupTimeout, 5000);

                // Sends the whole buffer. Any exception from parsing, encoding or the device goes
                // to the catch below and becomes a red log line.
                BaseResponse data = fmuPrinter.SendBuffer(cmd, buf, buf.Length, timeout);

                WriteLog(false, string.Format("[{0} DATA]{1}", System.DateTime.Now.ToString("HH:mm:ss"), data.ToText()));
            }
            catch (Exception ex)
            {
                WriteLog(true, string.Format("[{0} Send]Error, {1}", System.DateTime.Now.ToString("HH:mm:ss"), ex.Message));
            }
        }

        private void btnSign_Click(object sender, EventArgs e)
        {
            string fn = "";
            using (OpenFileDialog diag = new OpenFileDialog())
            {
                diag.Filter = "Txt File(*.txt)|*.txt";
                diag.FilterIndex = 1;
                diag.CheckFileExists = true;
                // Cancelling the dialog returns before the printer is touched.
                if (diag.ShowDialog(this) != DialogResult.OK)
                    return;
                fn = diag.FileName;
            }
            int timeout = UIHelper.GetUpDownValue<int>(nupTimeout, 5000);

            try
            {
                // The final false selects signing; Refeed makes the same call with true.
                fmuPrinter.SignFile(new FileText(fn), timeout, false);
            }
            catch (Exception ex)
            {
                WriteLog(true, string.Format("[{0} Sign]Error, {1}", System.DateTime.Now.ToString("HH:mm:ss"), ex.Message));
            }
        }

        private void btnRefeed_Click(object sender, EventArgs e)
        {
            string fn = "";
            using (OpenFileDialog diag = new OpenFileDialog())
            {
                diag.Filter = "Txt File(*.txt)|*.txt";
                diag.FilterIndex = 1;
                diag.CheckFileExists = true;
                if (diag.ShowDialog(this) != DialogResult.OK)
                    return;
                fn = diag.FileName;
            }
            int timeout = UIHelper.GetUpDownValue<int>(nupTimeout, 5000);

            try
            {
                // Same as signing except for the final true flag.
                fmuPrinter.SignFile(new FileText(fn), timeout, true);
            }
            catch (Exception ex)
            {
                WriteLog(true, string.Format("[{0} Refeed]Error, {1}", System.DateTime.Now.ToString("HH:mm:ss"), ex.Message));
            }
        }

        private void btnPrintZReport_Click(object sender, EventArgs e)
        {
            int timeout = UIHelper.GetUpDownValue<int>(nupTimeout, 5000);

            try
            {
                // PrintZReport can call this callback to ask about an empty Z report. It shows a
                // Yes/No box and returns true only for Yes.
                fmuPrinter.PrintZReport(timeout, () =>
                {
                    return MessageBox.Show(this, "Do you want to print empty z?", "Confirm", MessageBoxButtons.YesNo,
                                     MessageBoxIcon.Question) == DialogResult.Yes;
                });
            }
            catch (Exception ex)
            {
                WriteLog(true, string.Format("[{0} PrintZ]Error, {1}", System.DateTime.Now.ToString("HH:mm:ss"), ex.Message));
            }
        }

        private void btnPrintXReport_Click(object sender, EventArgs e)
        {
            int timeout = UIHelper.GetUpDownValue<int>(nupTimeout, 5000);

            try
            {
                fmuPrinter.PrintXReport(timeout);
            }
            catch (Exception ex)
            {
                WriteLog(true, string.Format("[{0} PrintX]Error, {1}", System.DateTime.Now.ToString("HH:mm:ss"), ex.Message));
            }
        }

        private void btnReadFM_Click(object sender, EventArgs e)
        {
            int timeout = UIHelper.GetUpDownValue<int>(nupTimeout, 5000);

            // FrmFMCondition lets the user choose either a Z-number range or a date range.
            using (FrmFMCondition frm = new FrmFMCondition())
            {
                if (frm.ShowDialog(this) != DialogResult.OK)
                    return;

                try
                {
                    if (frm.UseZ)
                    {
                        // The result is logged as plain text under a DATA header.
                        WriteLog(false, "DATA:\r\n" + fmuPrinter.ReadFM(frm.ZFrom, frm.ZTo, timeout));
                    }
                    else
                    {
                        WriteLog(false, "DATA:\r\n" + fmuPrinter.ReadFM(frm.DateFrom, frm.DateTo, timeout));
                    }
                }
                catch (Exception ex)
                {
                    WriteLog(true, string.Format("[{0} ReadFM]Error, {1}", System.DateTime.Now.ToString("HH:mm:ss"), ex.Message));
                }
            }
        }

        private void btnPrintFM_Click(object sender, EventArgs e)
        {
            int timeout = UIHelper.GetUpDownValue<int>(nupTimeout, 5000);

            using (FrmFMCondition frm = new FrmFMCondition())
            {
                if (frm.ShowDialog(this) != DialogResult.OK)
                    return;

                try
                {
                    byte[] buf;
                    if (frm.UseZ)
                    {
                        // The range is sent as "from/to", so Z 5 to 12 gives "5/12".
                        buf = Encoder.GetBytes(string.Format("{0}/{1}", frm.ZFrom, frm.ZTo), false);
                        fmuPrinter.SendBuffer(Command.PRINT_ZTOZFM, buf, buf.Length, timeout);
                    }
                    else
                    {
                        // Each date is formatted as six digits (day, month, two-digit year), and
                        // the two dates are joined with a slash.
                        buf = Encoder.GetBytes(string.Format("{0}/{1}", frm.DateFrom.ToString("ddMMyy"), frm.DateTo.ToString("ddMMyy")), false);
                        // The reply of either print command is not logged; only exceptions are.
                        fmuPrinter.SendBuffer(Command.PRINT_DTODFM, buf, buf.Length, timeout);
                    }
                }
                catch (Exception ex)
                {
                    WriteLog(true, string.Format("[{0} PrintFM]Error, {1}", System.DateTime.Now.ToString("HH:mm:ss"), ex.Message));
                }
            }
        }

        private void btnReadFiles_Click(object sender, EventArgs e)
        {
            // This starting value is never used, because the method returns unless the dialog ends
            // with OK.
            int zClosure = 1;
            using (FrmSelectZ frm = new FrmSelectZ())
            {
                if (frm.ShowDialog(this) != DialogResult.OK)
                    return;
                zClosure = frm.ZClosure;
            }

            try
            {
                // Passes the application's startup folder. The timeout is fixed at 5000 here
                // instead of being read from nupTimeout.
                fmuPrinter.ReadFiles(Application.StartupPath, zClosure, 5000);
            }
            catch (Exception ex)
            {
                WriteLog(true, string.Format("[{0} ReadFiles]Error, {1}", System.DateTime.Now.ToString("HH:mm:ss"), ex.Message));
            }
        }
    }

}
