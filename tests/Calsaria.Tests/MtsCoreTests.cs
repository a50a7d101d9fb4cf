/*
 * Checks that the trace include filter is saved to the shared config file as one semicolon-joined
 * attribute and read back as a list, and that tracing a caught exception logs the catching method.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Calsaria.Mts;
using Xunit;

// the parts keep their database connection and settings in static members, as the program (one
// user, one window at a time) does: the tests run one after another
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Calsaria.Tests
{
	public class MtsCoreTests
	{
		[Fact]
		public void TraceFilterListsAreSavedAsOneAttributeAndReadBack()
		{
			Config.Trace.IncludeFilter = new[] { "CDatabase", "CTrace" }.ToList();
			Config.Save();

			string strFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), Application.CompanyName, Application.ProductName, "config", "Calsaria.Mts.xml");
			Assert.Contains("include_filter=\"CDatabase;CTrace\"", File.ReadAllText(strFile));
			// The file is reopened through a mapped configuration rather than the in-memory
			// object, so the check proves the attribute parses back into a two-element list.
			Configuration objReread = ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap { ExeConfigFilename = strFile }, ConfigurationUserLevel.None);
			Assert.Equal(new[] { "CDatabase", "CTrace" }, ((CfgTraceSection)objReread.GetSection("trace")).IncludeFilter);
		}

		[Fact]
		public void TraceExceptionWritesWhereTheErrorWasCaught()
		{
			try { throw new InvalidOperationException("trace test failure"); }
			catch (Exception ex) { CTrace.TraceException(this, new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex)); }

			string strLogDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments) + "/", Application.CompanyName, Application.ProductName, "log");
			// Log files are opened with FileShare.ReadWrite so a file another writer still holds
			// open can be read, and the last matching line is taken.
			string strLine = Directory.GetFiles(strLogDir, "*.log", SearchOption.AllDirectories)
				.SelectMany(f => { using (var r = new StreamReader(new FileStream(f, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))) return r.ReadToEnd().Split('\n'); })
				.LastOrDefault(l => l.Contains("trace test failure"));
			Assert.NotNull(strLine);
			// The function named is this test, because MethodBase.GetCurrentMethod is evaluated
			// inside its catch block.
			Assert.Contains("Function:TraceExceptionWritesWhereTheErrorWasCaught", strLine);
		}
	}
}
