using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Data.SqlServerCe;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Calsaria.Mts.Database;
using Calsaria.Mts.Measurement;
using Xunit;

namespace Calsaria.Tests
{
	/// <summary>
	/// Measurement (007) below the screen: the figures of the delivered templates, the result of a
	/// line and of a surface under each assessment method, saving, loading and deleting, and the
	/// XML exchange file.
	/// </summary>
	public class MeasurementTests
	{
		/// <summary>
		/// A line of four steps of 0.1 m whose inclinometer readings rise 1, 2, -1 and 2 µm per
		/// step, so its points lie at the heights 0, 1, 3, 2, 4 µm.
		/// </summary>
		private static CFigure NewLine(CMeasurement objMeasurement)
		{
			CFigure fig = CFigure.Create(enmFigureType.Line, enmMeasurementDirection.PosZ, objMeasurement);
			fig.StepCountX = 4;
			fig.StepDistanceX = 0.1;
			fig.CreateFigure();
			objMeasurement.Figures.Add(fig);
			fig.Assessments.Add(new CAssessment("straightness", enmAssessmentType.Straightness, null) { ParentFigure = fig });

			double[] adblRise = { 1e-6, 2e-6, -1e-6, 2e-6 };
			CLine ln = fig.Lines[0];
			for (int i = 0; i < ln.Steps.Count; i++)
				foreach (CStepAngle sa in ln.Steps[i].StepAngles.Where(a => a.InclinationDirection == enmMeasurementDirection.PosZ))
					sa.MeasuredAngle = Math.Atan(adblRise[i] / ln.Steps[i].StepLength);
			return fig;
		}

		private static double Straightness(CFigure fig)
		{
			return fig.Assessments.Single(a => a.AssessmentType == enmAssessmentType.Straightness).AssessmentValues.Single().AssessmentValue;
		}

		// Worked out by hand for the heights 0, 1, 3, 2, 4 µm at 0 .. 0.4 m:
		// absolute: 4 - 0; end points (line 0 -> 4): residuals 0, 0, 1, -1, 0;
		// least squares: slope 9 µm/m, intercept 0.2 µm, residuals -0.2, -0.1, 1, -0.9, 0.2;
		// ISO 1101 minimum zone: slope 20/3 µm/m (through 0 and 2 at 0.3 m), residuals 0, 1/3, 5/3, 0, 4/3.
		// The result window reassesses a selected child figure under its own names of the methods.
		[Theory]
		[InlineData(enmAssessmentMethod.Absolute, 4.0, enmAssessmentMethod.AbsoluteAssessment)]
		[InlineData(enmAssessmentMethod.Endpoint, 2.0, enmAssessmentMethod.EndPointsAssessment)]
		[InlineData(enmAssessmentMethod.LinearRegression, 1.9, enmAssessmentMethod.LinearRegression)]
		[InlineData(enmAssessmentMethod.ISO1101, 5.0 / 3.0, enmAssessmentMethod.Isosetting1101)]
		public void StraightnessOfALineUnderEachAssessmentMethod(enmAssessmentMethod method, double dblExpectedMicrometre, enmAssessmentMethod resultWindowMethod)
		{
			CMeasurement objMeasurement = new CMeasurement();
			CFigure fig = NewLine(objMeasurement);

			objMeasurement.ToAssessment(method, enmAssessmentMode.Line);

			Assert.Equal(dblExpectedMicrometre * 1e-6, Straightness(fig), 9);

			// merged with another figure as the layout merges them, the line is a child figure;
			// selected in the result window, it is assessed again on its own
			new CFigComplexFigure(objMeasurement, new List<CFigure> { fig });
			Assert.True(fig.IsChildFigure);
			fig.CalculateAssessments(resultWindowMethod);
			Assert.Equal(dblExpectedMicrometre * 1e-6, Straightness(fig), 9);
		}

		/// <summary>
		/// A straightness of a line type that the figure lacks, such as the twist line of a plain
		/// line, gives no value and leaves the figure's other assessments to be calculated.
		/// </summary>
		[Fact]
		public void StraightnessOfALineTypeTheFigureLacksLeavesTheOtherAssessments()
		{
			CMeasurement objMeasurement = new CMeasurement();
			CFigure fig = NewLine(objMeasurement);
			CAssessment objTwist = new CAssessment("twist straightness", enmAssessmentType.Straightness, null) { ParentFigure = fig, LineType = enmLineType.TwistLine };
			fig.Assessments.Insert(0, objTwist);

			objMeasurement.ToAssessment(enmAssessmentMethod.Absolute, enmAssessmentMode.Line);

			Assert.Empty(objTwist.AssessmentValues);
			Assert.Equal(4e-6, fig.Assessments[1].AssessmentValues.Single().AssessmentValue, 9);
		}

