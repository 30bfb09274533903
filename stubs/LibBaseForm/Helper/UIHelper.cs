// Stand-in for the maker's LibBaseForm library (no registry serves it): the UI helpers that the
// program calls.
using System;
using System.IO.Ports;
using System.Windows.Forms;

namespace LibBaseForm.Helper
{
    /// <summary>
    /// Small helpers for forms: serial port names, error boxes and spinner values.
    /// </summary>
    public static class UIHelper
    {
        /// <summary>
        /// The names of the machine's serial ports, sorted.
        /// </summary>
        public static string[] GetSerialPorts()
        {
            string[] ports = SerialPort.GetPortNames();
            Array.Sort(ports);
            return ports;
        }

        /// <summary>
        /// Shows an error message box over the owner.
        /// </summary>
        public static void ShowError(IWin32Window owner, string text, string caption)
        {
            MessageBox.Show(owner, text, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// The control's value as T, or defValue when it can't be converted.
        /// </summary>
        public static T GetUpDownValue<T>(this NumericUpDown upDown, T defValue)
        {
            try
            {
                return (T)Convert.ChangeType(upDown.Value, typeof(T));
            }
            catch
            {
                return defValue;
            }
        }
    }
}
