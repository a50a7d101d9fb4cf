/*
 * Defines the trace configuration section: the minimum source level, the include and exclude
 * filter lists, and switches for method enter and leave lines. Each property reads and writes the
 * section's property bag by attribute name. The defaults are given as strings, which the
 * configuration system converts to each property's type.
 */
using System.Configuration;
using System.Diagnostics;
using System.Collections.Generic;
using System.Net.Sockets;
using System.ComponentModel;

namespace Calsaria.Mts
{
	public class CfgTraceSection : ConfigurationSection
	{
		/// <summary>
		/// Optional; defaults to Information.
		/// </summary>
		[ConfigurationProperty("source_levels", DefaultValue = "Information", IsRequired = false)]
		public SourceLevels TraceLevel
		{
			get { return (SourceLevels)this["source_levels"]; }
			set { this["source_levels"] = value; }
		}

		[ConfigurationProperty("include_filter", DefaultValue = "", IsRequired = false)]
		[TypeConverter(typeof(StringListTypeConverter))]
		public List<string> IncludeFilter
		{
			get { return (List<string>)this["include_filter"]; }
			set { this["include_filter"] = value; }
		}

		[ConfigurationProperty("exclude_filter", DefaultValue = "", IsRequired = false)]
		[TypeConverter(typeof(StringListTypeConverter))]
		public List<string> ExcludeFilter
		{
			get { return (List<string>)this["exclude_filter"]; }
			set { this["exclude_filter"] = value; }
		}

		[ConfigurationProperty("trace_start_method", DefaultValue = "true", IsRequired = false)]
		public bool TraceStartMethod {
			get { return (bool)this["trace_start_method"];  }
			set { this["trace_start_method"] = value; }
		}

		/// <summary>
		/// Off by default, so TraceStartMethod stores no start times and TraceEndMethod writes
		/// nothing unless this is set.
		/// </summary>
		[ConfigurationProperty("trace_end_method", DefaultValue = "false", IsRequired = false)]
		public bool TraceEndMethod {
			get { return (bool)this["trace_end_method"]; }
			set { this["trace_end_method"] = value; }
		}
	}// End of CfgTraceSection
}