		/// <summary>
		/// The result window hands its assessments the measurement once it is shown; their first
		/// page, added then, reports its measured line as the selected figure.
		/// </summary>
		[Fact]
		public void AssessmentsGivenTheMeasurementWhenShownReportTheFirstFigure()
		{
			CMeasurement objMeasurement = new CMeasurement();
			CFigure fig = NewLine(objMeasurement);
			objMeasurement.ToAssessment(enmAssessmentMethod.LinearRegression, enmAssessmentMode.Line);
			fig.IsMeasured = true;
			CFigure figSelected = null;
			using (Form frm = new Form())
			{
				UMeasurementAssessment objAssessments = new UMeasurementAssessment();
				objAssessments.SelectedFigureChanged += (s, f) => figSelected = f;
				frm.Controls.Add(objAssessments);
				frm.Show();
				objAssessments.Measurement = objMeasurement;
			}
			Assert.Same(fig, figSelected);
		}

		/// <summary>
		/// Two measured lines get a page each in the result window's assessments, and keep one
		/// page each, with its figure, when the assessments are shown again.
		/// </summary>
		[Fact]
		public void AssessmentsShownAgainKeepOnePagePerFigure()
		{
			CMeasurement objMeasurement = new CMeasurement();
			CFigure fig1 = NewLine(objMeasurement);
			CFigure fig2 = NewLine(objMeasurement);
			objMeasurement.ToAssessment(enmAssessmentMethod.LinearRegression, enmAssessmentMode.Line);
			fig1.IsMeasured = fig2.IsMeasured = true;
			using (Form frm = new Form())
			{
				UMeasurementAssessment objAssessments = new UMeasurementAssessment();
				frm.Controls.Add(objAssessments);
				frm.Show();
				objAssessments.Measurement = objMeasurement;
				objAssessments.ShowAssessment();
				TabControl tc = objAssessments.Controls.OfType<TabControl>().Single();
				Assert.Equal(new object[] { fig1, fig2 }, tc.TabPages.Cast<TabPage>().Select(p => p.Tag));
			}
		}

		/// <summary>
		/// A squareness of 2 + 2 steps of 0.1 m whose measured line, down Z, rises 1 µm and falls
		/// 1 µm again: its straightness in Y, between its end points, is that 1 µm.
		/// </summary>
		[Fact]
		public void SquarenessGivesTheStraightnessOfItsMeasuredLine()
		{
			CMeasurement objMeasurement = new CMeasurement();
			CFigure fig = CFigure.Create(enmFigureType.Squareness, enmMeasurementDirection.PosZ, enmReferenceLinePosition.XToYPlainTop, enmGuideWayType.Unknown, objMeasurement);
			fig.StepCountX = fig.StepCountZ = 2;
			fig.StepDistanceX = fig.StepDistanceZ = 0.1;
			fig.CreateFigure();
			objMeasurement.Figures.Add(fig);
			fig.Assessments.Add(new CAssessment("straightness", enmAssessmentType.Straightness, enmMeasurementDirection.PosY, null) { ParentFigure = fig });

			double[] adblRise = { 1e-6, -1e-6 };
			CLine ln = fig.Lines.Single(l => l.LineType == enmLineType.SecondLine);
			for (int i = 0; i < ln.Steps.Count; i++)
				foreach (CStepAngle sa in ln.Steps[i].StepAngles.Where(a => a.InclinationDirection == enmMeasurementDirection.PosX))
					sa.MeasuredAngle = Math.Atan(adblRise[i] / ln.Steps[i].StepLength);

			objMeasurement.ToAssessment(enmAssessmentMethod.Endpoint, enmAssessmentMode.Line);

			Assert.Equal(1e-6, Straightness(fig), 9);
		}

