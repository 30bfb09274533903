namespace FMUTestUtility
{
    partial class FrmMain
    {
        /// <summary>
        /// 設計工具所需的變數。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清除任何使用中的資源。
        /// </summary>
        /// <param name="disposing">如果應該處置受控資源則為 true，否則為 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form 設計工具產生的程式碼

        /// <summary>
        /// 此為設計工具支援所需的方法 - 請勿使用程式碼編輯器修改
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            this.btnOpen = new System.Windows.Forms.Button();
            this.gbConnect = new System.Windows.Forms.GroupBox();
            this.cbbBaudRate = new System.Windows.Forms.ComboBox();
            this.lbBaudRate = new System.Windows.Forms.Label();
            this.tbUDP = new System.Windows.Forms.TextBox();
            this.rbUDP = new System.Windows.Forms.RadioButton();
            this.cbbSerial = new System.Windows.Forms.ComboBox();
            this.rbSerial = new System.Windows.Forms.RadioButton();
            this.pnlOwner = new System.Windows.Forms.Panel();
            this.gbLog = new System.Windows.Forms.GroupBox();
            this.rtbLogs = new System.Windows.Forms.RichTextBox();
            this.pnlLeft = new System.Windows.Forms.Panel();
            this.btnPrintFM = new System.Windows.Forms.Button();
            this.btnReadFM = new System.Windows.Forms.Button();
            this.btnPrintXReport = new System.Windows.Forms.Button();
            this.btnPrintZReport = new System.Windows.Forms.Button();
            this.btnSend = new System.Windows.Forms.Button();
            this.btnRefeed = new System.Windows.Forms.Button();
            this.btnSign = new System.Windows.Forms.Button();
            this.nupTimeout = new System.Windows.Forms.NumericUpDown();
            this.lbTimeout = new System.Windows.Forms.Label();
            this.tbData = new System.Windows.Forms.TextBox();
            this.lbData = new System.Windows.Forms.Label();
            this.cbbCommand = new System.Windows.Forms.ComboBox();
            this.lbCommand = new System.Windows.Forms.Label();
            this.btnReadFiles = new System.Windows.Forms.Button();
            this.gbConnect.SuspendLayout();
            this.pnlOwner.SuspendLayout();
            this.gbLog.SuspendLayout();
            this.pnlLeft.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nupTimeout)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOpen
            // 
            this.btnOpen.Location = new System.Drawing.Point(662, 12);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(106, 36);
            this.btnOpen.TabIndex = 0;
            this.btnOpen.Text = "Open";
            this.btnOpen.UseVisualStyleBackColor = true;
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // gbConnect
            // 
            this.gbConnect.Controls.Add(this.cbbBaudRate);
            this.gbConnect.Controls.Add(this.lbBaudRate);
            this.gbConnect.Controls.Add(this.tbUDP);
            this.gbConnect.Controls.Add(this.rbUDP);
            this.gbConnect.Controls.Add(this.cbbSerial);
            this.gbConnect.Controls.Add(this.rbSerial);
            this.gbConnect.Controls.Add(this.btnOpen);
            this.gbConnect.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbConnect.Location = new System.Drawing.Point(0, 0);
            this.gbConnect.Name = "gbConnect";
            this.gbConnect.Size = new System.Drawing.Size(1213, 56);
            this.gbConnect.TabIndex = 2;
            this.gbConnect.TabStop = false;
            this.gbConnect.Text = "Connect";
            // 
            // cbbBaudRate
            // 
            this.cbbBaudRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbbBaudRate.FormattingEnabled = true;
            this.cbbBaudRate.Items.AddRange(new object[] {
            "9600",
            "19200",
            "38400",
            "57600",
            "115200"});
            this.cbbBaudRate.Location = new System.Drawing.Point(301, 20);
            this.cbbBaudRate.Name = "cbbBaudRate";
            this.cbbBaudRate.Size = new System.Drawing.Size(137, 20);
            this.cbbBaudRate.TabIndex = 6;
            // 
            // lbBaudRate
            // 
            this.lbBaudRate.AutoSize = true;
            this.lbBaudRate.Location = new System.Drawing.Point(236, 25);
            this.lbBaudRate.Name = "lbBaudRate";
            this.lbBaudRate.Size = new System.Drawing.Size(59, 12);
            this.lbBaudRate.TabIndex = 5;
            this.lbBaudRate.Text = "Baud Rate";
            // 
            // tbUDP
            // 
            this.tbUDP.Location = new System.Drawing.Point(505, 20);
            this.tbUDP.Name = "tbUDP";
            this.tbUDP.Size = new System.Drawing.Size(142, 21);
            this.tbUDP.TabIndex = 4;
            this.tbUDP.Text = "10.1.1.82";
            // 
            // rbUDP
            // 
            this.rbUDP.AutoSize = true;
            this.rbUDP.Checked = true;
            this.rbUDP.Location = new System.Drawing.Point(458, 22);
            this.rbUDP.Name = "rbUDP";
            this.rbUDP.Size = new System.Drawing.Size(41, 16);
            this.rbUDP.TabIndex = 3;
            this.rbUDP.TabStop = true;
            this.rbUDP.Text = "UDP";
            this.rbUDP.UseVisualStyleBackColor = true;
            this.rbUDP.CheckedChanged += new System.EventHandler(this.rbSerial_CheckedChanged);
            // 
            // cbbSerial
            // 
            this.cbbSerial.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbbSerial.FormattingEnabled = true;
            this.cbbSerial.Location = new System.Drawing.Point(79, 21);
            this.cbbSerial.Name = "cbbSerial";
            this.cbbSerial.Size = new System.Drawing.Size(137, 20);
            this.cbbSerial.TabIndex = 2;
            this.cbbSerial.DropDown += new System.EventHandler(this.cbbSerial_DropDown);
            // 
            // rbSerial
            // 
            this.rbSerial.AutoSize = true;
            this.rbSerial.Location = new System.Drawing.Point(13, 23);
            this.rbSerial.Name = "rbSerial";
            this.rbSerial.Size = new System.Drawing.Size(59, 16);
            this.rbSerial.TabIndex = 1;
            this.rbSerial.Text = "Serial";
            this.rbSerial.UseVisualStyleBackColor = true;
            this.rbSerial.CheckedChanged += new System.EventHandler(this.rbSerial_CheckedChanged);
            // 
            // pnlOwner
            // 
            this.pnlOwner.Controls.Add(this.gbLog);
            this.pnlOwner.Controls.Add(this.pnlLeft);
            this.pnlOwner.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlOwner.Location = new System.Drawing.Point(0, 56);
            this.pnlOwner.Name = "pnlOwner";
            this.pnlOwner.Size = new System.Drawing.Size(1213, 622);
            this.pnlOwner.TabIndex = 3;
            // 
            // gbLog
            // 
            this.gbLog.Controls.Add(this.rtbLogs);
            this.gbLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbLog.Location = new System.Drawing.Point(600, 0);
            this.gbLog.Name = "gbLog";
            this.gbLog.Size = new System.Drawing.Size(613, 622);
            this.gbLog.TabIndex = 5;
            this.gbLog.TabStop = false;
            this.gbLog.Text = "Log";
            // 
            // rtbLogs
            // 
            this.rtbLogs.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtbLogs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtbLogs.Location = new System.Drawing.Point(3, 17);
            this.rtbLogs.Name = "rtbLogs";
            this.rtbLogs.ReadOnly = true;
            this.rtbLogs.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.rtbLogs.Size = new System.Drawing.Size(607, 602);
            this.rtbLogs.TabIndex = 0;
            this.rtbLogs.Text = "";
            // 
            // pnlLeft
            // 
            this.pnlLeft.Controls.Add(this.btnReadFiles);
            this.pnlLeft.Controls.Add(this.btnPrintFM);
            this.pnlLeft.Controls.Add(this.btnReadFM);
            this.pnlLeft.Controls.Add(this.btnPrintXReport);
            this.pnlLeft.Controls.Add(this.btnPrintZReport);
            this.pnlLeft.Controls.Add(this.btnSend);
            this.pnlLeft.Controls.Add(this.btnRefeed);
            this.pnlLeft.Controls.Add(this.btnSign);
            this.pnlLeft.Controls.Add(this.nupTimeout);
            this.pnlLeft.Controls.Add(this.lbTimeout);
            this.pnlLeft.Controls.Add(this.tbData);
            this.pnlLeft.Controls.Add(this.lbData);
            this.pnlLeft.Controls.Add(this.cbbCommand);
            this.pnlLeft.Controls.Add(this.lbCommand);
            this.pnlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlLeft.Location = new System.Drawing.Point(0, 0);
            this.pnlLeft.Name = "pnlLeft";
            this.pnlLeft.Size = new System.Drawing.Size(600, 622);
            this.pnlLeft.TabIndex = 0;
            // 
            // btnPrintFM
            // 
            this.btnPrintFM.Location = new System.Drawing.Point(301, 417);
            this.btnPrintFM.Name = "btnPrintFM";
            this.btnPrintFM.Size = new System.Drawing.Size(282, 59);
            this.btnPrintFM.TabIndex = 21;
            this.btnPrintFM.Text = "Print FM...";
            this.btnPrintFM.UseVisualStyleBackColor = true;
            this.btnPrintFM.Click += new System.EventHandler(this.btnPrintFM_Click);
            // 
            // btnReadFM
            // 
            this.btnReadFM.Location = new System.Drawing.Point(13, 417);
            this.btnReadFM.Name = "btnReadFM";
            this.btnReadFM.Size = new System.Drawing.Size(282, 59);
            this.btnReadFM.TabIndex = 20;
            this.btnReadFM.Text = "Read FM...";
            this.btnReadFM.UseVisualStyleBackColor = true;
            this.btnReadFM.Click += new System.EventHandler(this.btnReadFM_Click);
            // 
            // btnPrintXReport
            // 
            this.btnPrintXReport.Location = new System.Drawing.Point(301, 352);
            this.btnPrintXReport.Name = "btnPrintXReport";
            this.btnPrintXReport.Size = new System.Drawing.Size(282, 59);
            this.btnPrintXReport.TabIndex = 19;
            this.btnPrintXReport.Text = "Print XReport";
            this.btnPrintXReport.UseVisualStyleBackColor = true;
            this.btnPrintXReport.Click += new System.EventHandler(this.btnPrintXReport_Click);
            // 
            // btnPrintZReport
            // 
            this.btnPrintZReport.Location = new System.Drawing.Point(13, 352);
            this.btnPrintZReport.Name = "btnPrintZReport";
            this.btnPrintZReport.Size = new System.Drawing.Size(282, 59);
            this.btnPrintZReport.TabIndex = 18;
            this.btnPrintZReport.Text = "Print ZReport";
            this.btnPrintZReport.UseVisualStyleBackColor = true;
            this.btnPrintZReport.Click += new System.EventHandler(this.btnPrintZReport_Click);
            // 
            // btnSend
            // 
            this.btnSend.Location = new System.Drawing.Point(458, 17);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new System.Drawing.Size(125, 264);
            this.btnSend.TabIndex = 13;
            this.btnSend.Text = "Send";
            this.btnSend.UseVisualStyleBackColor = true;
            this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
            // 
            // btnRefeed
            // 
            this.btnRefeed.Location = new System.Drawing.Point(301, 287);
            this.btnRefeed.Name = "btnRefeed";
            this.btnRefeed.Size = new System.Drawing.Size(282, 59);
            this.btnRefeed.TabIndex = 17;
            this.btnRefeed.Text = "Refeed...";
            this.btnRefeed.UseVisualStyleBackColor = true;
            this.btnRefeed.Click += new System.EventHandler(this.btnRefeed_Click);
            // 
            // btnSign
            // 
            this.btnSign.Location = new System.Drawing.Point(13, 287);
            this.btnSign.Name = "btnSign";
            this.btnSign.Size = new System.Drawing.Size(282, 59);
            this.btnSign.TabIndex = 16;
            this.btnSign.Text = "Sign...";
            this.btnSign.UseVisualStyleBackColor = true;
            this.btnSign.Click += new System.EventHandler(this.btnSign_Click);
            // 
            // nupTimeout
            // 
            this.nupTimeout.Location = new System.Drawing.Point(323, 17);
            this.nupTimeout.Maximum = new decimal(new int[] {
            999999999,
            0,
            0,
            0});
            this.nupTimeout.Name = "nupTimeout";
            this.nupTimeout.Size = new System.Drawing.Size(120, 21);
            this.nupTimeout.TabIndex = 15;
            this.nupTimeout.Value = new decimal(new int[] {
            5000,
            0,
            0,
            0});
            // 
            // lbTimeout
            // 
            this.lbTimeout.AutoSize = true;
            this.lbTimeout.Location = new System.Drawing.Point(270, 21);
            this.lbTimeout.Name = "lbTimeout";
            this.lbTimeout.Size = new System.Drawing.Size(47, 12);
            this.lbTimeout.TabIndex = 14;
            this.lbTimeout.Text = "Timeout";
            // 
            // tbData
            // 
            this.tbData.AcceptsReturn = true;
            this.tbData.AcceptsTab = true;
            this.tbData.Location = new System.Drawing.Point(13, 61);
            this.tbData.Multiline = true;
            this.tbData.Name = "tbData";
            this.tbData.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tbData.Size = new System.Drawing.Size(430, 220);
            this.tbData.TabIndex = 12;
            // 
            // lbData
            // 
            this.lbData.AutoSize = true;
            this.lbData.Location = new System.Drawing.Point(15, 46);
            this.lbData.Name = "lbData";
            this.lbData.Size = new System.Drawing.Size(29, 12);
            this.lbData.TabIndex = 11;
            this.lbData.Text = "Data";
            // 
            // cbbCommand
            // 
            this.cbbCommand.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbbCommand.FormattingEnabled = true;
            this.cbbCommand.Location = new System.Drawing.Point(68, 17);
            this.cbbCommand.Name = "cbbCommand";
            this.cbbCommand.Size = new System.Drawing.Size(182, 20);
            this.cbbCommand.TabIndex = 10;
            // 
            // lbCommand
            // 
            this.lbCommand.AutoSize = true;
            this.lbCommand.Location = new System.Drawing.Point(15, 21);
            this.lbCommand.Name = "lbCommand";
            this.lbCommand.Size = new System.Drawing.Size(47, 12);
            this.lbCommand.TabIndex = 9;
            this.lbCommand.Text = "Command";
            // 
            // btnReadFiles
            // 
            this.btnReadFiles.Location = new System.Drawing.Point(12, 482);
            this.btnReadFiles.Name = "btnReadFiles";
            this.btnReadFiles.Size = new System.Drawing.Size(282, 59);
            this.btnReadFiles.TabIndex = 22;
            this.btnReadFiles.Text = "Read Files...";
            this.btnReadFiles.UseVisualStyleBackColor = true;
            this.btnReadFiles.Click += new System.EventHandler(this.btnReadFiles_Click);
            // 
            // FrmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1213, 678);
            this.Controls.Add(this.pnlOwner);
            this.Controls.Add(this.gbConnect);
            this.Name = "FrmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Form1";
            this.gbConnect.ResumeLayout(false);
            this.gbConnect.PerformLayout();
            this.pnlOwner.ResumeLayout(false);
            this.gbLog.ResumeLayout(false);
            this.pnlLeft.ResumeLayout(false);
            this.pnlLeft.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nupTimeout)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnOpen;
        private System.Windows.Forms.GroupBox gbConnect;
        private System.Windows.Forms.TextBox tbUDP;
        private System.Windows.Forms.RadioButton rbUDP;
        private System.Windows.Forms.ComboBox cbbSerial;
        private System.Windows.Forms.RadioButton rbSerial;
        private System.Windows.Forms.Panel pnlOwner;
        private System.Windows.Forms.ComboBox cbbBaudRate;
        private System.Windows.Forms.Label lbBaudRate;
        private System.Windows.Forms.GroupBox gbLog;
        private System.Windows.Forms.RichTextBox rtbLogs;
        private System.Windows.Forms.Panel pnlLeft;
        private System.Windows.Forms.NumericUpDown nupTimeout;
        private System.Windows.Forms.Label lbTimeout;
        private System.Windows.Forms.Button btnSend;
        private System.Windows.Forms.TextBox tbData;
        private System.Windows.Forms.Label lbData;
        private System.Windows.Forms.ComboBox cbbCommand;
        private System.Windows.Forms.Label lbCommand;
        private System.Windows.Forms.Button btnSign;
        private System.Windows.Forms.Button btnRefeed;
        private System.Windows.Forms.Button btnPrintZReport;
        private System.Windows.Forms.Button btnPrintXReport;
        private System.Windows.Forms.Button btnReadFM;
        private System.Windows.Forms.Button btnPrintFM;
        private System.Windows.Forms.Button btnReadFiles;

    }
}
