namespace Calsaria.Mts.Measurement
{
    partial class UCircleSteps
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.grdCircleSteps = new Calsaria.Mts.Controls.DataGridViewMts();
            this.colStepCount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colStepDistance = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pnlButtons = new Calsaria.Mts.Controls.PanelMts();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.cmdOK = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.grdCircleSteps)).BeginInit();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // grdCircleSteps
            // 
            this.grdCircleSteps.AllowUserToAddRows = false;
            this.grdCircleSteps.AllowUserToDeleteRows = false;
            this.grdCircleSteps.AllowUserToResizeColumns = false;
            this.grdCircleSteps.AllowUserToResizeRows = false;
            this.grdCircleSteps.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdCircleSteps.ColumnHeadersVisible = false;
            this.grdCircleSteps.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colStepCount,
            this.colStepDistance});
            this.grdCircleSteps.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdCircleSteps.Location = new System.Drawing.Point(0, 0);
            this.grdCircleSteps.Name = "grdCircleSteps";
            this.grdCircleSteps.RowHeadersVisible = false;
            this.grdCircleSteps.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grdCircleSteps.Size = new System.Drawing.Size(140, 255);
            this.grdCircleSteps.TabIndex = 0;
            this.grdCircleSteps.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdCircleSteps_CellDoubleClick);
            this.grdCircleSteps.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.grdCircleSteps_CellFormatting);
            this.grdCircleSteps.DataSourceChanged += new System.EventHandler(this.grdCircleSteps_DataSourceChanged);
            this.grdCircleSteps.KeyDown += new System.Windows.Forms.KeyEventHandler(this.grdCircleSteps_KeyDown);
            // 
            // colStepCount
            // 
            this.colStepCount.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.colStepCount.DataPropertyName = "step_count";
            this.colStepCount.HeaderText = "Stp";
            this.colStepCount.MinimumWidth = 50;
            this.colStepCount.Name = "colStepCount";
            this.colStepCount.ReadOnly = true;
            this.colStepCount.Width = 50;
            // 
            // colStepDistance
            // 
            this.colStepDistance.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colStepDistance.DataPropertyName = "step_distance";
            this.colStepDistance.HeaderText = "Dst";
            this.colStepDistance.Name = "colStepDistance";
            this.colStepDistance.ReadOnly = true;
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.cmdCancel);
            this.pnlButtons.Controls.Add(this.cmdOK);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButtons.HeaderBackColor = System.Drawing.Color.White;
            this.pnlButtons.HeaderForeColor = System.Drawing.Color.Black;
            this.pnlButtons.Location = new System.Drawing.Point(0, 255);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.SigmaBellShapeFocus = 0.5F;
            this.pnlButtons.SigmaBellShapeScale = 0.5F;
            this.pnlButtons.Size = new System.Drawing.Size(140, 32);
            this.pnlButtons.TabIndex = 1;
            this.pnlButtons.SizeChanged += new System.EventHandler(this.pnlButtons_SizeChanged);
            // 
            // cmdCancel
            // 
            this.cmdCancel.Image = global::Calsaria.Mts.Measurement.Properties.Resources.img_dialog_cancel_24x24;
            this.cmdCancel.Location = new System.Drawing.Point(70, 0);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(70, 32);
            this.cmdCancel.TabIndex = 1;
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // cmdOK
            // 
            this.cmdOK.Image = global::Calsaria.Mts.Measurement.Properties.Resources.dialog_img_check_24x24;
            this.cmdOK.Location = new System.Drawing.Point(0, 0);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(70, 32);
            this.cmdOK.TabIndex = 0;
            this.cmdOK.UseVisualStyleBackColor = true;
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // UCircleSteps
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grdCircleSteps);
            this.Controls.Add(this.pnlButtons);
            this.Name = "UCircleSteps";
            this.Size = new System.Drawing.Size(140, 287);
            ((System.ComponentModel.ISupportInitialize)(this.grdCircleSteps)).EndInit();
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Controls.DataGridViewMts grdCircleSteps;
        private System.Windows.Forms.DataGridViewTextBoxColumn colStepCount;
        private System.Windows.Forms.DataGridViewTextBoxColumn colStepDistance;
        private Controls.PanelMts pnlButtons;
        private System.Windows.Forms.Button cmdCancel;
        private System.Windows.Forms.Button cmdOK;
    }
}