		// A grid of 2 x 2 steps of 0.1 m over a surface that rises 10 µm/m in X and has a bump
		// of 1 µm in its centre: absolute, the heights run from 0 to 2 µm (the far edge and the
		// bump); every fitted plane takes the rise away and leaves the bump, 1 µm (least squares
		// included: the tilt is exactly the rise and the centre lies 8/9 µm above, the border
		// 1/9 µm below the fitted plane). Under the norm that the main menu stores for DIN 876,
		// the flatness quality grades 1 µm over 0.2 m as "00"; absolute gives no grade.
		[Theory]
		[InlineData(enmAssessmentMethod.Absolute, 2.0)]
		[InlineData(enmAssessmentMethod.Endpoint, 1.0)]
		[InlineData(enmAssessmentMethod.LinearRegression, 1.0)]
		[InlineData(enmAssessmentMethod.ISO1101, 1.0)]
		public void FlatnessOfAGridUnderEachAssessmentMethod(enmAssessmentMethod method, double dblExpectedMicrometre)
		{
			CMeasurement objMeasurement = new CMeasurement();
			CFigure fig = CFigure.Create(enmFigureType.Grid, enmMeasurementDirection.PosZ, objMeasurement);
			fig.StepCountX = fig.StepCountY = 2;
			fig.StepDistanceX = fig.StepDistanceY = 0.1;
			fig.CreateFigure();
			objMeasurement.Figures.Add(fig);
			fig.Assessments.Add(new CAssessment("flatness", enmAssessmentType.Flatness, null));
			fig.Assessments.Add(new CAssessment("quality", enmAssessmentType.FlatnessQuality, null));
			Func<double, double, double> fnSurface = (x, y) => 10e-6 * x + (Math.Abs(x - 0.1) < 1e-9 && Math.Abs(y - 0.1) < 1e-9 ? 1e-6 : 0);
			foreach (CStep stp in fig.Lines.SelectMany(l => l.Steps))
				foreach (CStepAngle sa in stp.StepAngles.Where(a => a.InclinationDirection == enmMeasurementDirection.PosZ))
					sa.MeasuredAngle = Math.Atan((fnSurface(stp.Point2.X, stp.Point2.Y) - fnSurface(stp.Point1.X, stp.Point1.Y)) / stp.StepLength);

			// the DE entry of the main menu's quality norms, as the result window takes it over
			CMeasurement.FlatnessStandard = enmFlatnessStandard.DIN876_1979;
			try
			{
				objMeasurement.ToAssessment(method, enmAssessmentMode.Surface);
			}
			finally
			{
				CMeasurement.FlatnessStandard = enmFlatnessStandard.NotValid;
			}

			double dblFlatness = fig.Assessments.Single(a => a.AssessmentType == enmAssessmentType.Flatness).AssessmentValues.Single().AssessmentValue;
			Assert.Equal(dblExpectedMicrometre * 1e-6, dblFlatness, 9);
			List<CAssessmentValue> lstQuality = fig.Assessments.Single(a => a.AssessmentType == enmAssessmentType.FlatnessQuality).AssessmentValues;
			if (method == enmAssessmentMethod.Absolute)
				Assert.Empty(lstQuality);
			else
				Assert.Equal("00", lstQuality.Single().Tag);
		}

		/// <summary>
		/// Under BS 817 a plate is graded against the first size class at least as long as the
		/// plate. The grid above with a bump of 30 µm: 0.2 m long, it falls in the 250 mm class
		/// (3.5 µm), whose grade 3 ends at 28 µm, so it is out of tolerance.
		/// </summary>
		[Fact]
		public void FlatnessQualityUnderBs817IsOutOfToleranceBeyondGrade3OfTheSizeClass()
		{
			CMeasurement objMeasurement = new CMeasurement();
			CFigure fig = CFigure.Create(enmFigureType.Grid, enmMeasurementDirection.PosZ, objMeasurement);
			fig.StepCountX = fig.StepCountY = 2;
			fig.StepDistanceX = fig.StepDistanceY = 0.1;
			fig.CreateFigure();
			objMeasurement.Figures.Add(fig);
			fig.Assessments.Add(new CAssessment("quality", enmAssessmentType.FlatnessQuality, null));
			foreach (CStep stp in fig.Lines.SelectMany(l => l.Steps))
				foreach (CStepAngle sa in stp.StepAngles.Where(a => a.InclinationDirection == enmMeasurementDirection.PosZ))
					sa.MeasuredAngle = Math.Atan(((Math.Abs(stp.Point2.X - 0.1) < 1e-9 && Math.Abs(stp.Point2.Y - 0.1) < 1e-9 ? 30e-6 : 0)
						- (Math.Abs(stp.Point1.X - 0.1) < 1e-9 && Math.Abs(stp.Point1.Y - 0.1) < 1e-9 ? 30e-6 : 0)) / stp.StepLength);

			// the GB entry of the main menu's quality norms, shown as BS-817
			CMeasurement.FlatnessStandard = enmFlatnessStandard.GB_T22380_2008;
			try
			{
				objMeasurement.ToAssessment(enmAssessmentMethod.ISO1101, enmAssessmentMode.Surface);
			}
			finally
			{
				CMeasurement.FlatnessStandard = enmFlatnessStandard.NotValid;
			}

			Assert.Equal("--", fig.Assessments.Single(a => a.AssessmentType == enmAssessmentType.FlatnessQuality).AssessmentValues.Single().Tag);
		}

		/// <summary>
		/// The circle of a circle with twist lines lies around the figure's origin, its front left
		/// margin: radius 0.5 m and margins of 0.1 m put its first point at (0.6, 0.1).
		/// </summary>
		[Fact]
		public void CircleOfACircleWithTwistLiesAroundTheFiguresOrigin()
		{
			CFigure fig = CFigure.Create(enmFigureType.CircleWithTwist, enmMeasurementDirection.PosZ, new CMeasurement());
			fig.Radius = 0.5;
			fig.StepCountX = 8;
			fig.Margin = new CMargin(0.1, 0.1, 0.1, 0.1, 0, 0);
			fig.CreateFigure();

			CStep stp = fig.Lines.Single(l => l.LineType == enmLineType.CircleLine).Steps[0];
			Assert.Equal(0.6, stp.Point1.X, 9);
			Assert.Equal(0.1, stp.Point1.Y, 9);
		}

