namespace Calsaria.Mts.App
{
    partial class UReportMeasurementDevices
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.DataGridView grdMeasurementAssessments;
        private System.Windows.Forms.Label lblHeader;
        private System.Windows.Forms.DataGridViewImageColumn colDeviceImage;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDirectionRef;
        private System.Windows.Forms.DataGridViewTextBoxColumn colAbsRel;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSerialNumber;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.grdMeasurementAssessments = new System.Windows.Forms.DataGridView();
            this.colDeviceImage = new System.Windows.Forms.DataGridViewImageColumn();
            this.colDirectionRef = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colAbsRel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSerialNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblHeader = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.grdMeasurementAssessments)).BeginInit();
            this.SuspendLayout();
            // 
            // grdMeasurementAssessments
            // 
            this.grdMeasurementAssessments.AllowUserToAddRows = false;
            this.grdMeasurementAssessments.AllowUserToResizeRows = false;
            this.grdMeasurementAssessments.BackgroundColor = System.Drawing.Color.White;
            this.grdMeasurementAssessments.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.grdMeasurementAssessments.ColumnHeadersHeight = 21;
            this.grdMeasurementAssessments.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.grdMeasurementAssessments.ColumnHeadersVisible = false;
            this.grdMeasurementAssessments.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colDeviceImage,
            this.colDirectionRef,
            this.colAbsRel,
            this.colSerialNumber});
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.grdMeasurementAssessments.DefaultCellStyle = dataGridViewCellStyle1;
            this.grdMeasurementAssessments.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdMeasurementAssessments.GridColor = System.Drawing.Color.White;
            this.grdMeasurementAssessments.Location = new System.Drawing.Point(1, 24);
            this.grdMeasurementAssessments.Name = "grdMeasurementAssessments";
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grdMeasurementAssessments.RowHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.grdMeasurementAssessments.RowHeadersVisible = false;
            this.grdMeasurementAssessments.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.grdMeasurementAssessments.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grdMeasurementAssessments.Size = new System.Drawing.Size(334, 164);
            this.grdMeasurementAssessments.TabIndex = 0;
            this.grdMeasurementAssessments.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdMeasurementSettings_CellContentClick);
            this.grdMeasurementAssessments.KeyDown += new System.Windows.Forms.KeyEventHandler(this.grdMeasurementSettings_KeyDown);
            this.grdMeasurementAssessments.MouseDown += new System.Windows.Forms.MouseEventHandler(this.grdMeasurementSettings_MouseDown);
            // 
            // colDeviceImage
            // 
            this.colDeviceImage.HeaderText = "";
            this.colDeviceImage.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
            this.colDeviceImage.Name = "colDeviceImage";
            this.colDeviceImage.ReadOnly = true;
            this.colDeviceImage.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colDeviceImage.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.colDeviceImage.Width = 50;
            // 
            // colDirectionRef
            // 
            this.colDirectionRef.HeaderText = "";
            this.colDirectionRef.Name = "colDirectionRef";
            this.colDirectionRef.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colDirectionRef.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colAbsRel
            // 
            this.colAbsRel.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.colAbsRel.DefaultCellStyle = dataGridViewCellStyle3;
            this.colAbsRel.HeaderText = "";
            this.colAbsRel.Name = "colAbsRel";
            this.colAbsRel.ReadOnly = true;
            // 
            // colSerialNumber
            // 
            this.colSerialNumber.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.colSerialNumber.DefaultCellStyle = dataGridViewCellStyle4;
            this.colSerialNumber.HeaderText = "";
            this.colSerialNumber.Name = "colSerialNumber";
            this.colSerialNumber.ReadOnly = true;
            this.colSerialNumber.Width = 125;
            // 
            // lblHeader
            // 
            this.lblHeader.BackColor = System.Drawing.Color.Gainsboro;
            this.lblHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHeader.Location = new System.Drawing.Point(1, 1);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(334, 23);
            this.lblHeader.TabIndex = 1;
            this.lblHeader.Text = "Measurement Assessments";
            this.lblHeader.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblHeader.Paint += new System.Windows.Forms.PaintEventHandler(this.lblHeader_Paint);
            this.lblHeader.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblHeader_MouseDown);
            // 
            // UReportMeasurementDevices
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grdMeasurementAssessments);
            this.Controls.Add(this.lblHeader);
            this.Name = "UReportMeasurementDevices";
            this.Size = new System.Drawing.Size(336, 189);
            this.Load += new System.EventHandler(this.UReportMeasurementGraphic_Load);
            this.Resize += new System.EventHandler(this.UReportMeasurementSettings_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.grdMeasurementAssessments)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
