using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Calsaria.Mts.App
{
    partial class FNewReportPreselection
    {
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FNewReportPreselection));
            this.optCreateNewEmptyReport = new System.Windows.Forms.RadioButton();
            this.optCreateReportBasedOnExisting = new System.Windows.Forms.RadioButton();
            this.cmdOK = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.grdReportConfigs = new Calsaria.Mts.Controls.DataGridViewMts();
            this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colOrientation = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colTotalPages = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.errProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdReportConfigs)).BeginInit();
            this.SuspendLayout();
            // 
            // helpProvider
            // 
            this.helpProvider.HelpNamespace = Calsaria.Mts.CHelp.GetHelpFileName();
            // 
            // optCreateNewEmptyReport
            // 
            this.optCreateNewEmptyReport.AutoSize = true;
            this.optCreateNewEmptyReport.Checked = true;
            this.optCreateNewEmptyReport.Location = new System.Drawing.Point(12, 12);
            this.optCreateNewEmptyReport.Name = "optCreateNewEmptyReport";
            this.optCreateNewEmptyReport.Size = new System.Drawing.Size(140, 17);
            this.optCreateNewEmptyReport.TabIndex = 0;
            this.optCreateNewEmptyReport.TabStop = true;
            this.optCreateNewEmptyReport.Text = "Create new empty report";
            this.optCreateNewEmptyReport.UseVisualStyleBackColor = true;
            this.optCreateNewEmptyReport.CheckedChanged += new System.EventHandler(this.optCreateNewEmptyReport_CheckedChanged);
            // 
            // optCreateReportBasedOnExisting
            // 
            this.optCreateReportBasedOnExisting.AutoSize = true;
            this.optCreateReportBasedOnExisting.Location = new System.Drawing.Point(12, 43);
            this.optCreateReportBasedOnExisting.Name = "optCreateReportBasedOnExisting";
            this.optCreateReportBasedOnExisting.Size = new System.Drawing.Size(201, 17);
            this.optCreateReportBasedOnExisting.TabIndex = 1;
            this.optCreateReportBasedOnExisting.Text = "Create report based on existing report";
            this.optCreateReportBasedOnExisting.UseVisualStyleBackColor = true;
            this.optCreateReportBasedOnExisting.CheckedChanged += new System.EventHandler(this.optCreateReportBasedOnExisting_CheckedChanged);
            // 
            // cmdOK
            // 
            this.cmdOK.Image = global::Calsaria.Mts.App.Properties.Resources.img_ok_24;
            this.cmdOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmdOK.Location = new System.Drawing.Point(212, 251);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(198, 34);
            this.cmdOK.TabIndex = 3;
            this.cmdOK.Text = "OK";
            this.cmdOK.UseVisualStyleBackColor = true;
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.Image = global::Calsaria.Mts.App.Properties.Resources.img_close_24;
            this.cmdCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmdCancel.Location = new System.Drawing.Point(12, 251);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(198, 34);
            this.cmdCancel.TabIndex = 4;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // grdReportConfigs
            // 
            this.grdReportConfigs.AllowUserToAddRows = false;
            this.grdReportConfigs.AllowUserToDeleteRows = false;
            this.grdReportConfigs.AllowUserToResizeRows = false;
            this.grdReportConfigs.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdReportConfigs.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colName,
            this.colOrientation,
            this.colTotalPages});
            this.grdReportConfigs.Enabled = false;
            this.grdReportConfigs.Location = new System.Drawing.Point(12, 66);
            this.grdReportConfigs.MultiSelect = false;
            this.grdReportConfigs.Name = "grdReportConfigs";
            this.grdReportConfigs.RowHeadersVisible = false;
            this.grdReportConfigs.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grdReportConfigs.Size = new System.Drawing.Size(398, 179);
            this.grdReportConfigs.TabIndex = 5;
            this.grdReportConfigs.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.grdReportConfigs_CellFormatting);
            this.grdReportConfigs.EnabledChanged += new System.EventHandler(this.grdReportConfigs_EnabledChanged);
            // 
            // colName
            // 
            this.colName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colName.DataPropertyName = "name";
            this.colName.HeaderText = "Name";
            this.colName.Name = "colName";
            this.colName.ReadOnly = true;
            // 
            // colOrientation
            // 
            this.colOrientation.DataPropertyName = "orientation";
            this.colOrientation.HeaderText = "Orientation";
            this.colOrientation.Name = "colOrientation";
            this.colOrientation.ReadOnly = true;
            // 
            // colTotalPages
            // 
            this.colTotalPages.DataPropertyName = "total_pages";
            this.colTotalPages.HeaderText = "Pages";
            this.colTotalPages.Name = "colTotalPages";
            this.colTotalPages.ReadOnly = true;
            // 
            // FNewReportPreselection
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(422, 290);
            this.ControlBox = false;
            this.Controls.Add(this.grdReportConfigs);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.optCreateReportBasedOnExisting);
            this.Controls.Add(this.optCreateNewEmptyReport);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FNewReportPreselection";
            this.helpProvider.SetShowHelp(this, true);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "New report";
            this.Load += new System.EventHandler(this.FNewReportPreselection_Load);
            this.Controls.SetChildIndex(this.optCreateNewEmptyReport, 0);
            this.Controls.SetChildIndex(this.optCreateReportBasedOnExisting, 0);
            this.Controls.SetChildIndex(this.cmdOK, 0);
            this.Controls.SetChildIndex(this.cmdCancel, 0);
            this.Controls.SetChildIndex(this.grdReportConfigs, 0);
            ((System.ComponentModel.ISupportInitialize)(this.errProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdReportConfigs)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
