namespace FMUTestUtility
{
    partial class FrmSelectZ
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent() {
            this.nupZClosure = new System.Windows.Forms.NumericUpDown();
            this.lbZClosure = new System.Windows.Forms.Label();
            this.btnSelect = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pbValrilinLog)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PBLOGO)).BeginInit();
            this.TopPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SettingPB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nupZClosure)).BeginInit();
            this.SuspendLayout();
            // 
            // TitleLabel
            // 
            this.TitleLabel.Size = new System.Drawing.Size(386, 32);
            this.TitleLabel.Text = "Select Z";
            // 
            // lbAppCopyright
            // 
            this.lbAppCopyright.Location = new System.Drawing.Point(197, 83);
            this.lbAppCopyright.Size = new System.Drawing.Size(179, 20);
            this.lbAppCopyright.Text = "Copyright ©VALRILIN  2019";
            // 
            // lbAppName
            // 
            this.lbAppName.Location = new System.Drawing.Point(202, 41);
            this.lbAppName.Size = new System.Drawing.Size(174, 20);
            this.lbAppName.Text = "POSCat LibBaseForm";
            // 
            // pbValrilinLog
            // 
            this.pbValrilinLog.Size = new System.Drawing.Size(105, 34);
            // 
            // VersionLabel
            // 
            this.VersionLabel.Location = new System.Drawing.Point(269, 62);
            this.VersionLabel.Size = new System.Drawing.Size(107, 20);
            this.VersionLabel.Text = "Version 1.0.0.1";
            // 
            // btnShutDown
            // 
            this.btnShutDown.FlatAppearance.BorderSize = 0;
            this.btnShutDown.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(145)))), ((int)(((byte)(145)))));
            this.btnShutDown.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Red;
            this.btnShutDown.Location = new System.Drawing.Point(317, 0);
            // 
            // btnMinimize
            // 
            this.btnMinimize.FlatAppearance.BorderSize = 0;
            this.btnMinimize.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.btnMinimize.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Silver;
            this.btnMinimize.Location = new System.Drawing.Point(179, 0);
            // 
            // btnMaximize
            // 
            this.btnMaximize.FlatAppearance.BorderSize = 0;
            this.btnMaximize.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.btnMaximize.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Silver;
            this.btnMaximize.Location = new System.Drawing.Point(248, 0);
            // 
            // TopPanel
            // 
            this.TopPanel.Size = new System.Drawing.Size(386, 114);
            // 
            // SettingPB
            // 
            this.SettingPB.Location = new System.Drawing.Point(147, 0);
            // 
            // nupZClosure
            // 
            this.nupZClosure.Location = new System.Drawing.Point(147, 138);
            this.nupZClosure.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.nupZClosure.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nupZClosure.Name = "nupZClosure";
            this.nupZClosure.Size = new System.Drawing.Size(169, 27);
            this.nupZClosure.TabIndex = 3;
            this.nupZClosure.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // lbZClosure
            // 
            this.lbZClosure.AutoSize = true;
            this.lbZClosure.Location = new System.Drawing.Point(62, 141);
            this.lbZClosure.Name = "lbZClosure";
            this.lbZClosure.Size = new System.Drawing.Size(69, 20);
            this.lbZClosure.TabIndex = 4;
            this.lbZClosure.Text = "ZClosure";
            // 
            // btnSelect
            // 
            this.btnSelect.Location = new System.Drawing.Point(39, 189);
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new System.Drawing.Size(119, 46);
            this.btnSelect.TabIndex = 5;
            this.btnSelect.Text = "Select";
            this.btnSelect.UseVisualStyleBackColor = true;
            this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(233, 189);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(119, 46);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // FrmSelectZ
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(386, 253);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSelect);
            this.Controls.Add(this.lbZClosure);
            this.Controls.Add(this.nupZClosure);
            this.Name = "FrmSelectZ";
            this.Controls.SetChildIndex(this.TopPanel, 0);
            this.Controls.SetChildIndex(this.nupZClosure, 0);
            this.Controls.SetChildIndex(this.lbZClosure, 0);
            this.Controls.SetChildIndex(this.btnSelect, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            ((System.ComponentModel.ISupportInitialize)(this.pbValrilinLog)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PBLOGO)).EndInit();
            this.TopPanel.ResumeLayout(false);
            this.TopPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SettingPB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nupZClosure)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.NumericUpDown nupZClosure;
        private System.Windows.Forms.Label lbZClosure;
        private System.Windows.Forms.Button btnSelect;
        private System.Windows.Forms.Button btnCancel;
    }
}
