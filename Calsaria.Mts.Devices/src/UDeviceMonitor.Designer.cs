namespace Calsaria.Mts.Devices
{
    partial class UDeviceMonitor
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
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series2 = new System.Windows.Forms.DataVisualization.Charting.Series();
            this.chtRealTimeData = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.lblAngle = new Calsaria.Mts.Controls.LabelMts();
            this.lblDeviceType = new Calsaria.Mts.Controls.LabelMts();
            this.lblSerialNumber = new Calsaria.Mts.Controls.LabelMts();
            this.pnlTerminalInput = new Calsaria.Mts.Controls.PanelMts();
            this.lblTerminalInputUnit = new System.Windows.Forms.Label();
            this.txtTerminalInput = new UTerminalInputTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.chtRealTimeData)).BeginInit();
            this.pnlTerminalInput.SuspendLayout();
            this.SuspendLayout();
            // 
            // chtRealTimeData
            // 
            this.chtRealTimeData.BorderlineColor = System.Drawing.Color.Black;
            this.chtRealTimeData.BorderlineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Solid;
            chartArea1.AxisX.IntervalOffsetType = System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType.Seconds;
            chartArea1.AxisX.IntervalType = System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType.Seconds;
            chartArea1.AxisX.IsLabelAutoFit = false;
            chartArea1.AxisX.LabelStyle.Enabled = false;
            chartArea1.AxisX.LabelStyle.Interval = 0D;
            chartArea1.AxisX.LabelStyle.IntervalOffset = 0D;
            chartArea1.AxisX.LabelStyle.IntervalOffsetType = System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType.Auto;
            chartArea1.AxisX.LabelStyle.IntervalType = System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType.Auto;
            chartArea1.AxisX.LabelStyle.IsEndLabelVisible = false;
            chartArea1.AxisX.MajorGrid.Enabled = false;
            chartArea1.AxisX.MajorGrid.LineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Dot;
            chartArea1.AxisY.LabelStyle.Enabled = false;
            chartArea1.AxisY.MajorGrid.Enabled = false;
            chartArea1.AxisY.MajorGrid.LineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Dot;
            chartArea1.BackColor = System.Drawing.Color.White;
            chartArea1.BorderWidth = 0;
            chartArea1.InnerPlotPosition.Auto = false;
            chartArea1.InnerPlotPosition.Height = 95F;
            chartArea1.InnerPlotPosition.Width = 98.68877F;
            chartArea1.InnerPlotPosition.Y = 1F;
            chartArea1.Name = "areMeasurement";
            this.chtRealTimeData.ChartAreas.Add(chartArea1);
            this.chtRealTimeData.Location = new System.Drawing.Point(0, 61);
            this.chtRealTimeData.Margin = new System.Windows.Forms.Padding(1);
            this.chtRealTimeData.Name = "chtRealTimeData";
            series1.ChartArea = "areMeasurement";
            series1.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
            series1.Color = System.Drawing.Color.Blue;
            series1.Name = "serAngle";
            series1.SmartLabelStyle.Enabled = false;
            series2.ChartArea = "areMeasurement";
            series2.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
            series2.Color = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            series2.Name = "serRawAngle";
            this.chtRealTimeData.Series.Add(series1);
            this.chtRealTimeData.Series.Add(series2);
            this.chtRealTimeData.Size = new System.Drawing.Size(298, 29);
            this.chtRealTimeData.TabIndex = 1;
            // 
            // lblAngle
            // 
            this.lblAngle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(128)))));
            this.lblAngle.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAngle.ForeColor = System.Drawing.Color.Black;
            this.lblAngle.Location = new System.Drawing.Point(0, 30);
            this.lblAngle.Margin = new System.Windows.Forms.Padding(3);
            this.lblAngle.Name = "lblAngle";
            this.lblAngle.SigmaBellShapeFocus = 0.2F;
            this.lblAngle.SigmaBellShapeScale = 0.8F;
            this.lblAngle.Size = new System.Drawing.Size(298, 30);
            this.lblAngle.TabIndex = 3;
            this.lblAngle.Text = "0.0000 [um/m]";
            this.lblAngle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblDeviceType
            // 
            this.lblDeviceType.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.lblDeviceType.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDeviceType.ForeColor = System.Drawing.Color.Black;
            this.lblDeviceType.Location = new System.Drawing.Point(0, 0);
            this.lblDeviceType.Margin = new System.Windows.Forms.Padding(3);
            this.lblDeviceType.Name = "lblDeviceType";
            this.lblDeviceType.SigmaBellShapeFocus = 0.2F;
            this.lblDeviceType.SigmaBellShapeScale = 0.8F;
            this.lblDeviceType.Size = new System.Drawing.Size(202, 30);
            this.lblDeviceType.TabIndex = 2;
            this.lblDeviceType.Text = "Bluelevel";
            this.lblDeviceType.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblDeviceType.Click += new System.EventHandler(this.lblDeviceType_Click);
            // 
            // lblSerialNumber
            // 
            this.lblSerialNumber.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.lblSerialNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSerialNumber.ForeColor = System.Drawing.Color.Black;
            this.lblSerialNumber.Location = new System.Drawing.Point(202, 0);
            this.lblSerialNumber.Margin = new System.Windows.Forms.Padding(3);
            this.lblSerialNumber.Name = "lblSerialNumber";
            this.lblSerialNumber.SigmaBellShapeFocus = 0.2F;
            this.lblSerialNumber.SigmaBellShapeScale = 0.8F;
            this.lblSerialNumber.Size = new System.Drawing.Size(96, 30);
            this.lblSerialNumber.TabIndex = 0;
            this.lblSerialNumber.Text = "A0000";
            this.lblSerialNumber.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblSerialNumber.Click += new System.EventHandler(this.lblSerialNumber_Click);
            // 
            // pnlTerminalInput
            // 
            this.pnlTerminalInput.BackColor = System.Drawing.Color.White;
            this.pnlTerminalInput.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlTerminalInput.Controls.Add(this.txtTerminalInput);
            this.pnlTerminalInput.Controls.Add(this.lblTerminalInputUnit);
            this.pnlTerminalInput.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlTerminalInput.HeaderBackColor = System.Drawing.Color.White;
            this.pnlTerminalInput.HeaderForeColor = System.Drawing.Color.Black;
            this.pnlTerminalInput.Location = new System.Drawing.Point(0, 61);
            this.pnlTerminalInput.Name = "pnlTerminalInput";
            this.pnlTerminalInput.SigmaBellShapeFocus = 0.5F;
            this.pnlTerminalInput.SigmaBellShapeScale = 0.5F;
            this.pnlTerminalInput.Size = new System.Drawing.Size(300, 32);
            this.pnlTerminalInput.TabIndex = 7;
            this.pnlTerminalInput.Visible = false;
            // 
            // lblTerminalInputUnit
            // 
            this.lblTerminalInputUnit.BackColor = System.Drawing.Color.White;
            this.lblTerminalInputUnit.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblTerminalInputUnit.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblTerminalInputUnit.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTerminalInputUnit.Location = new System.Drawing.Point(209, 0);
            this.lblTerminalInputUnit.Name = "lblTerminalInputUnit";
            this.lblTerminalInputUnit.Size = new System.Drawing.Size(87, 28);
            this.lblTerminalInputUnit.TabIndex = 9;
            this.lblTerminalInputUnit.Text = "[mm/m]";
            this.lblTerminalInputUnit.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // txtTerminalInput
            // 
            this.txtTerminalInput.AllowSpace = false;
            this.txtTerminalInput.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.txtTerminalInput.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtTerminalInput.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtTerminalInput.IsNumeric = true;
            this.txtTerminalInput.Location = new System.Drawing.Point(0, 0);
            this.txtTerminalInput.Margin = new System.Windows.Forms.Padding(5);
            this.txtTerminalInput.Name = "txtTerminalInput";
            this.txtTerminalInput.Size = new System.Drawing.Size(209, 28);
            this.txtTerminalInput.TabIndex = 10;
            this.txtTerminalInput.ValueCommitted += new System.EventHandler(this.txtTerminalInput_ValueCommitted);
            // 
            // UDeviceMonitor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblAngle);
            this.Controls.Add(this.lblDeviceType);
            this.Controls.Add(this.lblSerialNumber);
            this.Controls.Add(this.chtRealTimeData);
            this.Controls.Add(this.pnlTerminalInput);
            this.Name = "UDeviceMonitor";
            this.Size = new System.Drawing.Size(300, 93);
            this.Load += new System.EventHandler(this.UDeviceMonitor_Load);
            ((System.ComponentModel.ISupportInitialize)(this.chtRealTimeData)).EndInit();
            this.pnlTerminalInput.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private Calsaria.Mts.Controls.LabelMts lblSerialNumber;
        private System.Windows.Forms.DataVisualization.Charting.Chart chtRealTimeData;
        private Calsaria.Mts.Controls.LabelMts lblDeviceType;
        private Calsaria.Mts.Controls.LabelMts lblAngle;
        private System.Windows.Forms.Label lblTerminalInputUnit;
        private UTerminalInputTextBox txtTerminalInput;
        private Calsaria.Mts.Controls.PanelMts pnlTerminalInput;
    }
}
