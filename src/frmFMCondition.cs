/*
 * Dialog that asks for a range either of Z numbers or of dates, and exposes the choice and both
 * ranges through read-only properties after it closes with OK.
 */
using System;
using System.Windows.Forms;
using LibBaseForm.Helper;

namespace FMUTestUtility
{
    public partial class FrmFMCondition : Form
    {
        public FrmFMCondition()
        {
            InitializeComponent();
            // Runs the handler once so the enabled controls match the radio button checked at
            // design time.
            rbZNum_CheckedChanged(rbZNum, EventArgs.Empty);
        }

        public bool UseZ
        {
            get { return rbZNum.Checked;}
        }

        public int ZFrom
        {
            get
            {
                return UIHelper.GetUpDownValue<int>(nupFromZ, 0);
            }
        }

        public int ZTo
        {
            get
            {
                return UIHelper.GetUpDownValue<int>(nupToZ, 0);
            }
        }

        public DateTime DateFrom
        {
            get
            {
                return dtpFrom.Value;
            }
        }
        public DateTime DateTo
        {
            get
            {
                return dtpTo.Value;
            }
        }

        /// <summary>
        /// Wired only to rbZNum, which still covers both buttons because CheckedChanged also fires
        /// when selecting rbDate unchecks rbZNum.
        /// </summary>
        private void rbZNum_CheckedChanged(object sender, EventArgs e)
        {
            dtpFrom.Enabled = rbDate.Checked;
            dtpTo.Enabled = rbDate.Checked;
            nupFromZ.Enabled = rbZNum.Checked;
            nupToZ.Enabled = rbZNum.Checked;
           
        }

        private void btnSelect_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a modal form closes it and makes ShowDialog return OK.
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }
    }
}
