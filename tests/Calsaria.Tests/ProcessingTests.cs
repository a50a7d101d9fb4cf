using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Calsaria.Mts.Controls;
using Calsaria.Mts.Database;
using Calsaria.Mts.Devices;
using Calsaria.Mts.Measurement;
using Xunit;
using DevicesConfig = Calsaria.Mts.Devices.Config;

namespace Calsaria.Tests
{
	/// <summary>
	/// The measurement process (007 CMeasurementProcessor) with a device of the bus stand-in, the
	/// averaged assessment of pitch and roll, and the exchange file of templates and measurements.
	/// </summary>
	[Collection("WYBUS_DEVICES")]
	public class ProcessingTests
	{
		[Fact]
		public void MeasurementIsProcessedStepByStepFromTheDeviceReadings()
		{
			// one inclinometer that reads 20 µrad in every sample
			string strDeviceFile = Path.GetTempFileName();
			File.WriteAllText(strDeviceFile, "5 ; Zeromatic21 ; 67890-002 ; 0.000020 ; usb://1\n");
			Environment.SetEnvironmentVariable("WYBUS_DEVICES", strDeviceFile);
			DevicesConfig.Load(Path.Combine(Path.GetTempPath(), "ProcessingTests_" + Guid.NewGuid().ToString("N") + ".xml"));
			DevicesConfig.WyBus.SerialPorts = new List<string> { "usb://1" };
			DevicesConfig.WyBus.InterfaceFreeDevices = new List<enmCalsariaDeviceType> { enmCalsariaDeviceType.Zeromatic21 };
			CMeasurementDeviceManager objManager = new CMeasurementDeviceManager();
			objManager.WriteStartDocumentAndRoot(objManager.KnownDevicesFileName);
			ManualResetEvent evtSearched = new ManualResetEvent(false);
			objManager.SearchingDevicesCompleted += (s, lst) => evtSearched.Set();
			objManager.SearchDevices(false);
			Assert.True(evtSearched.WaitOne(TimeSpan.FromSeconds(30)));
			CMeasurementDevice objDevice = objManager.AvailableMeasurementDevices.Single();

			// a line of three steps of 0.1 m measured with it, as the layout hands it to the process
			CMeasurement objMeasurement = new CMeasurement(objManager);
			CFigure fig = CFigure.Create(enmFigureType.Line, enmMeasurementDirection.PosZ, objMeasurement);
			fig.StepCountX = 3;
			fig.StepDistanceX = 0.1;
			fig.CreateFigure();
			objMeasurement.Figures.Add(fig);
			fig.FigureDevices.Add(objDevice, true, enmMeasurementDirection.PosX, enmMeasurementDirection.PosZ);
			objManager.SelectDevices(new List<CMeasurementDevice> { objDevice }, new List<string>());

			using (FormMts frm = new FormMts())
			{
				// the process window's place: Invoke needs a form with a handle
				frm.CreateControl();
				IntPtr h = frm.Handle;
				objMeasurement.ParentForm = frm;
				CMeasurementProcessor objProcessor = new CMeasurementProcessor(objMeasurement);
				try
				{
					Assert.True(objProcessor.StartMeasurement());

					// the device falls silent: no value within the wait, so the failure dialog asks;
					// "Repeat" reconnects the devices and has the step measured again
					DevicesConfig.Measuring.AutodetectStableValueTimeOut = TimeSpan.FromSeconds(3);
					objManager.StopSampling();
					int intAsked = 0;
					using (System.Windows.Forms.Timer tmr = new System.Windows.Forms.Timer { Interval = 200 })
					{
						tmr.Tick += (s, e) =>
						{
							foreach (FMeasurementFailed frmFailed in Application.OpenForms.OfType<FMeasurementFailed>().Where(f => f.Visible).ToList())
							{
								intAsked++;
								((Button)frmFailed.Controls.Find("cmdRepeat", true).Single()).PerformClick();
							}
						};
						tmr.Start();
						objProcessor.MeasureStep();
					}
					Assert.Equal(1, intAsked);
					Assert.Equal(enmMeasurementState.StepReadyForMeasuring, objMeasurement.MeasurementState);
					Assert.True(objManager.IsSampling);

					// as the Return key does in the process window: measure, then commit
					int intSteps = 0;
					while (!objMeasurement.IsCompleted && intSteps++ < 10)
					{
						objProcessor.MeasureStep();
						Assert.Equal(enmMeasurementState.StepMeasured, objMeasurement.MeasurementState);
						objProcessor.CommitStep();
					}
					Assert.True(objMeasurement.IsCompleted);
				}
				finally
				{
					// as the process window does when it closes
					objProcessor.Dispose();
					objManager.StopSampling();
					Environment.SetEnvironmentVariable("WYBUS_DEVICES", null);
					File.Delete(strDeviceFile);
				}
			}

			// each step of 0.1 m rises 0.1 m * tan(20 µrad) = 2 µm; the line's points 0, 2, 4, 6 µm
			CLine ln = fig.Lines.Single();
			Assert.All(ln.Steps, stp => Assert.Equal(2e-6, stp.Height.Z, 12));
			fig.ToAbsolute();
			Assert.Equal(new[] { 0.0, 2e-6, 4e-6, 6e-6 }, ln.GetPoints().Select(p => Math.Round(p.Height.Z, 12)).ToArray());
		}

