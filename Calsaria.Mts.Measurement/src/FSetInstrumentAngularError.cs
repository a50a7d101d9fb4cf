/*
 * A modal dialog that lets the user either enter a value by hand or start a reversal measurement
 * on a device, for one of three quantities: the instrument angular error, the parallelism error,
 * or the height difference between two points. The constructor sets up the form from the figure
 * and the measurement type, and Translate sets the texts and unit label. Every way of confirming
 * (OK, Return, and the CloseForm override) ends in SetInstrumentAngularError. That method stores
 * the result in the figure tree and the general settings, sets DialogResult and closes the form.
 * The blnSetInstrumentAngularError flag keeps that work from running twice when the form closes.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Calsaria.Mts.Devices;
using Calsaria.Support.Units;

namespace Calsaria.Mts.Measurement
{
	public partial class FSetInstrumentAngularError : FZapperClosingForm
	{
		#region variables
		/// <summary>
		/// The figure being edited. Results are also written to its parent and sibling figures, or
		/// to its own children.
		/// </summary>
		CFigure objFigure = null;
		/// <summary>
		/// Chooses the captions, the image, the unit, the settings flag and the figure property
		/// this dialog reads and writes.
		/// </summary>
		enmReversalMeasurementType reversalMeasurementType;
		/// <summary>
		/// Set at the start of SetInstrumentAngularError so that the Close it triggers, and any
		/// later Return key, do not run the store step a second time.
		/// </summary>
		bool blnSetInstrumentAngularError = false;
		#endregion

		#region constructor
		public FSetInstrumentAngularError(CFigure objFigure, enmReversalMeasurementType reversalMeasurementType, CMeasurementDeviceManager objDeviceManager)
			: base(objDeviceManager)
		{
			// Designer setup must run first, because every step below changes controls it creates.
			InitializeComponent();
			this.objFigure = objFigure;
			this.reversalMeasurementType = reversalMeasurementType;

			// On a remeasurement, the manual option is preselected so the stored value is kept.
			// The height difference case is excluded and keeps the designer default, which is the
			// measure option.
			if(objFigure.ParentMeasurement.IsRemeasuring && reversalMeasurementType != enmReversalMeasurementType.ChangeInHeightDifference)
			{
				this.optInstrumentAngularError.Checked = true;
			}

			// A shoulder base allows only manual entry, so the measure option is forced off and
			// hidden.
			if(objFigure.MeasurementBaseType == enmMeasurementBaseType.Shoulder)
			{
				this.optInstrumentAngularError.Checked = true;
				this.optDeterminedByMeasurement.Visible = false;
			}

			// Hiding Cancel means a height difference dialog can only be closed by choosing a
			// value or measuring.
			this.cmdCancel.Visible = !(reversalMeasurementType == enmReversalMeasurementType.ChangeInHeightDifference);
			this.picInstrumentAngularError.BackgroundImage = reversalMeasurementType == enmReversalMeasurementType.ChangeInHeightDifference ? Properties.Resources.img_maximum_deviation
				: reversalMeasurementType == enmReversalMeasurementType.InstrumentParalelismError ? Properties.Resources.img_frame_error_32
				: Properties.Resources.img_angular_error_32;

			// The number of decimals follows the configured angle format. For example, a format of
			// "0.000" splits into "0" and "000", so the box shows 3 decimals.
			var AngleUnitFormat = Calsaria.Mts.Devices.Config.GeneralSettings.AngleUnitFormat.GetFormat().Split('.');
			this.nudInstrumentAngularError.DecimalPlaces = AngleUnitFormat.Last().Count();

			// The height difference dialog starts at zero and is placed at a fixed offset of (800,
			// 200) from the top-left of the working area of the screen that holds the mouse
			// cursor.
			if(reversalMeasurementType == enmReversalMeasurementType.ChangeInHeightDifference)
			{
				this.nudInstrumentAngularError.Value = 0;

				// Manual start position is needed, or the designer's CenterScreen setting would
				// override the Location assigned below.
				this.StartPosition = FormStartPosition.Manual;

				var ScreenPos = Cursor.Position;
				Screen ContainingScreen = Screen.FromPoint(ScreenPos);
				this.Location = ContainingScreen.WorkingArea.Location;

				this.Location = new Point(this.Location.X + 800, this.Location.Y + 200);
			}
			else
			{
				// The stored value is held in the figure's internal angle unit and is converted to
				// the configured display unit. It is then clamped to the box range of -1000 to
				// 1000, because assigning an out-of-range Value to a NumericUpDown throws.
				decimal value = (decimal)Calsaria.Mts.Devices.Config.GeneralSettings.AngleUnit.ConvertTo(reversalMeasurementType == enmReversalMeasurementType.InstrumentParalelismError ? this.objFigure.InstrumentParalelismError : this.objFigure.InstrumentAngularError);
				if(value > this.nudInstrumentAngularError.Maximum)
				{
					value = this.nudInstrumentAngularError.Maximum;
				}
				else if(value < this.nudInstrumentAngularError.Minimum)
				{
					value = this.nudInstrumentAngularError.Minimum;
				}
				this.nudInstrumentAngularError.Value = value;
			}
		}
		#endregion

		#region public methods
		/// <summary>
		/// Sets the captions for the current measurement type. The unit label uses the assessment
		/// unit for height differences and the angle unit for the two angle types, so it matches
		/// what the number box holds.
		/// </summary>
		public override void Translate()
		{
			if(reversalMeasurementType == enmReversalMeasurementType.ChangeInHeightDifference)
			{
				this.optInstrumentAngularError.Text = Translation.txt_height_difference_from_1_to_2;
				this.Text = Translation.txt_height_difference;
			}
			else if(reversalMeasurementType == enmReversalMeasurementType.InstrumentParalelismError)
			{
				this.optInstrumentAngularError.Text = Translation.txt_parallelism_error;
				this.Text = Translation.txt_parallelism_error;
			}
			else
			{
				this.optInstrumentAngularError.Text = Translation.txt_angular_error;
				this.Text = Translation.txt_angular_error;
			}

			this.optDeterminedByMeasurement.Text = Translation.txt_determined_by_measurement;

			this.cmdCancel.Text = Translation.txt_cancel;
			this.cmdOK.Text = Translation.txt_ok;

			if(reversalMeasurementType == enmReversalMeasurementType.ChangeInHeightDifference)
			{
				this.lblInstrumentAngularErrorUnit.Text = Config.GeneralSettings.AssessmentUnit.GetPostfix();
			}
			else
			{
				this.lblInstrumentAngularErrorUnit.Text = Calsaria.Mts.Devices.Config.GeneralSettings.AngleUnit.GetPostfix();
			}

			base.Translate();
		}
		#endregion

		#region private methods
		/// <summary>
		/// Applies the user's choice. The manual path converts the box value and copies it through
		/// the figure tree. The measure path hides the dialog, runs a reversal measurement on the
		/// chosen device and stores its result. Both paths first record in the saved settings
		/// whether the value was manual.
		/// </summary>
		private void SetInstrumentAngularError()
		{
			CTrace.TraceStartMethod();

			bool blnRet = false;

			// Must be set before any Close call below, because CloseForm checks it to avoid
			// re-entering this method.
			this.blnSetInstrumentAngularError = true;

			if(this.optInstrumentAngularError.Checked)
			{
				if(reversalMeasurementType == enmReversalMeasurementType.ChangeInHeightDifference)
				{
					Config.GeneralSettings.ManualHeightDifference = true;
				}
				else if(reversalMeasurementType == enmReversalMeasurementType.InstrumentAzimuthalError || reversalMeasurementType == enmReversalMeasurementType.InstrumentVerticalError)
				{
					Config.GeneralSettings.ManualInstrumentalAngularError = true;
				}
				else
				{
					Config.GeneralSettings.ManualInstrumentalParallelismError = true;
				}

				Config.Save();

				// For a child figure, the value goes to the parent and is copied to every child,
				// so all siblings share it. Otherwise it goes to this figure and its children.
				if(this.objFigure.IsChildFigure)
				{
					if(reversalMeasurementType == enmReversalMeasurementType.ChangeInHeightDifference)
					{
						bool blnMatchFound = false;
						// Searches pairs (i, j) with i < j among the non-connection children.
						// Figure numbers are 1-based, so figures i+1 and j+1 are taken. The first
						// pair whose combined points include both this figure's first and last
						// point, compared on X, Y and Z rounded to 3 decimals within 0.001, picks
						// the [i, j] cell. If no pair matches, nothing is written.
						var lstChildFigures = this.objFigure.ParentFigure.ChildFigures.Where(p => p.IsConnectionFigure == false).ToList();
						for(int i = 0; i < lstChildFigures.Count(); i++)
						{
							for(int j = i + 1; j < lstChildFigures.Count(); j++)
							{
								var dblVariance = 0.001;
								var lstPoints = lstChildFigures.Where(p => p.FigureNumber == i + 1 || p.FigureNumber == j + 1).ToList().SelectMany(p => p.GetAllPoints()).ToList();

								var FirstReferenceStep = lstPoints.Find(p => CMts.Equals(Math.Round(p.X, 3, MidpointRounding.AwayFromZero), Math.Round(this.objFigure.GetAllPoints().First().X, 3, MidpointRounding.AwayFromZero), dblVariance)
									&& CMts.Equals(Math.Round(p.Y, 3, MidpointRounding.AwayFromZero), Math.Round(this.objFigure.GetAllPoints().First().Y, 3, MidpointRounding.AwayFromZero), dblVariance)
									&& CMts.Equals(Math.Round(p.Z, 3, MidpointRounding.AwayFromZero), Math.Round(this.objFigure.GetAllPoints().First().Z, 3, MidpointRounding.AwayFromZero), dblVariance));

								var SecondReferenceStep = lstPoints.Find(p => CMts.Equals(Math.Round(p.X, 3, MidpointRounding.AwayFromZero), Math.Round(this.objFigure.GetAllPoints().Last().X, 3, MidpointRounding.AwayFromZero), dblVariance)
									&& CMts.Equals(Math.Round(p.Y, 3, MidpointRounding.AwayFromZero), Math.Round(this.objFigure.GetAllPoints().Last().Y, 3, MidpointRounding.AwayFromZero), dblVariance)
									&& CMts.Equals(Math.Round(p.Z, 3, MidpointRounding.AwayFromZero), Math.Round(this.objFigure.GetAllPoints().Last().Z, 3, MidpointRounding.AwayFromZero), dblVariance));

								if(FirstReferenceStep != null && SecondReferenceStep != null)
								{
									// The typed value is in the assessment unit and is stored in
									// meters.
									this.objFigure.ParentFigure.HeightDifferenceArray[i, j] = Config.GeneralSettings.AssessmentUnit.ToMeters((double)this.nudInstrumentAngularError.Value);
									blnMatchFound = true;
									break;
								}
							}
							if(blnMatchFound == true)
							{
								break;
							}
						}
					}
					else if(reversalMeasurementType == enmReversalMeasurementType.InstrumentAzimuthalError || reversalMeasurementType == enmReversalMeasurementType.InstrumentVerticalError)
					{
						// ConvertFrom turns the displayed angle back into the internal unit that
						// the constructor converted from.
						this.objFigure.ParentFigure.InstrumentAngularError = Calsaria.Mts.Devices.Config.GeneralSettings.AngleUnit.ConvertFrom((double)this.nudInstrumentAngularError.Value);
						foreach(var objChildFigure in this.objFigure.ParentFigure.ChildFigures)
						{
							objChildFigure.InstrumentAngularError = this.objFigure.ParentFigure.InstrumentAngularError;
						}
					}
					else
					{
						this.objFigure.ParentFigure.InstrumentParalelismError = Calsaria.Mts.Devices.Config.GeneralSettings.AngleUnit.ConvertFrom((double)this.nudInstrumentAngularError.Value);
						foreach(var objChildFigure in this.objFigure.ParentFigure.ChildFigures)
						{
							objChildFigure.InstrumentParalelismError = this.objFigure.ParentFigure.InstrumentParalelismError;
						}
					}
				}
				else
				{
					if(reversalMeasurementType == enmReversalMeasurementType.InstrumentAzimuthalError || reversalMeasurementType == enmReversalMeasurementType.InstrumentVerticalError)
					{
						this.objFigure.InstrumentAngularError = Calsaria.Mts.Devices.Config.GeneralSettings.AngleUnit.ConvertFrom((double)this.nudInstrumentAngularError.Value);
						foreach(var objChildFigure in this.objFigure.ChildFigures)
						{
							objChildFigure.InstrumentAngularError = this.objFigure.InstrumentAngularError;
						}
					}
					else
					{
						this.objFigure.InstrumentParalelismError = Calsaria.Mts.Devices.Config.GeneralSettings.AngleUnit.ConvertFrom((double)this.nudInstrumentAngularError.Value);
						foreach(var objChildFigure in this.objFigure.ChildFigures)
						{
							objChildFigure.InstrumentParalelismError = this.objFigure.InstrumentParalelismError;
						}
					}
				}

				blnRet = true;
			}
			else
			{
				if(reversalMeasurementType == enmReversalMeasurementType.ChangeInHeightDifference)
				{
					Config.GeneralSettings.ManualHeightDifference = false;
				}
				else if(reversalMeasurementType == enmReversalMeasurementType.InstrumentAzimuthalError || reversalMeasurementType == enmReversalMeasurementType.InstrumentVerticalError)
				{
					Config.GeneralSettings.ManualInstrumentalAngularError = false;
				}
				else
				{
					Config.GeneralSettings.ManualInstrumentalParallelismError = false;
				}

				Config.Save();

				// The form is hidden while the device runs the measurement, which is passed this
				// form as its owner.
				this.Visible = false;

				CMeasurementDevice objDeviceX = null;
				if(objFigure.IsConnectionFigure)
				{
					objDeviceX = this.objFigure.MeasurementDeviceX;
				}
				else
				{
					// Because && binds tighter than ||, the Z device is chosen if a frame device
					// is needed, or if the parent exists with a ParallelsVerticalSideBySide base,
					// or if the figure is a guide way. In every other case the X device is used.
					objDeviceX = this.objFigure.IsFrameDeviceNeeded || this.objFigure.ParentFigure != null && this.objFigure.ParentFigure.BaseFigure == enmBaseFigures.ParallelsVerticalSideBySide || objFigure.FigureType == enmFigureType.GuideWay ? this.objFigure.MeasurementDeviceZ : this.objFigure.MeasurementDeviceX;
				}

				if(reversalMeasurementType == enmReversalMeasurementType.InstrumentAzimuthalError || reversalMeasurementType == enmReversalMeasurementType.InstrumentVerticalError)
				{
					// Both azimuthal and vertical requests measure the same way. An absolute
					// figure uses the vertical type, any other figure uses the azimuthal type, and
					// the resulting AngleError is copied through the figure tree as in the manual
					// path.
					blnRet = objDeviceX.PerformReversalMeasurement(this, this.objFigure.IsAbsolute ? enmReversalMeasurementType.InstrumentVerticalError : enmReversalMeasurementType.InstrumentAzimuthalError);
					this.objFigure.InstrumentAngularError = objDeviceX.AngleError;
					if(this.objFigure.IsChildFigure)
					{
						this.objFigure.ParentFigure.InstrumentAngularError = this.objFigure.InstrumentAngularError;
						foreach(var objChildFigure in this.objFigure.ParentFigure.ChildFigures)
						{
							objChildFigure.InstrumentAngularError = this.objFigure.ParentFigure.InstrumentAngularError;
						}
					}
				}
				else if(reversalMeasurementType == enmReversalMeasurementType.ChangeInHeightDifference)
				{
					var dblVariance = 0.001;

					// Both indices stay at 0 if no child pair matches the figure's end points.
					var intFigureNumberRow = 0;
					var intFigureNumberColumn = 0;

					var blnMatchFound = false;

					var lstChildFigures = this.objFigure.ParentFigure.ChildFigures.Where(p => p.IsConnectionFigure == false).ToList();
					// Same pair search as in the manual path, but this one also hands the names of
					// the matched figures to the device.
					for(int i = 0; i < lstChildFigures.Count(); i++)
					{
						for(int j = i + 1; j < lstChildFigures.Count(); j++)
						{
							var lstPoints = lstChildFigures.Where(p => p.FigureNumber == i + 1 || p.FigureNumber == j + 1).ToList().SelectMany(p => p.GetAllPoints()).ToList();

							var FirstReferenceStep = lstPoints.Find(p => CMts.Equals(Math.Round(p.X, 3, MidpointRounding.AwayFromZero), Math.Round(this.objFigure.GetAllPoints().First().X, 3, MidpointRounding.AwayFromZero), dblVariance)
								&& CMts.Equals(Math.Round(p.Y, 3, MidpointRounding.AwayFromZero), Math.Round(this.objFigure.GetAllPoints().First().Y, 3, MidpointRounding.AwayFromZero), dblVariance)
								&& CMts.Equals(Math.Round(p.Z, 3, MidpointRounding.AwayFromZero), Math.Round(this.objFigure.GetAllPoints().First().Z, 3, MidpointRounding.AwayFromZero), dblVariance));

							var SecondReferenceStep = lstPoints.Find(p => CMts.Equals(Math.Round(p.X, 3, MidpointRounding.AwayFromZero), Math.Round(this.objFigure.GetAllPoints().Last().X, 3, MidpointRounding.AwayFromZero), dblVariance)
								&& CMts.Equals(Math.Round(p.Y, 3, MidpointRounding.AwayFromZero), Math.Round(this.objFigure.GetAllPoints().Last().Y, 3, MidpointRounding.AwayFromZero), dblVariance)
								&& CMts.Equals(Math.Round(p.Z, 3, MidpointRounding.AwayFromZero), Math.Round(this.objFigure.GetAllPoints().Last().Z, 3, MidpointRounding.AwayFromZero), dblVariance));

							if(FirstReferenceStep != null && SecondReferenceStep != null)
							{
								intFigureNumberRow = i;
								intFigureNumberColumn = j;
								objDeviceX.FirstChildFigureName = FirstReferenceStep.ParentStep.ParentLine.ParentFigure.FigureName;
								objDeviceX.LastChildFigureName = SecondReferenceStep.ParentStep.ParentLine.ParentFigure.FigureName;
								blnMatchFound = true;
								break;
							}
						}
						if(blnMatchFound == true)
						{
							break;
						}
					}

					// Horizontal distance between the figure's first and last point, ignoring Z.
					// For example, (0, 0) to (3, 4) gives 5.
					var dblTotalDistance = Math.Sqrt(Math.Pow(this.objFigure.GetAllPoints().First().X - this.objFigure.GetAllPoints().Last().X, 2) + Math.Pow(this.objFigure.GetAllPoints().First().Y - this.objFigure.GetAllPoints().Last().Y, 2));

					// Direction and reference angle are handed to the device only when the parent
					// has both reference devices.
					if(this.objFigure.ParentFigure.ReferenceDeviceX != null && this.objFigure.ParentFigure.ReferenceDeviceY != null)
					{
						// Equal Y means the line runs along X, so the XZ reference angle applies.
						// X rising from first to last point gives Bottom2Top.
						if(CMts.Equals(Math.Round(this.objFigure.GetAllPoints().First().Y, 3, MidpointRounding.AwayFromZero), Math.Round(this.objFigure.GetAllPoints().Last().Y, 3, MidpointRounding.AwayFromZero), dblVariance))
						{
							if(Math.Round(this.objFigure.GetAllPoints().First().X, 3, MidpointRounding.AwayFromZero) <= Math.Round(this.objFigure.GetAllPoints().Last().X, 3, MidpointRounding.AwayFromZero))
							{
								objDeviceX.FigureVectorDirection = enmFigureVectorDirection.XZ_Bottom2Top;
							}
							else
							{
								objDeviceX.FigureVectorDirection = enmFigureVectorDirection.XZ_Top2Bottom;
							}
							objDeviceX.FigureFirstReferenceAngle = this.objFigure.ParentFigure.FirstStepReferenceAngles.XZ;
						}
						else if(CMts.Equals(Math.Round(this.objFigure.GetAllPoints().First().X, 3, MidpointRounding.AwayFromZero), Math.Round(this.objFigure.GetAllPoints().Last().X, 3, MidpointRounding.AwayFromZero), dblVariance))
						{
							if(Math.Round(this.objFigure.GetAllPoints().First().Y, 3, MidpointRounding.AwayFromZero) <= Math.Round(this.objFigure.GetAllPoints().Last().Y, 3, MidpointRounding.AwayFromZero))
							{
								objDeviceX.FigureVectorDirection = enmFigureVectorDirection.YZ_Left2Right;
							}
							else
							{
								objDeviceX.FigureVectorDirection = enmFigureVectorDirection.YZ_Right2Left;
							}
							objDeviceX.FigureFirstReferenceAngle = this.objFigure.ParentFigure.FirstStepReferenceAngles.YZ;
						}
						else
						{
							// For a diagonal line, the step angle is taken in degrees from the XY
							// deltas. A delta of (1, 1) gives 45°, and (-1, 0) gives 180°. The
							// reference angle is then combined from both planes at that angle.
							var deltaY = this.objFigure.GetAllPoints().Last().Y - this.objFigure.GetAllPoints().First().Y;
							var deltaX = this.objFigure.GetAllPoints().Last().X - this.objFigure.GetAllPoints().First().X;

							var dblStepAngle = Math.Atan2(deltaY, deltaX) * 180 / Math.PI;

							objDeviceX.StepAngle = dblStepAngle;
							objDeviceX.FigureFirstReferenceAngle = CMts.GetResultingAngle(this.objFigure.ParentFigure.FirstStepReferenceAngles.XZ, this.objFigure.ParentFigure.FirstStepReferenceAngles.YZ, dblStepAngle);
							objDeviceX.FigureVectorDirection = enmFigureVectorDirection.NeitherXZnorYZ;
						}
						objDeviceX.ReferenceDeviceX = this.objFigure.ParentFigure.ReferenceDeviceX;
						objDeviceX.ReferenceDeviceY = this.objFigure.ParentFigure.ReferenceDeviceY;
					}

					objDeviceX.StepDistanceConnectionFig = dblTotalDistance;

					objDeviceX.SelectedAssessmentUnit = Config.GeneralSettings.AssessmentUnit;
					objDeviceX.SelectedAssessmentUnitFormat = Config.GeneralSettings.AssessmenthUnitFormat;

					// Resets the deviation result before the measurement, so a value left over
					// from an earlier run is not copied into the arrays below.
					objDeviceX.IsStandardDeviationHeightDifferenceCalculated = false;
					objDeviceX.StandardDeviationHeightDifference = 0;

					blnRet = objDeviceX.PerformReversalMeasurement(this, enmReversalMeasurementType.ChangeInHeightDifference);

					// The device results are multiplied by the XY distance to give a
					// point-to-point value. For example, 0.0002 over a distance of 5 gives 0.001.
					var dblTotalHeightDifferencePtPt = objDeviceX.HeightDifference * dblTotalDistance;
					var dblHeightDifferenceStepPtPt = objDeviceX.HeightDifferenceWithoutRef * dblTotalDistance;
					var dblHeightDifferenceOnlyRefStepPtPt = objDeviceX.HeightDifferenceOnlyRef * dblTotalDistance;
					var blnIsStandardDeviationHeightDifferenceCalculatedPtPt = objDeviceX.IsStandardDeviationHeightDifferenceCalculated;
					var dblStandardDeviationTotalHeightDifferencePtPt = objDeviceX.StandardDeviationHeightDifference * dblTotalDistance;

					// All five result arrays are written at the same [row, column] cell, so they
					// stay aligned for one figure pair.
					this.objFigure.ParentFigure.HeightDifferenceArray[intFigureNumberRow, intFigureNumberColumn] = dblTotalHeightDifferencePtPt;
					this.objFigure.ParentFigure.HeightDifferenceWithoutRefArray[intFigureNumberRow, intFigureNumberColumn] = dblHeightDifferenceStepPtPt;
					this.objFigure.ParentFigure.HeightDifferenceOnlyRefArray[intFigureNumberRow, intFigureNumberColumn] = dblHeightDifferenceOnlyRefStepPtPt;
					this.objFigure.ParentFigure.IsStandardDeviationHeightDifferenceCalculatedArray[intFigureNumberRow, intFigureNumberColumn] = blnIsStandardDeviationHeightDifferenceCalculatedPtPt;
					this.objFigure.ParentFigure.StandardDeviationHeightDifferenceArray[intFigureNumberRow, intFigureNumberColumn] = dblStandardDeviationTotalHeightDifferencePtPt;
				}
				else
				{
					blnRet = objDeviceX.PerformReversalMeasurement(this, enmReversalMeasurementType.InstrumentParalelismError);
					this.objFigure.InstrumentParalelismError = objDeviceX.AngleError;
					if(this.objFigure.IsChildFigure)
					{
						this.objFigure.ParentFigure.InstrumentParalelismError = this.objFigure.InstrumentParalelismError;
						foreach(var objChildFigure in this.objFigure.ParentFigure.ChildFigures)
						{
							objChildFigure.InstrumentParalelismError = this.objFigure.ParentFigure.InstrumentParalelismError;
						}
					}
				}
			}

			// The manual path always gives OK. The measure path gives OK only if
			// PerformReversalMeasurement returned true.
			DialogResult = (blnRet == true ? DialogResult.OK : DialogResult.Cancel);

			// The guard flag is already set, so the CloseForm override returns at once instead of
			// running this method again.
			Close();
			Dispose();

			CTrace.TraceEndMethod();
		}
		#endregion

		#region event
		/// <summary>
		/// Return confirms the dialog and Escape cancels it. Any other key does nothing.
		/// </summary>
		private void ProcessKeyDown(KeyEventArgs e)
		{
			switch(e.KeyCode)
			{
			case Keys.Return:
				this.SetInstrumentAngularError();
				this.Close();
				break;
			case Keys.Escape:
				DialogResult = DialogResult.Cancel;
				this.Close();
				this.Dispose();
				break;
			default:
				break;
			}
		}

		/// <summary>
		/// Runs the confirm step when the form is closed through the base class. It does nothing
		/// once the step has already run. A call from another thread is redone on the UI thread
		/// through Invoke and returns false to the caller.
		/// </summary>
		protected override bool CloseForm()
		{
			if(this.blnSetInstrumentAngularError == true)
			{
				return false;
			}

			if(this.InvokeRequired == true)
			{
				this.Invoke((MethodInvoker)delegate ()
				{
					CloseForm();
				});
				return false;
			}

			this.SetInstrumentAngularError();
			return true;
		}

		private void FSetInstrumentAngularError_Load(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Because KeyPreview is on, this fires before the focused control sees Return. The flag
		/// check keeps a second Return from storing the value again.
		/// </summary>
		private void FSetInstrumentAngularError_KeyDown(object sender, KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Return && this.blnSetInstrumentAngularError == false)
			{
				this.SetInstrumentAngularError();
				this.Close();
			}
		}

		/// <summary>
		/// Any key typed in the number box switches to the manual option, so OK applies the typed
		/// value instead of starting a measurement.
		/// </summary>
		private void nudInstrumentAngularError_KeyDown(object sender, KeyEventArgs e)
		{
			this.optInstrumentAngularError.Checked = true;
		}

		private void cmdOK_Click(object sender, EventArgs e)
		{
			this.SetInstrumentAngularError();
			this.Close();
		}

		/// <summary>
		/// Cancel leaves the figure and the settings unchanged.
		/// </summary>
		private void cmdCancel_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
			this.Dispose();
		}
		#endregion
	}
}
