using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using System.Windows.Forms;
using Calsaria.Mts;
using Calsaria.Mts.App;
using Calsaria.Mts.Database;
using Calsaria.Mts.Devices;
using Calsaria.Mts.Measurement;
using Microsoft.Reporting.WinForms;
using System.Data;
using Calsaria.Support.Licence;
using Calsaria.Support.Units;
using Xunit;

namespace Calsaria.Tests
{
	/// <summary>
	/// The App (006) below the screen. Runs with the device tests, which share the bus and the
	/// devices configuration.
	/// </summary>
	[Collection("WYBUS_DEVICES")]
	public class AppTests
	{
		private static string NewDirectory()
		{
			string strDirectory = Path.Combine(Path.GetTempPath(), "calsaria_app_" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(strDirectory);
			return strDirectory;
		}

		[Fact]
		public void LicenceCheckTriesEveryProtectionAndStaysUnlicensed()
		{
			CLicence lic = new CLicence();
			lic.DeviceManager(new CMeasurementDeviceManager());
			bool blnChanged = false;
			lic.LicenceChanged += (s, e) => blnChanged = true;

			Assert.False(lic.CheckLicence(null, false));

			Assert.False(lic.IsValid);
			Assert.Empty(lic.LicencedFeatures);
			Assert.False(lic.IsFeatureSet(enmFigureAndFunctionGroups.BASIC));
			Assert.Equal(0u, lic.Features);
			// no device licence, no dongle: the last protection asked is CopyMinder
			Assert.IsType<CopyMinder>(lic.Licence);
			Assert.False(string.IsNullOrEmpty(lic.Licence.StatusMessage));
			Assert.Equal(ProtectionType.None, Calsaria.Mts.App.Config.GeneralSettings.ProtectionType);
			Assert.True(blnChanged);
		}

		[Fact]
		public void RestoreReplacesTheDatabaseByTheBackup()
		{
			string strDirectory = NewDirectory();
			string strDatabase = Path.Combine(strDirectory, "database", "calsariaSPEC.sdf");
			string strBackup = Path.Combine(strDirectory, "calsariaSPEC_20240131_141500.sdf");
			Directory.CreateDirectory(Path.GetDirectoryName(strDatabase));
			File.WriteAllText(strDatabase, "current");
			File.WriteAllText(strBackup, "backup");

			FRestoreDatabaseFromDrive.RestoreDatabase(strBackup, strDatabase);

			Assert.Equal("backup", File.ReadAllText(strDatabase));
		}
	
		/// <summary>
		/// The settings of the newest earlier version are found by the version in their file name;
		/// a renamed copy beside them is passed over.
		/// </summary>
		[Fact]
		public void MostRecentSettingsVersionPassesOverARenamedCopy()
		{
			string strDirectory = NewDirectory();
			File.WriteAllText(Path.Combine(strDirectory, "Calsaria.Mts.App_V2.6.0.0.xml"), "");
			File.WriteAllText(Path.Combine(strDirectory, "Calsaria.Mts.App_V2.6.0.0_old.xml"), "");

			Assert.Equal("2.6.0.0", Calsaria.Mts.App.Config.GetMostRecentVersion(strDirectory));
		}
	
		[Fact]
		public void SettingsAreSavedAndReadBack()
		{
			var general = Calsaria.Mts.App.Config.GeneralSettings;
			string strLanguage = general.Language, strFont = general.ReportFont;
			double dblScatter = Calsaria.Mts.Devices.Config.Measuring.ScatterLimit;
			TimeSpan tsTimeout = Calsaria.Mts.Devices.Config.Measuring.AutodetectStableValueTimeOut;
			var measurement = Calsaria.Mts.Measurement.Config.GeneralSettings;
			var unitLength = measurement.LengthUnit; var unitCsv = measurement.CsvLengthUnit;
			UnitFormatSettings fmtLength = measurement.LengthUnitFormat; enmFlatnessStandard norm = measurement.FlatnessStandard;
			try
			{
				general.Language = "de";
				general.ReportFont = "Arial";
				Calsaria.Mts.App.Config.Save();
				Calsaria.Mts.Devices.Config.Measuring.ScatterLimit = 0.0000042;
				Calsaria.Mts.Devices.Config.Measuring.AutodetectStableValueTimeOut = TimeSpan.FromSeconds(7);
				Calsaria.Mts.Devices.Config.Save();
				measurement.LengthUnit = LengthUnit.Micrometer;
				measurement.LengthUnitFormat = new UnitFormatSettings(1, 3);
				measurement.CsvLengthUnit = LengthUnit.Millimeter;
				measurement.FlatnessStandard = enmFlatnessStandard.DIN_876;
				Calsaria.Mts.Measurement.Config.Save();

				// the App's settings file holds the new values
				string strFile = (string)typeof(Calsaria.Mts.App.Config).GetField("strConfigFile", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
				XElement xeGeneral = XDocument.Load(strFile).Root.Element("general_settings");
				Assert.Equal("de", (string)xeGeneral.Attribute("language"));
				Assert.Equal("Arial", (string)xeGeneral.Attribute("report_font"));

				// the device settings come back from their file
				Calsaria.Mts.Devices.Config.Load();
				Assert.Equal(0.0000042, Calsaria.Mts.Devices.Config.Measuring.ScatterLimit, 12);
				Assert.Equal(TimeSpan.FromSeconds(7), Calsaria.Mts.Devices.Config.Measuring.AutodetectStableValueTimeOut);
				// so do units and formats, the CSV export unit and the quality norm
				Calsaria.Mts.Measurement.Config.Load();
				var measurementRead = Calsaria.Mts.Measurement.Config.GeneralSettings;
				Assert.Equal(LengthUnit.Micrometer, measurementRead.LengthUnit);
				Assert.Equal(3, measurementRead.LengthUnitFormat.TrailingDigits);
				Assert.Equal(LengthUnit.Millimeter, measurementRead.CsvLengthUnit);
				Assert.Equal(enmFlatnessStandard.DIN_876, measurementRead.FlatnessStandard);
			}
			finally
			{
				general.Language = strLanguage;
				general.ReportFont = strFont;
				Calsaria.Mts.App.Config.Save();
				Calsaria.Mts.Devices.Config.Measuring.ScatterLimit = dblScatter;
				Calsaria.Mts.Devices.Config.Measuring.AutodetectStableValueTimeOut = tsTimeout;
				Calsaria.Mts.Devices.Config.Save();
				measurement = Calsaria.Mts.Measurement.Config.GeneralSettings;
				measurement.LengthUnit = unitLength; measurement.CsvLengthUnit = unitCsv;
				measurement.LengthUnitFormat = fmtLength; measurement.FlatnessStandard = norm;
				Calsaria.Mts.Measurement.Config.Save();
			}
		}
	
		[Fact]
		public void BackupCopiesTheDatabaseUnderTheTimeOfTheBackup()
		{
			string strDirectory = NewDirectory();
			string strDatabase = Path.Combine(strDirectory, "calsariaSPEC.sdf");
			File.WriteAllText(strDatabase, "data");
			string strTarget = Path.Combine(strDirectory, "backups");

			string strBackup = FBackupDatabaseToDrive.BackupDatabase(strDatabase, strTarget, new DateTime(2024, 1, 31, 14, 15, 0));

			Assert.Equal(Path.Combine(strTarget, "calsariaSPEC_20240131_141500.sdf"), strBackup);
			Assert.Equal("data", File.ReadAllText(strBackup));
		}

		[Fact]
		public void ReportConfigsAreExportedAndImportedAsNewConfigs()
		{
			Assert.True(new CDatabase().UpdateDatabase());
			CReportConfig rcStandard = CReportConfig.GetReportConfigs().First(rc => rc.IsBuiltIn);
			string strFile = Path.Combine(NewDirectory(), "report_configs.xml");

			FReportConfigImportExporter.ExportReportConfigs(new[] { rcStandard }, strFile);
			var lstRead = FReportConfigImportExporter.ReadReportConfigs(strFile);
			Assert.Single(lstRead);
			Assert.Equal(new CReportConfig(rcStandard.ID.Value, true).ReportSections.Count, lstRead[0].ReportSections.Count);

			Assert.Equal(1, FReportConfigImportExporter.ImportReportConfigs(lstRead));

			// the copy is a new, editable config under a free name
			CReportConfig rcImported = CReportConfig.GetReportConfigs().Single(rc => rc.ID == lstRead[0].ID);
			Assert.NotEqual(rcStandard.ID, rcImported.ID);
			Assert.StartsWith(rcStandard.Name + " (", rcImported.Name);
			Assert.False(rcImported.IsBuiltIn);
			Assert.False(rcImported.IsReadOnly);
			// as the report designer deletes a config: on its own open connection
			Assert.True(rcImported.OpenConnection());
			Assert.True(rcImported.Delete());
		}
	
		/// <summary>
		/// The designer's property grid sorts the categories of each report element by their order,
		/// which must give a category text.
		/// </summary>
		[Fact]
		public void ReportElementPropertiesHaveTheirCategories()
		{
			foreach (Type t in new[] { typeof(UReportPictureLabel), typeof(UReportMeasurementGraphic), typeof(UReportMeasurementSettings), typeof(UReportMeasurementAssessments), typeof(UReportMeasurementDevices), typeof(UReportMeasurementValues) })
				foreach (PropertyDescriptor pd in TypeDescriptor.GetProperties(t))
					Assert.NotNull(pd.Category);
		}

		/// <summary>
		/// A print date element stored without alignment and format, as the designer shows it,
		/// gets the default format, which writes the year.
		/// </summary>
		[Fact]
		public void PrintDateStoredWithoutAlignmentAndFormatShowsTheYear()
		{
			UReportControl ctl = (UReportControl)Activator.CreateInstance(typeof(UReportControl).Assembly.GetType("Calsaria.Mts.App.UReportPrintDate"), true);
			CReportElement re = new CReportElement(enmReportElementType.PrintDate) { Alignment = 0, Format = "" };
			ctl.ReportElement = re;
			Assert.Equal("31.01.2024", new DateTime(2024, 1, 31).ToString(re.Format));
		}

		/// <summary>
		/// The printer's own steps without the 3D view: the data set from the schema resource and
		/// the layout of the report config filled for the measurement, loaded as the viewer loads it;
		/// for the built-in config of a database as delivered and for a config saved by the designer.
		/// </summary>
		[Fact]
		public void ReportIsBuiltFromAMeasurement()
		{
			string strFile = Path.Combine(NewDirectory(), "calsariaSPEC.sdf");
			CDatabase db = new CDatabase(strFile);
			Assert.True(db.UpdateDatabase());
			Assert.True(db.OpenConnection());
			int intBuiltIn = db.GetScalarInt("SELECT id FROM report_configs WHERE is_built_in = 1").Value;
			db.Dispose();
			CReportConfig rcBuiltIn = new CReportConfig { DatabasePath = strFile };
			Assert.True(rcBuiltIn.Load(intBuiltIn));

			// as the designer names, places (1 px = 1 mm) and saves its elements
			CReportConfig rcDesigned = new CReportConfig { DatabasePath = strFile, Name = "Designed", Orientation = System.Windows.Forms.Orientation.Vertical };
			rcDesigned.ReportName = "measurement_result_portrait";
			Func<UReportControl, string, int, int, CReportElement> place = (ctl, strName, intY, intHeight) =>
			{
				ctl.ReportElement = new CReportElement(1, ctl, 1);
				ctl.ScaleFactor = 1;
				ctl.Location = new System.Drawing.Point(0, intY);
				ctl.Size = new System.Drawing.Size(170, intHeight);
				ctl.ElementName = strName;
				return ctl.ReportElement;
			};
			CReportElement reDirection = place(new UReportPictureLabel(), "ReportLabel1", 2, 6);
			reDirection.TextContentType = enmReportTextContentType.UserDefinedValuesTexts;
			reDirection.TextPredefinedValue = enmReportPredefinedValue.MeasurementDirection;
			rcDesigned.ReportHeader.ReportElements.Add(reDirection);
			// a fixed text with the flatness norm, which this measurement has no assessment for
			CReportElement reNorm = place(new UReportPictureLabel(), "ReportLabel2", 10, 6);
			reNorm.Text = "Norm " + enmReportPredefinedValue.Flatness_Norm.ScriptExpression();
			rcDesigned.ReportHeader.ReportElements.Add(reNorm);
			rcDesigned.ReportBody.ReportElements.Add(place(new UReportMeasurementValues(), "MeasurementValues1", 0, 20));
			Assert.True(rcDesigned.Save());
			CReportConfig rcSaved = new CReportConfig { DatabasePath = strFile };
			Assert.True(rcSaved.Load(rcDesigned.ID.Value));

			CMeasurement objMeasurement = new CMeasurement();
			objMeasurement.Name = "Table 4";
			CFigure fig = CFigure.Create(enmFigureType.Line, enmMeasurementDirection.PosZ, objMeasurement);
			fig.StepCountX = 4;
			fig.StepDistanceX = 0.1;
			fig.CreateFigure();
			objMeasurement.Figures.Add(fig);
			objMeasurement.FocusFigure(fig);
			fig.Assessments.Add(new CAssessment("straightness", enmAssessmentType.Straightness, null));
			objMeasurement.ToAssessment(enmAssessmentMethod.Absolute, enmAssessmentMode.Line);

			foreach (CReportConfig rc in new[] { rcBuiltIn, rcSaved })
			{
				Type tPrinter = typeof(CReportConfig).Assembly.GetType("Calsaria.Mts.App.CReportPrinter");
				object objPrinter = Activator.CreateInstance(tPrinter, rc, true);
				BindingFlags bf = BindingFlags.NonPublic | BindingFlags.Instance;
				tPrinter.GetField("objMeasurement", bf).SetValue(objPrinter, objMeasurement);
				DataSet ds = (DataSet)tPrinter.GetMethod("GetMeasurementReportData", bf).Invoke(objPrinter, new object[] { objMeasurement, new byte[0], new byte[0] });
				string strDefinition = (string)tPrinter.GetMethod("GetReportDefinition", bf).Invoke(objPrinter, null);

				Assert.Equal("Table 4", ds.Tables["measurement_description"].Rows[0]["measurement_name_text"]);
				Assert.NotEmpty(ds.Tables["measurement_results"].Rows);
				Assert.NotEmpty(ds.Tables["measurement_values"].Rows);
				XElement xeReport = XDocument.Parse(strDefinition).Root;
				XNamespace ns = xeReport.Name.Namespace;
				// the body holds the table of the measurement's values
				Assert.Contains(xeReport.Element(ns + "Body").Descendants(ns + "DataSetName"), e => e.Value == "measurement_values");
				// every field the definition reads is declared in it and filled by the data set
				var lstFields = xeReport.Descendants(ns + "Field").Select(e => (string)e.Attribute("Name")).ToList();
				foreach (System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(strDefinition, @"Fields!(\w+)\.Value"))
				{
					Assert.Contains(m.Groups[1].Value, lstFields);
					Assert.Contains(ds.Tables.Cast<DataTable>(), t => t.Columns.Contains(m.Groups[1].Value));
				}
				Assert.Equal(XmlConvert.ToString(rc.LeftMargin) + "mm", xeReport.Element(ns + "Page").Element(ns + "LeftMargin").Value);
				// a placeholder that the measurement does not fill is printed blank
				Assert.DoesNotContain(enmReportPredefinedValue.Flatness_Norm.ScriptExpression(), xeReport.Value);
				LocalReport report = new LocalReport();
				report.LoadReportDefinition(new StringReader(strDefinition));
				report.SetParameters(new ReportParameter("prmPrintMeasurementValues", "True"));
			}
		}
	
		/// <summary>
		/// The menu's export of measurement description templates writes them under the program
		/// root; its import saves each one found there unless the same template exists.
		/// </summary>
		[Fact]
		public void DescriptionTemplatesAreExportedAndImported()
		{
			Assert.True(new CDatabase().UpdateDatabase());
			string strName = "tpl " + Guid.NewGuid().ToString("N").Substring(0, 8);
			CMeasurementDescriptionTemplate tpl = new CMeasurementDescriptionTemplate { Name = strName, Company = "ACME", MachineType = "Lathe" };
			Assert.True(tpl.Save());

			CMeasurementDescriptionTemplate tplSaved = CMeasurementDescriptionTemplate.GetAllMeasurementDescriptionTemplates().Single(t => t.Name == strName);
			StringWriter sw = new StringWriter();
			using (XmlWriter xw = XmlWriter.Create(sw))
			{
				xw.WriteStartElement("calsariaSPEC");
				xw.WriteStartElement("measurement_description_templates");
				tplSaved.WriteXml(xw);
				xw.WriteEndElement();
				xw.WriteEndElement();
			}
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(sw.ToString());
			Assert.True(tplSaved.Delete(tplSaved.ID));

			new CImportExport().ImportMeasurementDescriptionTemplates(doc);
			// a template that is already there is not imported twice
			new CImportExport().ImportMeasurementDescriptionTemplates(doc);

			CMeasurementDescriptionTemplate tplImported = CMeasurementDescriptionTemplate.GetAllMeasurementDescriptionTemplates().Single(t => t.Name == strName);
			Assert.Equal("Lathe", tplImported.MachineType);
			Assert.Equal("ACME", tplImported.Company);
		}

		/// <summary>The figure the property grid edits, as its grid entry hands it to an editor</summary>
		private class CFigureContext : ITypeDescriptorContext
		{
			public CFigure Figure;
			public string Property = "ShowGridProposal";
			public object Instance { get { return Figure; } }
			public IContainer Container { get { return null; } }
			public PropertyDescriptor PropertyDescriptor { get { return TypeDescriptor.GetProperties(Figure)[Property]; } }
			public bool OnComponentChanging() { return true; }
			public void OnComponentChanged() { }
			public object GetService(Type t) { return null; }
		}

		/// <summary>
		/// A step distance typed into the layout's property grid in the measurement's length unit
		/// is stored in metres: 10 in as 0.254 m, 250 mm as 0.25 m.
		/// </summary>
		[Fact]
		public void StepDistanceTypedInTheLengthUnitIsStoredInMetres()
		{
			CFigure fig = CFigure.Create(enmFigureType.Grid, enmMeasurementDirection.PosZ, new CMeasurement());
			CFigureContext ctx = new CFigureContext { Figure = fig, Property = "StepDistanceY" };
			TypeConverter tc = ctx.PropertyDescriptor.Converter;
			LengthUnit unit = CMeasurement.LengthUnit;
			try
			{
				CMeasurement.LengthUnit = LengthUnit.Inch;
				Assert.Equal(0.254, (double)tc.ConvertFrom(ctx, null, "10"), 9);
				CMeasurement.LengthUnit = LengthUnit.Millimeter;
				Assert.Equal(0.25, (double)tc.ConvertFrom(ctx, null, "250"), 9);
			}
			finally
			{
				CMeasurement.LengthUnit = unit;
			}
		}

		/// <summary>
		/// The layout's property grid opens the grid proposal of a grid of 1 m x 0.6 m measured in
		/// 10 x 6 steps of 0.1 m; the longest proposals, 12 and 7 steps, are chosen and confirmed.
		/// </summary>
		[Fact]
		public void GridProposalRebuildsTheFigureWithTheChosenSteps()
		{
			CMeasurement objMeasurement = new CMeasurement();
			CFigure fig = CFigure.Create(enmFigureType.Grid, enmMeasurementDirection.PosZ, objMeasurement);
			fig.StepCountX = 10; fig.StepCountY = 6;
			fig.StepDistanceX = fig.StepDistanceY = 0.1;
			fig.ObjectLength = 1.0; fig.ObjectWidth = 0.6;
			fig.CreateFigure();
			objMeasurement.Figures.Add(fig);
			string strValue = fig.ShowGridProposal;

			System.Windows.Forms.Timer tmr = new System.Windows.Forms.Timer { Interval = 200 };
			tmr.Tick += (s, e) =>
			{
				FGridProposal frm = Application.OpenForms.OfType<FGridProposal>().FirstOrDefault();
				if (frm == null) return;
				tmr.Stop();
				foreach (DataGridView dgv in frm.Controls.OfType<DataGridView>())
					dgv.CurrentCell = dgv.Rows[dgv.Rows.Count - 1].Cells[0];
				frm.AcceptButton.PerformClick();
			};
			tmr.Start();
			object objValue = new CGridProposalTypeEditor().EditValue(new CFigureContext { Figure = fig }, null, strValue);
			tmr.Dispose();

			// 8 lines of 12 steps along X, 13 lines of 7 steps along Y
			Assert.Equal(8, fig.Lines.Count(l => l.StepCount == 12));
			Assert.Equal(13, fig.Lines.Count(l => l.StepCount == 7));
			Assert.Equal(21, fig.Lines.Count);
			// the grid commits only a value that is not the one it handed over
			Assert.NotSame(strValue, objValue);
		}

		/// <summary>
		/// The property grid opens the U-Jack grid proposal of a 1 m x 0.8 m plate; the Flex 70-270
		/// base is chosen in the window, whose preview then lies on its edge and is drawn with no
		/// error box; the window stays open with its rows, and its OK builds the chosen grid.
		/// </summary>
		[Fact]
		public void UJackProposalOnTheFlexBaseBuildsTheChosenGrid()
		{
			Assert.True(new CDatabase().UpdateDatabase());
			CMeasurement objMeasurement = new CMeasurement();
			CFigure fig = CFigure.Create(enmFigureType.GridUnionJack, enmMeasurementDirection.PosZ, objMeasurement);
			fig.ObjectLength = 1.0; fig.ObjectWidth = 0.8;
			fig.CreateFigure();
			objMeasurement.Figures.Add(fig);

			// the base is chosen in the window; its preview is drawn, and an error box of its paint is noted and closed
			List<string> lstErrorBoxes = new List<string>();
			int intTicks = 0;
			using System.Windows.Forms.Timer tmr = new System.Windows.Forms.Timer { Interval = 200 };
			tmr.Tick += (s, e) =>
			{
				Application.OpenForms.OfType<FException>().ToList().ForEach(frmBox => { lstErrorBoxes.Add(frmBox.Text); frmBox.Close(); });
				FGridProposalUjack frm = Application.OpenForms.OfType<FGridProposalUjack>().FirstOrDefault();
				if (frm == null) return;
				if (intTicks++ == 0)
					frm.BeginInvoke(new Action(() => frm.Controls.Find("cmdBaseFlex_70_270", true).OfType<RadioButton>().Single().Checked = true));
				else if (intTicks == 5)
					frm.Controls.Find("cmdOK", true).OfType<Button>().Single().PerformClick();
			};
			tmr.Start();
			new CGridProposalTypeEditor().EditValue(new CFigureContext { Figure = fig }, null, fig.ShowGridProposal);

			Assert.Empty(lstErrorBoxes);
			Assert.Equal(enmMeasurementBaseType.Flex_70_270, fig.MeasurementBaseType);
			// the last rows are chosen: 14 steps along X, 10 along Y, 16 on each diagonal
			Assert.Equal(new[] { 14, 10, 16 }, new int[] { fig.StepCountX, fig.StepCountY, fig.StepCountDiagonal });
			Assert.Equal(8, fig.Lines.Count);
		}

		/// <summary>
		/// The property grid shows a wobble's start position with a degree sign and its tolerance
		/// with the angle unit; committed unchanged, the shown text is read back as the same value.
		/// </summary>
		[Fact]
		public void WobbleAnglesShownInThePropertyGridAreReadBack()
		{
			CFigure fig = CFigure.Create(enmFigureType.Wobble, enmMeasurementDirection.PosZ, new CMeasurement());
			fig.StartPosition = 45;
			fig.Tolerance = 0.5;
			foreach (string strProperty in new[] { "StartPosition", "Tolerance" })
			{
				CFigureContext objContext = new CFigureContext { Figure = fig, Property = strProperty };
				TypeConverter objConverter = objContext.PropertyDescriptor.Converter;
				object objValue = objContext.PropertyDescriptor.GetValue(fig);
				string strShown = objConverter.ConvertToString(objContext, objValue);
				Assert.Equal(objValue, objConverter.ConvertFrom(objContext, null, strShown));
			}
		}

		/// <summary>The property grid's drop-down, closed again at once; it keeps the control shown</summary>
		private class CDropDown : IServiceProvider, System.Windows.Forms.Design.IWindowsFormsEditorService
		{
			public Control Shown;
			public object GetService(Type t) { return this; }
			public void DropDownControl(Control ctl) { Shown = ctl; }
			public void CloseDropDown() { }
			public DialogResult ShowDialog(Form frm) { return DialogResult.None; }
		}

		/// <summary>The step count drop-down of a circle of 12 steps opens on 12 and, closed, keeps it.</summary>
		[Fact]
		public void CircleStepsDropDownKeepsTheStepCount()
		{
			CFigure fig = CFigure.Create(enmFigureType.Circle, enmMeasurementDirection.PosZ, new CMeasurement());
			fig.StepCountX = 12;
			Assert.Equal((short)12, new CCircleStepsTypeEditor().EditValue(new CFigureContext { Figure = fig }, new CDropDown(), fig.StepCountX));
		}

		/// <summary>The change of location drop-down of an SCS angle measured in two positions, closed, keeps two.</summary>
		[Fact]
		public void ChangeOfLocationDropDownKeepsTheFiguresValue()
		{
			CFigure fig = CFigure.Create(enmFigureType.AngleCalsariaSCS, enmMeasurementDirection.PosZ, new CMeasurement());
			fig.ChangeOfLocation = enmAngleCalsariaSCSChangeOfLocation.AngleSCS_2_MeasuringPositions;
			Assert.Equal(enmAngleCalsariaSCSChangeOfLocation.AngleSCS_2_MeasuringPositions, new CChangeOfLocationEditor().EditValue(new CFigureContext { Figure = fig }, new CDropDown(), fig.ChangeOfLocation));
		}

		/// <summary>
		/// The location drop-down shows the figure's location in the configured length unit and
		/// names that unit: 0.254 m as 10 in.
		/// </summary>
		[Fact]
		public void LocationDropDownNamesTheConfiguredLengthUnit()
		{
			CFigure fig = CFigure.Create(enmFigureType.Line, enmMeasurementDirection.PosZ, new CMeasurement());
			fig.ObjectLocation.X = 0.254;
			Calsaria.Support.Units.LengthUnit luOld = Calsaria.Mts.Measurement.Config.GeneralSettings.LengthUnit;
			Calsaria.Mts.Measurement.Config.GeneralSettings.LengthUnit = Calsaria.Support.Units.LengthUnit.Inch;
			try
			{
				CDropDown objDropDown = new CDropDown();
				new CLocationTypeEditor().EditValue(new CFigureContext { Figure = fig }, objDropDown, fig.ObjectLocation);
				Assert.Equal(10m, ((NumericUpDown)objDropDown.Shown.Controls["nudX"]).Value);
				Assert.All(new[] { "lblUnitX", "lblUnitY", "lblUnitZ" }, strName => Assert.Equal("in", objDropDown.Shown.Controls[strName].Text));
			}
			finally
			{
				Calsaria.Mts.Measurement.Config.GeneralSettings.LengthUnit = luOld;
			}
		}

		/// <summary>The description window's edit button hands the chosen user to the user dialog.</summary>
		[Fact]
		public void EditedUserIsReadBackWithItsNewName()
		{
			Assert.True(new CDatabase().UpdateDatabase());
			string strLastName = "User" + Guid.NewGuid().ToString("N").Substring(0, 8);
			CUser objUser = new CUser { FirstName = "Ada", LastName = strLastName };
			Assert.True(objUser.Save());

			using (FUserNewEdit frm = new FUserNewEdit(new CUser(objUser.ID.Value)))
			{
				frm.Show();
				frm.Controls.OfType<TextBox>().First().Text = "Grace";
				frm.AcceptButton.PerformClick();
				Assert.Equal(DialogResult.OK, frm.DialogResult);
			}

			CUser objRead = new CUser(objUser.ID.Value);
			Assert.Equal("Grace", objRead.FirstName);
			Assert.Equal(strLastName, objRead.LastName);
		}

		/// <summary>
		/// The figure selector, with the basic figures licensed in the licence state it reads,
		/// offers every delivered template; each figure picked from it has its steps and its
		/// assessments.
		/// </summary>
		[Fact]
		public void FigureSelectorGivesAFigureWithItsAssessmentsFromEachDeliveredTemplate()
		{
			Assert.True(new CDatabase().UpdateDatabase());
			CLicence lic = (CLicence)typeof(FMeasurementFigureSelector).Assembly.GetType("Calsaria.Mts.App.Program").GetField("lic").GetValue(null);
			List<enmFigureAndFunctionGroups> lstLicenced = lic.LicencedFeatures;
			lic.LicencedFeatures = new List<enmFigureAndFunctionGroups> { enmFigureAndFunctionGroups.BASIC };
			List<CFigure> lstFigures;
			try
			{
				using (FMeasurementFigureSelector frm = new FMeasurementFigureSelector(new CMeasurement()))
				{
					// every figure offered is picked, and OK takes the picked ones
					List<ListView> lstViews = CMts.GetAllControlsOfType(frm, typeof(ListView)).Cast<ListView>().ToList();
					foreach (ListView lv in lstViews)
					{
						// a list view keeps a picked item once it has its window, as on the shown form
						Assert.NotEqual(IntPtr.Zero, lv.Handle);
						foreach (ListViewItem lvi in lv.Items)
							lvi.Selected = true;
					}
					Assert.Equal(30, lstViews.Sum(lv => lv.SelectedItems.Count));
					Assert.True((bool)typeof(FMeasurementFigureSelector).GetMethod("SelectFigures", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(frm, null));
					lstFigures = frm.SelectedFigures;
				}
			}
			finally
			{
				lic.LicencedFeatures = lstLicenced;
			}

			foreach (CFigure fig in lstFigures)
			{
				Assert.True(fig.Lines.Concat(fig.ChildFigures.SelectMany(c => c.Lines)).SelectMany(l => l.Steps).Any(), fig.FigureName + " has no steps");
				Assert.True(fig.Assessments.Any(), fig.FigureName + " has no assessments");
			}
			enmFigureType[] aFamilies = { enmFigureType.Line, enmFigureType.LineWithTwist, enmFigureType.PitchAndRoll, enmFigureType.MeasuringBeamWithFixedSupportPoints, enmFigureType.Grid, enmFigureType.GridUnionJack,
				enmFigureType.Circle, enmFigureType.CircleWithTwist, enmFigureType.Squareness, enmFigureType.AngleCalsariaSCS, enmFigureType.GuideWay, enmFigureType.ComplexFigure };
			Assert.Equal(aFamilies.OrderBy(t => t), lstFigures.Select(f => f.FigureType).Distinct().OrderBy(t => t));
		}

		/// <summary>A fixed report text with the placeholder of the reference device X on face F2 gets that device's name.</summary>
		[Fact]
		public void ReferenceDeviceXOnFaceF2IsFilledIntoTheReportText()
		{
			CReportConfig rc = new CReportConfig { ReportName = "measurement_result_portrait" };
			CReportElement re = new CReportElement(enmReportElementType.PictureLabel) { ElementName = "ReportLabel1", Text = "F2: <%reference_device_x_f2%>" };
			rc.ReportHeader.ReportElements.Add(re);
			CMeasurement objMeasurement = new CMeasurement();
			CFigure fig = CFigure.Create(enmFigureType.Line, enmMeasurementDirection.PosZ, objMeasurement);
			// the F2 reference device in X, as the device list looks it up (reference role, X, tilt Y, face F2)
			fig.FigureDevices.Add(new CFigureDevice(new CMeasurementDevice { Name = "Level F2" }, false, enmMeasurementDirection.X, enmMeasurementDirection.PosY, false, false, true));
			objMeasurement.Figures.Add(fig);

			Type tPrinter = typeof(CReportConfig).Assembly.GetType("Calsaria.Mts.App.CReportPrinter");
			object objPrinter = Activator.CreateInstance(tPrinter, rc, true);
			BindingFlags bf = BindingFlags.NonPublic | BindingFlags.Instance;
			tPrinter.GetField("objMeasurement", bf).SetValue(objPrinter, objMeasurement);
			tPrinter.GetMethod("GetReportDefinition", bf).Invoke(objPrinter, null);
			Assert.Equal("F2: Level F2", re.Text);
		}

		/// <summary>
		/// The report designer's device table sizes its columns from the element's font: changed
		/// to a larger font, the image column is 1.5 times the new row height.
		/// </summary>
		[Fact]
		public void DeviceTableColumnsFollowTheElementsNewFont()
		{
			UReportMeasurementDevices ctl = new UReportMeasurementDevices();
			ctl.ReportElement = new CReportElement(1, ctl, 1);
			ctl.ScaleFactor = 4;
			ctl.Font = new System.Drawing.Font("Arial", 20);
			DataGridView grd = ctl.Controls.Find("grdMeasurementAssessments", true).OfType<DataGridView>().Single();
			Assert.Equal(Convert.ToInt32(grd.RowTemplate.Height * 1.5), grd.Columns["colDeviceImage"].Width);
		}
	}
}
