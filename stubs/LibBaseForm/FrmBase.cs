// Stand-in for the maker's LibBaseForm library (no registry serves it): the base form whose
// protected title-bar controls the program's dialogs set in their designer code.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LibBaseForm
{
    /// <summary>
    /// A form with a title panel at the top holding the title, application labels, logos and the
    /// close, minimize and maximize buttons.
    /// </summary>
    public class FrmBase : Form
    {
        protected Panel TopPanel;
        protected Label TitleLabel;
        protected Label lbAppName;
        protected Label lbAppCopyright;
        protected Label VersionLabel;
        protected PictureBox pbValrilinLog;
        protected PictureBox PBLOGO;
        protected PictureBox SettingPB;
        protected Button btnShutDown;
        protected Button btnMinimize;
        protected Button btnMaximize;

        public FrmBase()
        {
            TopPanel = new Panel { Dock = DockStyle.Top, Height = 114 };
            TitleLabel = new Label { Location = new Point(0, 0), AutoSize = false };
            lbAppName = new Label { AutoSize = false };
            lbAppCopyright = new Label { AutoSize = false };
            VersionLabel = new Label { AutoSize = false };
            pbValrilinLog = new PictureBox { Location = new Point(0, 41) };
            PBLOGO = new PictureBox { Location = new Point(110, 41), Size = new Size(80, 60) };
            SettingPB = new PictureBox { Size = new Size(32, 32) };
            btnShutDown = NewTitleButton("X");
            btnMinimize = NewTitleButton("_");
            btnMaximize = NewTitleButton("[]");

            btnShutDown.Click += (s, e) => Close();
            btnMinimize.Click += (s, e) => WindowState = FormWindowState.Minimized;
            btnMaximize.Click += (s, e) => WindowState = WindowState == FormWindowState.Maximized ? FormWindowState.Normal : FormWindowState.Maximized;

            TopPanel.Controls.AddRange(new Control[] { btnShutDown, btnMaximize, btnMinimize, SettingPB, TitleLabel, lbAppName, lbAppCopyright, VersionLabel, pbValrilinLog, PBLOGO });
            Controls.Add(TopPanel);
        }

        /// <summary>
        /// A flat button of the title bar.
        /// </summary>
        private static Button NewTitleButton(string text)
        {
            return new Button { Text = text, FlatStyle = FlatStyle.Flat, Size = new Size(69, 32) };
        }
    }
}