		// Pitch and roll over three positions: the pitch angles 10, 40, 10 µrad (the third on the
		// extra step beyond the last position) and the cross steps 5, 5, 20 µrad. Averaged, each
		// point shows its angle less the mean of its lines: pitch mean 20, roll mean 10, so the
		// pitch points -10, 20, -10 and the roll points -5, -5, 10 µrad; the deviations are the
		// spans over the measured positions, pitch 20 - (-10) = 30, roll 10 - (-5) = 15 µrad.
		[Fact]
		public void PitchAndRollUnderTheAveragedAssessmentMethod()
		{
			CMeasurement objMeasurement = new CMeasurement();
			CFigure fig = CFigure.Create(enmFigureType.PitchAndRoll, enmMeasurementDirection.PosZ, objMeasurement);
			fig.StepCountX = 2;
			fig.StepDistanceX = 0.1;
			fig.CreateFigure();
			objMeasurement.Figures.Add(fig);
			fig.Assessments.Add(new CAssessment(true, "pitch", enmAssessmentType.Pitch, null, null, enmLineType.PitchLine));
			fig.Assessments.Add(new CAssessment(true, "roll", enmAssessmentType.Roll, null, null, enmLineType.RollLine));
			CLine lnPitch = fig.Lines.Single(l => l.LineType == enmLineType.PitchLine);
			List<CLine> lstCross = fig.Lines.FindAll(l => l.LineType == enmLineType.MultiAxisStepLine);
			double[] adblPitch = { 10e-6, 40e-6, 10e-6 }, adblRoll = { 5e-6, 5e-6, 20e-6 };
			for (int i = 0; i < 3; i++)
			{
				lnPitch.Steps[i].StepAngles.Single().MeasuredAngle = adblPitch[i];
				lstCross[i].Steps.Single().StepAngles.Single().MeasuredAngle = adblRoll[i];
			}

			// as the result window opens it: the figure's first method, averaged
			Assert.Equal(enmAssessmentMethod.Averaged, fig.AssessmentMethods.First());
			objMeasurement.ToAssessment(fig.AssessmentMethods.First(), enmAssessmentMode.Line);

			Assert.Equal(new[] { -10.0, 20.0, -10.0 }, lnPitch.Steps.Select(stp => Math.Round(stp.Point2.Height.Z * 1e6, 6)).ToArray());
			Assert.Equal(new[] { -5.0, -5.0, 10.0 }, lstCross.Select(l => Math.Round(l.Steps.Single().Point2.Height.Z * 1e6, 6)).ToArray());
			Assert.Equal(30e-6, fig.Assessments[0].AssessmentValues.Single().AssessmentValue, 12);
			Assert.Equal(15e-6, fig.Assessments[1].AssessmentValues.Single().AssessmentValue, 12);
		}

