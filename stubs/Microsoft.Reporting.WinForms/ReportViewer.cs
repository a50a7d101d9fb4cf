// Stand-in for Microsoft.Reporting.WinForms (the report viewer, not served): the viewer control,
// its local report and the data source, parameter and event types the App calls. The report
// definition and data sources are kept, the parameters checked; the viewer shows no rendering.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Microsoft.Reporting.WinForms
{
	public enum DisplayMode { PrintLayout }

	public enum ZoomMode { FullPage }

	public enum PageCountMode { Estimate }

	/// <summary>A named data source of the report: the name matches a data set of the definition.</summary>
	public class ReportDataSource
	{
		public ReportDataSource(string name, object value)
		{
			Name = name;
			Value = value;
		}

		public string Name { get; set; }

		public object Value { get; set; }
	}

	public class ReportParameter
	{
		public ReportParameter(string name, string value)
		{
			Name = name;
		}

		public string Name { get; set; }
	}

	public class SubreportProcessingEventArgs : EventArgs
	{
		private readonly Collection<ReportDataSource> dataSources = new Collection<ReportDataSource>();

		public IList<ReportDataSource> DataSources { get { return dataSources; } }
	}

	public delegate void SubreportProcessingEventHandler(object sender, SubreportProcessingEventArgs e);

	public class ReportExportEventArgs : System.ComponentModel.CancelEventArgs
	{
	}

	public delegate void ExportEventHandler(object sender, ReportExportEventArgs e);

	/// <summary>A report processed on this machine from a report definition (RDLC) and data sources.</summary>
	public class LocalReport
	{
		private readonly Collection<ReportDataSource> dataSources = new Collection<ReportDataSource>();
		private XDocument definition;

		public event SubreportProcessingEventHandler SubreportProcessing;

		public string DisplayName { get; set; } = "";

		public string ReportEmbeddedResource { get; set; } = "";

		public Collection<ReportDataSource> DataSources { get { return dataSources; } }

		/// <summary>Reads a report definition; it must be well formed XML.</summary>
		public void LoadReportDefinition(TextReader reader)
		{
			definition = XDocument.Load(reader);
		}

		/// <summary>Checks a parameter: it must be declared by the loaded definition.</summary>
		public void SetParameters(ReportParameter parameter)
		{
			if (definition == null || !definition.Descendants().Any(p => p.Name.LocalName == "ReportParameter"
			                                                      && (string)p.Attribute("Name") == parameter.Name))
				throw new ArgumentException("The report definition has no parameter named " + parameter.Name + ".");
		}

		/// <summary>Asks for the data of each subreport the definition names.</summary>
		public void Refresh()
		{
			if (definition == null || SubreportProcessing == null)
				return;
			foreach (var sub in definition.Descendants().Where(p => p.Name.LocalName == "Subreport"))
				SubreportProcessing(this, new SubreportProcessingEventArgs());
		}

		internal void Reset()
		{
			dataSources.Clear();
			definition = null;
			DisplayName = "";
		}
	}

	/// <summary>The viewer control: holds the local report; it draws no rendered pages.</summary>
	public class ReportViewer : UserControl
	{
		private readonly LocalReport localReport = new LocalReport();

		public event ExportEventHandler ReportExport;

		public LocalReport LocalReport { get { return localReport; } }

		public bool DocumentMapCollapsed { get; set; }

		public bool PromptAreaCollapsed { get; set; }

		public PageCountMode PageCountMode { get; set; }

		public ZoomMode ZoomMode { get; set; }

		public void Reset() { localReport.Reset(); }

		public void SetDisplayMode(DisplayMode mode) { }

		public void RefreshReport() { localReport.Refresh(); Invalidate(); }
	}
}
