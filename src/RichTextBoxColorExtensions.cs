/*
 * Appends coloured text by placing an empty selection at the end, setting its colour, appending,
 * then restoring the control's colour and scrolling to the caret. Layout is suspended throughout
 * and resumed even if a step throws.
 */
using System.Windows.Forms;
using System.Drawing;

namespace FMUTestUtility
{
    public static class RichTextBoxColorExtensions
    {
        public static void AppendText(this RichTextBox rtb, string text, Color color, bool isNewLine = false)
        {
            rtb.SuspendLayout();
            try
            {
                rtb.SelectionStart = rtb.TextLength;
                rtb.SelectionLength = 0;
                rtb.SelectionColor = color;
                rtb.AppendText(isNewLine ? string.Format("{0}{1}", text, System.Environment.NewLine) : text);
                rtb.SelectionColor = rtb.ForeColor;
                rtb.ScrollToCaret();
            }
            finally
            {
                rtb.ResumeLayout();
            }
        }
    }
}