		/// <summary>
		/// The measurement overview driven through its own mouse handlers, as the screen drives it
		/// </summary>
		private class Overview : UMeasurementLayout2D
		{
			public void Drag(Point ptFrom, Point ptTo)
			{
				OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, ptFrom.X, ptFrom.Y, 0));
				OnMouseMove(new MouseEventArgs(MouseButtons.Left, 0, ptTo.X, ptTo.Y, 0));
				OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, ptTo.X, ptTo.Y, 0));
			}
		}

		[Fact]
		public void FiguresMergedWithTheOverviewsRubberBandGiveOneComplexFigureWithSteps()
		{
			CMeasurement objMeasurement = new CMeasurement();
			foreach (double dblY in new[] { 0.0, 0.2 })
			{
				CFigure fig = CFigure.Create(enmFigureType.Line, enmMeasurementDirection.PosZ, objMeasurement);
				fig.StepCountX = 4;
				fig.StepDistanceX = 0.1;
				fig.ObjectLocation.Y = dblY;
				fig.CreateFigure();
				objMeasurement.Figures.Add(fig);
			}
			using (Overview objOverview = new Overview { Margin = new Padding(80, 50, 10, 55), Size = new Size(600, 400) })
			{
				// what FMeasurementLayout waits for: the figures chosen, then the end of linking
				int intFiguresChosen = 0;
				bool blnCompleted = false;
				objOverview.FigureLinkChanged += (s, band) => { if (band != null) intFiguresChosen = band.Figures.Count; };
				objOverview.FigureLinkingCompleted += (s, e) => blnCompleted = true;
				objOverview.SetMeasurement(objMeasurement);
				objOverview.GetImage().Dispose();
				// the layout menu's Merge, then a band drawn over both figures
				objOverview.FigureLinkAction = enmRubberBandAction.MergeFigures;
				objOverview.Drag(new Point(1, 1), new Point(599, 399));

				Assert.Equal(2, intFiguresChosen);
				Assert.True(blnCompleted);
			}
			CFigure figComplex = objMeasurement.Figures.Single();
			Assert.Equal(enmFigureType.ComplexFigure, figComplex.FigureType);
			Assert.Equal(2, figComplex.ChildFigures.Count);
			Assert.All(figComplex.ChildFigures, c => Assert.Equal(4, c.Lines.SelectMany(l => l.Steps).Count()));
			// the complex figure is measured through the lines of its children
			Assert.Equal(8, figComplex.Lines.SelectMany(l => l.Steps).Count());
		}

		/// <summary>
		/// A measurement of the line with the description that saving asks for, saved as the
		/// result window saves it, without its questions
		/// </summary>
		private static CMeasurement NewSavedMeasurement(string strName)
		{
			Assert.True(new CDatabase().UpdateDatabase());
			// a new user as the user dialog adds one
			CUser objUser = new CUser { FirstName = "Ada", LastName = "User" + Guid.NewGuid().ToString("N").Substring(0, 8) };
			Assert.True(objUser.Save());
			CMeasurement objMeasurement = new CMeasurement();
			objMeasurement.User = objUser;
			objMeasurement.Name = strName;
			objMeasurement.Company = objMeasurement.Customer = objMeasurement.OrderNumber = "c";
			objMeasurement.MachineType = objMeasurement.SerialNumber = "m";
			NewLine(objMeasurement).ToAbsolute();
			Assert.True(objMeasurement.Save(false, false));
			return objMeasurement;
		}

		[Fact]
		public void MeasurementIsSavedLoadedAndDeleted()
		{
			// an error box of a save or load is closed and noted, so the test fails instead of waiting
			List<string> lstErrorBoxes = new List<string>();
			using System.Windows.Forms.Timer tmr = new System.Windows.Forms.Timer { Interval = 500 };
			tmr.Tick += (s, e) => Application.OpenForms.Cast<Form>().ToList().ForEach(frm => { lstErrorBoxes.Add(frm.Text); frm.Close(); });
			tmr.Start();
			CMeasurement objMeasurement = NewSavedMeasurement("saved line");
			int intID = objMeasurement.ID.Value;
			// the reversal value of the device, as reading the inclinations sets it on each step
			objMeasurement.Figures[0].Lines[0].Steps.ForEach(stp => stp.ReversalAngle = 1.5e-5);
			CDatabase db = new CDatabase();
			Assert.True(db.OpenConnection());

			// a Coplanarity 3 grids from the delivered templates, as the figure selector takes it,
			// written twice as the description dialog's OK and then Save write it
			DataRow drTemplate = db.GetDatabaseData("SELECT * FROM measurement_figures WHERE figure_template_name = @name AND id_measurement IS NULL AND id_parent_figure IS NULL",
				new List<SqlCeParameter> { new SqlCeParameter("@name", SqlDbType.NVarChar) { Value = "coplanarity_3_grids" } }, "measurement_figures").Rows[0];
			CFigure figCoplanarity = CFigure.Create(enmFigureType.ComplexFigure, objMeasurement, drTemplate, db.Connection).Clone(objMeasurement);
			figCoplanarity.CreateFigure();
			objMeasurement.Figures.Add(figCoplanarity);
			for (int i = 0; i < 2; i++)
			{
				objMeasurement.IsSaved = false;
				Assert.True(objMeasurement.Save(false, false));
			}

			// listed by the query FSavedMeasurementViewer.LoadMeasurementIntoGrid builds without a filter
			string strSQL = "SELECT DISTINCT measurements.id,measurements.name,measurements.description,measurements.company,measurements.customer,measurements.machine_type,measurements.serial_number,creation_date_time,order_number,"
				+ "measurements.date_time_begin,measurements.date_time_end,measurements.temperature_begin,measurements.temperature_end,measurements.temperature_top_begin,measurements.temperature_top_end,"
				+ "measurements.temperature_bottom_begin,measurements.temperature_bottom_end,measurements.dimension,measurements.material,measurements.condition,measurements.cost_centre,measurements.installation_site,"
				+ "measurements.certificate_number,measurements.humidity,measurements.humidity_begin,measurements.humidity_end,measurements.a1,measurements.a2,measurements.a3,measurements.a4,measurements.a5,"
				+ "measurements.a6,measurements.a7,measurements.a8,measurements.a9,measurements.is_completed,measurements.is_selected,(users.first_name + ' ' + users.last_name) as user_name FROM measurements "
				+ "INNER JOIN users ON users.id = measurements.id_user LEFT JOIN measurement_templates ON measurement_templates.id_measurement = measurements.id "
				+ "WHERE measurement_templates.id_measurement IS NULL ORDER BY id DESC ";
			DataRow drListed = db.GetDatabaseData(strSQL, new List<SqlCeParameter>(), "measurements").Rows.Cast<DataRow>().Single(dr => Convert.ToInt32(dr["id"]) == intID);
			db.Dispose();
			Assert.Equal("Ada " + objMeasurement.User.LastName, drListed["user_name"]);

			CMeasurement objLoaded = new CMeasurement();
			Assert.True(objLoaded.Load(intID));
			Assert.Equal("saved line", objLoaded.Name);
			Assert.Equal(4, objLoaded.Figures.Single(f => f.FigureType == enmFigureType.Line).Lines.Single().Steps.Count);
			Assert.All(objLoaded.Figures.Single(f => f.FigureType == enmFigureType.Line).Lines.Single().Steps, stp => Assert.Equal(1.5e-5, stp.ReversalAngle, 9));
			Func<CFigure, int[]> fnCounts = f => new[] { f.ChildFigures.Count, f.ChildFigures.SelectMany(c => c.Lines).Count(), f.ChildFigures.SelectMany(c => c.Lines).SelectMany(l => l.Steps).Count() };
			Assert.Equal(fnCounts(figCoplanarity), fnCounts(objLoaded.Figures.Single(f => f.FigureType == enmFigureType.ComplexFigure)));

			Assert.True(CMeasurement.Delete(intID));
			Assert.False(new CMeasurement().Load(intID));
			Assert.Empty(lstErrorBoxes);
		}

		[Fact]
		public void ExportedMeasurementIsReadBackFromTheExchangeFile()
		{
			CMeasurement objMeasurement = new CMeasurement();
			objMeasurement.Name = "exported line";
			CFigure fig = NewLine(objMeasurement);
			fig.ToAbsolute();
			// an assessment is written with its database id, which only a saved one has; the
			// figure's id becomes the reference of its children in the file
			fig.Assessments.Clear();
			fig.ID = 1;
			// scala positions as the figure's properties set them, one of its own for each axis
			fig.ScalaXPosition = enmScalaPosition.FrontRightBottom;
			fig.ScalaYPosition = enmScalaPosition.BehindLeftTop;
			fig.ScalaZPosition = enmScalaPosition.FrontLeftTop;

			// the file as ExportMeasurement writes it: root, bases, measurement
			string strFile = Path.Combine(Path.GetTempPath(), "measurement_" + Guid.NewGuid().ToString("N") + ".xml");
			using (XmlWriter xw = XmlWriter.Create(strFile))
			{
				xw.WriteStartDocument(true);
				xw.WriteStartElement("calsariaSPEC");
				xw.WriteStartElement("measurement_bases");
				xw.WriteEndElement();
				objMeasurement.WriteXml(xw);
				xw.WriteEndElement();
				xw.WriteEndDocument();
			}

			// read back as the import does: the schema check, then each figure of the file
			CImportExport objImport = new CImportExport();
			Assert.True(objImport.OpenXmlReader(strFile));
			XmlDocument doc = new XmlDocument();
			doc.Load(strFile);
			CMeasurement objImported = new CMeasurement();
			foreach (XmlNode xn in doc.SelectNodes("calsariaSPEC/measurement/measurement_figures/measurement_figure"))
				objImported.Figures.Add(CFigure.Create(xn, objImported));
			objImport.Dispose();

			CLine ln = objImported.Figures.Single().Lines.Single();
			Assert.Equal(enmFigureType.Line, objImported.Figures[0].FigureType);
			Assert.Equal(new[] { 0.0, 1e-6, 3e-6, 2e-6, 4e-6 }, ln.GetPoints().Select(p => Math.Round(p.Height.Z, 9)).ToArray());
			CFigure figImported = objImported.Figures[0];
			Assert.Equal(new[] { enmScalaPosition.FrontRightBottom, enmScalaPosition.BehindLeftTop, enmScalaPosition.FrontLeftTop },
				new[] { figImported.ScalaXPosition, figImported.ScalaYPosition, figImported.ScalaZPosition });
		}

		/// <summary>
		/// The twist lines of a circle with a twist star start on the points of its circle.
		/// </summary>
		[Fact]
		public void TwistLinesOfACircleWithTwistStarStartOnItsCircle()
		{
			CFigure fig = CFigure.Create(enmFigureType.CircleWithTwistWheel, enmMeasurementDirection.PosZ, new CMeasurement());
			fig.Radius = 0.5;
			fig.StepCountX = 8;
			fig.StepDistanceX = 0.2;
			fig.StepCountY = 2;
			fig.StepDistanceY = 0.05;
			fig.CreateFigure();

			List<CStep> lstCircle = fig.Lines.Single(l => l.LineType == enmLineType.CircleLine).Steps;
			List<CLine> lstTwist = fig.Lines.Where(l => l.LineType == enmLineType.TwistLine).ToList();
			Assert.Equal(8, lstTwist.Count);
			for (int i = 0; i < 8; i++)
			{
				Assert.Equal(lstCircle[i].Point1.X, lstTwist[i].Steps[0].Point1.X, 6);
				Assert.Equal(lstCircle[i].Point1.Y, lstTwist[i].Steps[0].Point1.Y, 6);
			}
		}

		/// <summary>
		/// The measuring beam proposal of a beam 1 m long measured in steps of 0.2 m opens on the
		/// 200 mm base, as the layout opens it; confirmed with its first proposal, it sets steps
		/// and margins that fill the beam's length.
		/// </summary>
		[Fact]
		public void MeasuringBeamProposalFillsTheBeamsLength()
		{
			Assert.True(new CDatabase().UpdateDatabase());
			CFigure fig = CFigure.Create(enmFigureType.MeasuringBeam, enmMeasurementDirection.PosZ, new CMeasurement());
			fig.ObjectLength = 1.0;
			fig.ObjectWidth = 0.1;
			fig.ObjectHeight = 0.1;
			fig.StepDistanceX = 0.2;
			fig.CreateFigure();
			using System.Windows.Forms.Timer tmr = new System.Windows.Forms.Timer { Interval = 200 };
			tmr.Tick += (s, e) =>
			{
				Form frm = Application.OpenForms.OfType<FMeasuringBeamProposal>().FirstOrDefault();
				if (frm == null) return;
				tmr.Stop();
				frm.Controls.Find("cmdOK", true).OfType<Button>().Single().PerformClick();
			};
			tmr.Start();
			fig.ShowProposalForm(null);
			Assert.Equal(0.195, fig.StepDistanceX, 6);
			Assert.Equal(1.0, fig.StepCountX * fig.StepDistanceX + fig.Margin.Left + fig.Margin.Right, 6);
		}

		/// <summary>
		/// The measuring beam proposal of a beam 150 mm long offers no steps on the 200 mm base,
		/// whose steps are longer than the beam; that base is chosen in the window without error.
		/// </summary>
		[Fact]
		public void MeasuringBeamProposalOffersNoStepsLongerThanTheBeam()
		{
			Assert.True(new CDatabase().UpdateDatabase());
			CFigure fig = CFigure.Create(enmFigureType.MeasuringBeam, enmMeasurementDirection.PosZ, new CMeasurement());
			fig.ObjectLength = fig.StepDistanceX = 0.15;
			fig.CreateFigure();
			Exception exChosen = null;
			int intProposals = -1;
			using System.Windows.Forms.Timer tmr = new System.Windows.Forms.Timer { Interval = 200 };
			tmr.Tick += (s, e) =>
			{
				Form frm = Application.OpenForms.OfType<FMeasuringBeamProposal>().FirstOrDefault();
				if (frm == null) return;
				tmr.Stop();
				DataGridView dgvBases = frm.Controls.Find("grdMeasurementBases", true).OfType<DataGridView>().Single();
				try { dgvBases.CurrentCell = dgvBases.Rows[2].Cells[0]; }
				catch (Exception ex) { exChosen = ex; }
				intProposals = frm.Controls.Find("grdProposalMeasuringBeam", true).OfType<DataGridView>().Single().Rows.Count;
				frm.Close();
			};
			tmr.Start();
			fig.ShowProposalForm(null);
			Assert.Null(exChosen);
			Assert.Equal(0, intProposals);
		}

		/// <summary>
		/// The measuring positions in Z of a line inclined in Z are the Z of its points: the
		/// start of each step and the end of the last one.
		/// </summary>
		[Fact]
		public void PositionsInZOfALineInclinedInZAreTheZOfItsPoints()
		{
			CFigure fig = CFigure.Create(enmFigureType.Line, enmMeasurementDirection.PosZ, new CMeasurement());
			fig.StepCountX = 2;
			fig.StepDistanceX = 0.1;
			fig.ObjectLocation.Z = 0.3;
			fig.CreateFigure();

			Assert.Equal(new[] { 0.3, 0.3, 0.3 }, fig.FigureHelper.GetArrayPointsZ());
		}

		/// <summary>
		/// A grid drawn centred in the layout, as the grid proposal shows it: each black mark of
		/// the transversal scale, drawn over the blue Y axis, lies on the row where the grid's
		/// points of that Y are drawn.
		/// </summary>
		[Fact]
		public void TransversalScaleMarksOfACentredFigureLieOnItsPoints()
		{
			// the preview figure as FGridProposalUJack.ShowProposalLayout builds it
			CFigure fig = new CFigGridUnionJack(null);
			fig.StepCountX = 4;
			fig.StepDistanceX = 0.1;
			fig.StepCountY = 1;
			fig.StepDistanceY = 0.1;
			fig.StepCountDiagonal = 2;
			fig.StepDistanceDiagonal = Math.Sqrt(0.17) / 2;
			fig.Margin.Left = fig.Margin.Right = fig.Margin.Back = fig.Margin.Front = 0.05;
			fig.UpdateFigure = false;
			fig.CreateFigure();
			using (UFigureLayout2D objLayout = new UFigureLayout2D { IsFigureCentered = true, Margin = new Padding(80, 50, 10, 55), Size = new Size(600, 600) })
			{
				objLayout.SetFigure(fig);
				using (Bitmap bmp = (Bitmap)objLayout.GetImage())
				using (Graphics g = Graphics.FromImage(bmp))
				{
					objLayout.SetTransformation(g);
					foreach (double dblY in fig.FigureHelper.GetDistinctPosY(false, false))
					{
						PointF[] apt = { new PointF(objLayout.Margin.Left, (float)(dblY * objLayout.ScaleFactor + objLayout.Margin.Top)) };
						g.Transform.TransformPoints(apt);
						Color clr = bmp.GetPixel(objLayout.Margin.Left - 11, (int)Math.Round(apt[0].Y));
						Assert.True(clr.A > 200 && clr.R < 100 && clr.G < 100 && clr.B < 100, "no mark at Y " + dblY + " (row " + apt[0].Y + ")");
					}
				}
			}
		}

		/// <summary>
		/// The figure layout driven through its own mouse and key handlers, as the screen drives it
		/// </summary>
		private class FigureLayout : UFigureLayout2D
		{
			public void Press(Point pt, MouseButtons button) => OnMouseDown(new MouseEventArgs(button, 1, pt.X, pt.Y, 0));

			public void Key(Keys key) => OnPreviewKeyDown(new PreviewKeyDownEventArgs(key));

			public void Release(Point pt) => OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, pt.X, pt.Y, 0));

			/// <summary> the context menu's Delete on a sub-figure </summary>
			public void Delete(CFigure fig) => DeleteChildFigure(fig);

			/// <summary> where a step point lies for the layout's hit test </summary>
			public Point At(CPoint3DEx pt) => new Point((int)Math.Round(pt.X * ScaleFactor + Margin.Left), (int)Math.Round(fltControlHeight - (pt.Y * ScaleFactor - Margin.Top)));
		}

		/// <summary>
		/// Clicks and keys on the figure layout before a figure is set, as the grid proposal
		/// leaves it when its preview is cleared, do nothing.
		/// </summary>
		[Fact]
		public void ClicksAndKeysOnTheFigureLayoutWithoutAFigureDoNothing()
		{
			using (FigureLayout objLayout = new FigureLayout { Size = new Size(600, 400) })
			{
				objLayout.SetFigure(null);
				objLayout.Press(new Point(100, 100), MouseButtons.Left);
				objLayout.Press(new Point(100, 100), MouseButtons.Right);
				objLayout.Key(Keys.Delete);
				objLayout.Key(Keys.Right);
			}
		}

		/// <summary>
		/// Three lines merged into one figure with linked points: A, C in line right of A sharing
		/// its end point, and B above A. A linked to B, then deleted, takes its link and the
		/// flatness that the link added with it, and leaves B and C.
		/// </summary>
		[Fact]
		public void SubFigureDeletedTakesItsLinksAndLeavesItsNeighbours()
		{
			CMeasurement objMeasurement = new CMeasurement();
			List<CFigure> lstLines = new List<CFigure>();
			foreach (string strName in new[] { "A", "B", "C" })
			{
				CFigure fig = CFigure.Create(enmFigureType.Line, enmMeasurementDirection.PosZ, objMeasurement);
				fig.FigureName = strName;
				fig.StepCountX = 2;
				fig.StepDistanceX = 0.1;
				fig.Margin = new CMargin(0, 0, 0, 0);
				fig.ObjectLocation.X = strName == "C" ? 0.2 : 0;
				fig.ObjectLocation.Y = strName == "B" ? 0.2 : 0;
				lstLines.Add(fig);
			}
			CFigure figComplex = new CFigComplexFigure(objMeasurement, lstLines);
			figComplex.ConnectPoints = true;
			figComplex.CreateFigure();
			objMeasurement.Figures.Add(figComplex);
			// the delete's question answered with Yes
			using System.Windows.Forms.Timer tmr = new System.Windows.Forms.Timer { Interval = 200 };
			tmr.Tick += (s, e) => Application.OpenForms.Cast<Form>().SelectMany(frm => frm.Controls.OfType<Button>()).Where(b => b.Text.Replace("&", "") == "Yes").ToList().ForEach(b => b.PerformClick());
			tmr.Start();
			using (FigureLayout objLayout = new FigureLayout { Margin = new Padding(80, 50, 10, 55), Size = new Size(600, 400) })
			{
				objLayout.SetFigure(figComplex);
				objLayout.GetImage().Dispose();
				objLayout.Press(objLayout.At(lstLines[0].Lines[0].Steps[0].Point1), MouseButtons.Left);
				objLayout.Release(objLayout.At(lstLines[1].Lines[0].Steps[0].Point1));
				Assert.Single(figComplex.ChildFigures, f => f.IsConnectionFigure);
				Assert.Contains(figComplex.Assessments, a => a.AssessmentType == enmAssessmentType.Flatness);

				objLayout.Delete(lstLines[0]);
			}
			Assert.Equal(new[] { "B", "C" }, figComplex.ChildFigures.Select(f => f.FigureName));
			Assert.DoesNotContain(figComplex.Assessments, a => a.AssessmentType == enmAssessmentType.Flatness);
			Assert.Equal(lstLines[1].Lines.Concat(lstLines[2].Lines), figComplex.Lines);
		}

		/// <summary>
		/// A rubber band dragged from above the front row of a grid to just below it takes out the
		/// steps on that row, and the rest of the grid stays one area.
		/// </summary>
		[Fact]
		public void RubberBandOverTheFrontRowOfAGridDisablesItsSteps()
		{
			CMeasurement objMeasurement = new CMeasurement();
			CFigure fig = CFigure.Create(enmFigureType.Grid, enmMeasurementDirection.PosZ, objMeasurement);
			fig.StepCountX = fig.StepCountY = 4;
			fig.StepDistanceX = fig.StepDistanceY = 0.1;
			fig.MeasurementBaseType = enmMeasurementBaseType.Calsaria;
			fig.CreateFigure();
			objMeasurement.Figures.Add(fig);
			// a refusal's message is closed, so that the test fails and does not wait
			using System.Windows.Forms.Timer tmr = new System.Windows.Forms.Timer { Interval = 200 };
			tmr.Tick += (s, e) => Application.OpenForms.Cast<Form>().ToList().ForEach(frm => frm.Close());
			tmr.Start();
			using (FigureLayout objLayout = new FigureLayout { Margin = new Padding(80, 50, 10, 55), Size = new Size(600, 400) })
			{
				objLayout.SetFigure(fig);
				objLayout.GetImage().Dispose();
				Point ptFirst = objLayout.At(new CPoint3DEx(0, 0, 0)), ptLast = objLayout.At(new CPoint3DEx(0.4, 0, 0));
				objLayout.Press(new Point(ptFirst.X - 6, ptFirst.Y - 6), MouseButtons.Left);
				objLayout.Release(new Point(ptLast.X + 6, ptLast.Y + 3));
			}
			List<CStep> lstSteps = fig.Lines.SelectMany(l => l.Steps).ToList();
			Assert.Equal(lstSteps.Where(s => s.Point1.Y == 0 || s.Point2.Y == 0), lstSteps.Where(s => s.IsDisabled));
		}
	}
}
