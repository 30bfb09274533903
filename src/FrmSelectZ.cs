/*
 * Modal dialog for choosing a Z closure number from 1 to 9999; Select closes it with OK and the
 * caller then reads ZClosure.
 */
using System;
using System.Windows.Forms;
using LibBaseForm;
using LibBaseForm.Helper;

namespace FMUTestUtility {
    public partial class FrmSelectZ : FrmBase {
        public FrmSelectZ() {
            InitializeComponent();
        }

        public int ZClosure {
            get {
                return nupZClosure.GetUpDownValue<int>(1);
            }
            set {
                nupZClosure.Value = value;
            }
        }

        private void btnSelect_Click(object sender, EventArgs e) {
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }


    }
}
