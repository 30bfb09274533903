namespace FMUTestUtility
{
    partial class FrmFMCondition
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.rbDate = new System.Windows.Forms.RadioButton();
            this.rbZNum = new System.Windows.Forms.RadioButton();
            this.nupFromZ = new System.Windows.Forms.NumericUpDown();
            this.nupToZ = new System.Windows.Forms.NumericUpDown();
            this.lbZTo = new System.Windows.Forms.Label();
            this.dtpFrom = new System.Windows.Forms.DateTimePicker();
            this.lbDateTo = new System.Windows.Forms.Label();
            this.dtpTo = new System.Windows.Forms.DateTimePicker();
            this.btnSelect = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.nupFromZ)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nupToZ)).BeginInit();
            this.SuspendLayout();
            // 
            // rbDate
            // 
            this.rbDate.AutoSize = true;
            this.rbDate.Location = new System.Drawing.Point(32, 73);
            this.rbDate.Name = "rbDate";
            this.rbDate.Size = new System.Drawing.Size(47, 16);
            this.rbDate.TabIndex = 0;
            this.rbDate.Text = "Date";
            this.rbDate.UseVisualStyleBackColor = true;
            // 
            // rbZNum
            // 
            this.rbZNum.AutoSize = true;
            this.rbZNum.Checked = true;
            this.rbZNum.Location = new System.Drawing.Point(32, 28);
            this.rbZNum.Name = "rbZNum";
            this.rbZNum.Size = new System.Drawing.Size(47, 16);
            this.rbZNum.TabIndex = 1;
            this.rbZNum.TabStop = true;
            this.rbZNum.Text = "ZNum";
            this.rbZNum.UseVisualStyleBackColor = true;
            this.rbZNum.CheckedChanged += new System.EventHandler(this.rbZNum_CheckedChanged);
            // 
            // nupFromZ
            // 
            this.nupFromZ.Location = new System.Drawing.Point(94, 28);
            this.nupFromZ.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.nupFromZ.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nupFromZ.Name = "nupFromZ";
            this.nupFromZ.Size = new System.Drawing.Size(91, 21);
            this.nupFromZ.TabIndex = 2;
            this.nupFromZ.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // nupToZ
            // 
            this.nupToZ.Location = new System.Drawing.Point(265, 28);
            this.nupToZ.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.nupToZ.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nupToZ.Name = "nupToZ";
            this.nupToZ.Size = new System.Drawing.Size(91, 21);
            this.nupToZ.TabIndex = 3;
            this.nupToZ.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // lbZTo
            // 
            this.lbZTo.AutoSize = true;
            this.lbZTo.Location = new System.Drawing.Point(242, 32);
            this.lbZTo.Name = "lbZTo";
            this.lbZTo.Size = new System.Drawing.Size(17, 12);
            this.lbZTo.TabIndex = 4;
            this.lbZTo.Text = "To";
            // 
            // dtpFrom
            // 
            this.dtpFrom.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpFrom.Location = new System.Drawing.Point(94, 69);
            this.dtpFrom.Name = "dtpFrom";
            this.dtpFrom.Size = new System.Drawing.Size(91, 21);
            this.dtpFrom.TabIndex = 5;
            // 
            // lbDateTo
            // 
            this.lbDateTo.AutoSize = true;
            this.lbDateTo.Location = new System.Drawing.Point(242, 75);
            this.lbDateTo.Name = "lbDateTo";
            this.lbDateTo.Size = new System.Drawing.Size(17, 12);
            this.lbDateTo.TabIndex = 7;
            this.lbDateTo.Text = "To";
            // 
            // dtpTo
            // 
            this.dtpTo.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpTo.Location = new System.Drawing.Point(265, 69);
            this.dtpTo.Name = "dtpTo";
            this.dtpTo.Size = new System.Drawing.Size(91, 21);
            this.dtpTo.TabIndex = 8;
            // 
            // btnSelect
            // 
            this.btnSelect.Location = new System.Drawing.Point(48, 112);
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new System.Drawing.Size(108, 38);
            this.btnSelect.TabIndex = 9;
            this.btnSelect.Text = "Select";
            this.btnSelect.UseVisualStyleBackColor = true;
            this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(265, 112);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(108, 38);
            this.btnCancel.TabIndex = 10;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // FrmFMCondition
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(408, 164);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSelect);
            this.Controls.Add(this.dtpTo);
            this.Controls.Add(this.lbDateTo);
            this.Controls.Add(this.dtpFrom);
            this.Controls.Add(this.lbZTo);
            this.Controls.Add(this.nupToZ);
            this.Controls.Add(this.nupFromZ);
            this.Controls.Add(this.rbZNum);
            this.Controls.Add(this.rbDate);
            this.MaximizeBox = false;
            this.Name = "FrmFMCondition";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FM Condition";
            ((System.ComponentModel.ISupportInitialize)(this.nupFromZ)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nupToZ)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.RadioButton rbDate;
        private System.Windows.Forms.RadioButton rbZNum;
        private System.Windows.Forms.NumericUpDown nupFromZ;
        private System.Windows.Forms.NumericUpDown nupToZ;
        private System.Windows.Forms.Label lbZTo;
        private System.Windows.Forms.DateTimePicker dtpFrom;
        private System.Windows.Forms.Label lbDateTo;
        private System.Windows.Forms.DateTimePicker dtpTo;
        private System.Windows.Forms.Button btnSelect;
        private System.Windows.Forms.Button btnCancel;
    }
}
