// Stand-in for Microsoft.Reporting.WinForms (the report viewer, not served): the viewer control,
// its local report and the data source, parameter and event types the App calls. The report
// definition, data sources and parameters are kept and checked; the viewer shows no rendering.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Microsoft.Reporting.WinForms
{
	public enum DisplayMode { Normal, PrintLayout }

	public enum ZoomMode { Percent, FullPage, PageWidth }

	public enum PageCountMode { Estimate, Actual }

	/// <summary>A named data source of the report: the name matches a data set of the definition.</summary>
	public class ReportDataSource
	{
		public ReportDataSource() { }

		public ReportDataSource(string name, object value)
		{
			Name = name;
			Value = value;
		}

		public string Name { get; set; }

		public object Value { get; set; }
	}

	public class ReportDataSourceCollection : Collection<ReportDataSource>
	{
		public ReportDataSource this[string name]
		{
			get { return this.FirstOrDefault(p => p.Name == name); }
		}
	}

	public class ReportParameter
	{
		public ReportParameter(string name, string value)
		{
			Name = name;
			Values = new List<string> { value };
		}

		public string Name { get; set; }

		public List<string> Values { get; private set; }
	}

	public class SubreportProcessingEventArgs : EventArgs
	{
		private readonly ReportDataSourceCollection dataSources = new ReportDataSourceCollection();

		public SubreportProcessingEventArgs(string reportPath) { ReportPath = reportPath; }

		public string ReportPath { get; private set; }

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
		private readonly ReportDataSourceCollection dataSources = new ReportDataSourceCollection();
		private readonly Dictionary<string, ReportParameter> parameters = new Dictionary<string, ReportParameter>();
		private XDocument definition;

		public event SubreportProcessingEventHandler SubreportProcessing;

		public string DisplayName { get; set; } = "";

		public string ReportEmbeddedResource { get; set; } = "";

		public ReportDataSourceCollection DataSources { get { return dataSources; } }

		/// <summary>The report definition read last; null before LoadReportDefinition.</summary>
		public XDocument ReportDefinition { get { return definition; } }

		/// <summary>Reads a report definition; it must be well formed XML.</summary>
		public void LoadReportDefinition(TextReader reader)
		{
			definition = XDocument.Load(reader);
		}

		/// <summary>Names of the report parameters the definition declares.</summary>
		public IEnumerable<string> GetParameterNames()
		{
			if (definition == null)
				return Enumerable.Empty<string>();
			return definition.Descendants().Where(p => p.Name.LocalName == "ReportParameter")
			                 .Select(p => (string)p.Attribute("Name"));
		}

		/// <summary>Sets a parameter; it must be declared by the loaded definition.</summary>
		public void SetParameters(ReportParameter parameter)
		{
			SetParameters(new[] { parameter });
		}

		public void SetParameters(IEnumerable<ReportParameter> parameters)
		{
			var names = GetParameterNames().ToList();
			foreach (var p in parameters)
			{
				if (!names.Contains(p.Name))
					throw new ArgumentException("The report definition has no parameter named " + p.Name + ".");
				this.parameters[p.Name] = p;
			}
		}

		public ReportParameter GetParameter(string name)
		{
			ReportParameter p;
			return parameters.TryGetValue(name, out p) ? p : null;
		}

		/// <summary>Asks for the data of each subreport the definition names.</summary>
		public void Refresh()
		{
			if (definition == null || SubreportProcessing == null)
				return;
			foreach (var sub in definition.Descendants().Where(p => p.Name.LocalName == "Subreport"))
			{
				var name = sub.Elements().FirstOrDefault(p => p.Name.LocalName == "ReportName");
				SubreportProcessing(this, new SubreportProcessingEventArgs(name != null ? name.Value : ""));
			}
		}

		internal void Reset()
		{
			dataSources.Clear();
			parameters.Clear();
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

		public DisplayMode DisplayMode { get; private set; }

		public bool DocumentMapCollapsed { get; set; }

		public bool PromptAreaCollapsed { get; set; }

		public PageCountMode PageCountMode { get; set; }

		public ZoomMode ZoomMode { get; set; }

		public void Reset() { localReport.Reset(); }

		public void SetDisplayMode(DisplayMode mode) { DisplayMode = mode; }

		public void RefreshReport() { localReport.Refresh(); Invalidate(); }
	}
}
