namespace Calsaria.Mts.App
{
    partial class UReportPrintDate
    {
		#region Vom Komponenten-Designer generierter Code

		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            this.lblDate = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblDate
            // 
            this.lblDate.BackColor = System.Drawing.Color.White;
            this.lblDate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblDate.Location = new System.Drawing.Point(1, 1);
            this.lblDate.Name = "lblDate";
            this.lblDate.Size = new System.Drawing.Size(172, 48);
            this.lblDate.TabIndex = 0;
            this.lblDate.Text = "01.01.2020";
            this.lblDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblDate.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblDate_MouseDown);
            // 
            // UReportPrintDate
            // 
            this.Controls.Add(this.lblDate);
            this.Name = "UReportPrintDate";
            this.ResumeLayout(false);

		}

		#endregion
		private System.Windows.Forms.Label lblDate;

    }
}