		/// <summary>
		/// Runs fn while a timer answers the file dialog it opens with strFile (the dialog of
		/// Windows Forms under Mono: its file name box and its Open/Save button) and closes any
		/// other modal window of this thread, whose text it collects in lstShown.
		/// </summary>
		private static T AnsweringFileDialog<T>(string strFile, List<string> lstShown, Func<T> fn)
		{
			System.Windows.Forms.Timer tmr = new System.Windows.Forms.Timer { Interval = 200 };
			tmr.Tick += (s, e) =>
			{
				foreach (Form frm in Application.OpenForms.Cast<Form>().Where(f => f.Modal && !f.InvokeRequired).ToList())
				{
					if (frm.GetType().FullName.Contains("CommonDialog"))
					{
						frm.Controls.OfType<ComboBox>().Last(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = strFile;
						frm.Controls.OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open").PerformClick();
					}
					else
					{
						lstShown.Add(frm.GetType().Name + ": " + frm.Text);
						frm.Close();
					}
				}
			};
			tmr.Start();
			try
			{
				return fn();
			}
			finally
			{
				tmr.Dispose();
			}
		}

		[Fact]
		public void MeasurementTemplateIsExportedAndImported()
		{
			Assert.True(new CDatabase().UpdateDatabase());
			// a line kept as a template the way the save-as-template dialog does it
			CMeasurement objMeasurement = new CMeasurement();
			CFigure fig = CFigure.Create(enmFigureType.Line, enmMeasurementDirection.PosZ, objMeasurement);
			fig.StepCountX = 2;
			fig.StepDistanceX = 0.1;
			fig.CreateFigure();
			objMeasurement.Figures.Add(fig);
			CMeasurement objTemplate = objMeasurement.Clone();
			objTemplate.IsTemplate = true;
			objTemplate.Name = "template " + Guid.NewGuid().ToString("N");
			objTemplate.User = null;
			objTemplate.SerialNumber = objTemplate.OrderNumber = "";
			objTemplate.Guid = Guid.NewGuid().ToString();
			Assert.True(objTemplate.Save());
			int intID = objTemplate.ID.Value;
			// and a measurement of the line by a user, saved as the result window saves it
			CUser objUser = new CUser { FirstName = "Ada", LastName = "User" + Guid.NewGuid().ToString("N").Substring(0, 8) };
			Assert.True(objUser.Save());
			CMeasurement objMeasured = objMeasurement.Clone();
			objMeasured.Name = "measurement " + Guid.NewGuid().ToString("N");
			objMeasured.User = objUser;
			objMeasured.Company = objMeasured.Customer = objMeasured.OrderNumber = "c";
			objMeasured.MachineType = objMeasured.SerialNumber = "m";
			objMeasured.Guid = Guid.NewGuid().ToString();
			Assert.True(objMeasured.Save(false, false));

			// exported as the export windows hand over the ticked rows, then dropped
			string strFile = Path.Combine(Path.GetTempPath(), "measurement_templates_" + Guid.NewGuid().ToString("N") + ".xml");
			DataTable dt = new DataTable();
			dt.Columns.Add("id", typeof(int));
			dt.Rows.Add(intID);
			dt.Rows.Add(objMeasured.ID.Value);
			List<string> lstShown = new List<string>();
			Assert.True(AnsweringFileDialog(strFile, lstShown, () => new CImportExport().ExportMeasurements(dt.Rows.Cast<DataRow>().ToList())));
			Assert.True(CMeasurement.Delete(intID));
			Assert.True(CMeasurement.Delete(objMeasured.ID.Value));
			Assert.False(new CMeasurement(objTemplate.Guid).Exists);

			// imported from the file as the menu's import does
			Assert.True(AnsweringFileDialog(strFile, lstShown, () => new CImportExport().ImportAllMeasurements()), string.Join("\n", lstShown));
			Assert.Empty(lstShown);
			CMeasurement objImported = new CMeasurement(objTemplate.Guid);
			Assert.True(objImported.Exists);
			CMeasurement objLoaded = new CMeasurement();
			Assert.True(objLoaded.Load(objImported.ID.Value));
			Assert.True(objLoaded.IsTemplate);
			Assert.Equal(objTemplate.Name, objLoaded.Name);
			Assert.Equal(2, objLoaded.Figures.Single().Lines.Single().Steps.Count);
			// the measurement comes back with its user
			CMeasurement objMeasuredLoaded = new CMeasurement();
			Assert.True(objMeasuredLoaded.Load(new CMeasurement(objMeasured.Guid).ID.Value));
			Assert.Equal(objUser.ID, objMeasuredLoaded.User.ID);
		}
	}
}
