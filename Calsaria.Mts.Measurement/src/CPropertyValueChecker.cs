/*
 * Validates one edit made in a PropertyGrid to a CFigure, and either reverts it or adjusts
 * dependent figure settings. The constructor keeps the grid, the figure, the event arguments and
 * the changed property's name; each check method then tests one rule against the figure's current
 * values and that name. A violated rule mostly goes through ResetPropertyValue, which warns and
 * writes the old value back. Other rules change another property and show a notice, only warn, or
 * silently rewrite the base type. No check calls another, but a reset or adjustment made by one
 * changes the figure values that later ones read.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using Calsaria.Mts.Controls;
using Calsaria.Support.Units;

namespace Calsaria.Mts.Measurement
{
	public class CPropertyValueChecker
	{
		private PropertyGrid sender;
		private CFigure fig;
		private PropertyValueChangedEventArgs args;
		private string strPropertyName = "";

		public CPropertyValueChecker(PropertyGrid sender, CFigure fig, PropertyValueChangedEventArgs e)
		{
			this.sender = sender;
			this.fig = fig;
			this.args = e;
			this.strPropertyName = e.ChangedItem.PropertyDescriptor.Name;
		}
		/// <summary>
		/// Applies only to properties carrying an IntegerValidatorAttribute; the value is converted
		/// to a 16-bit integer before comparing, so a value outside that range makes Convert throw
		/// instead of resetting.
		/// </summary>
		public bool CheckValueRange() // user limits
		{
			if (args.ChangedItem.PropertyDescriptor.Attributes[typeof(IntegerValidatorAttribute)] != null)
			{
				IntegerValidatorAttribute attr = (IntegerValidatorAttribute)args.ChangedItem.PropertyDescriptor.Attributes[typeof(IntegerValidatorAttribute)];
				if (Convert.ToInt16(args.ChangedItem.Value) < attr.MinValue || Convert.ToInt16(args.ChangedItem.Value) > attr.MaxValue)
				{
					ResetPropertyValue(Translation.err_invalid_value + " (Max. " + attr.MaxValue.ToString() + ")");
					return false;
				}
			}
			return true;
		}
		public void CheckCircleProperties()
		{
			if (fig.FigureType == enmFigureType.Circle
				&& args.ChangedItem.PropertyDescriptor.Name == "StepDistanceZ")
			{
				if (Convert.ToDouble(args.ChangedItem.Value) == 0)
				{
					ResetPropertyValue(Translation.err_invalid_value);
				}
			}
		}
		public void CheckCircleWithTwistProperties()
		{
			if (fig.FigureType == enmFigureType.CircleWithTwist)
			{
				switch (fig.TwistSymmetryRadial)
				{
					case enmTwistSymmetryRadial.Center:
						if (args.ChangedItem.PropertyDescriptor.Name == "StepCountY" || args.ChangedItem.PropertyDescriptor.Name == "StepDistanceY")
						{
							// Rejects a radial line whose half length reaches the radius: radius
							// 0.5 with 7 steps of 0.15 gives 0.525, so the edit is reset.
							if (fig.StepCountY * fig.StepDistanceY / 2 >= fig.Radius)
							{
								ResetPropertyValue(Translation.err_invalid_value);
							}
						}
						if (args.ChangedItem.PropertyDescriptor.Name == "TwistSymmetryRadial")
						{
							if (fig.StepCountY * fig.StepDistanceY / 2 >= fig.Radius)
							{
								// Picks the largest count whose half length stays inside the
								// radius: radius 0.5 and step 0.15 give ceil(6.67) - 1 = 6, a half
								// length of 0.45.
								short nStepCount = (short)(Math.Ceiling(2 * fig.Radius / fig.StepDistanceY) - 1);
								fig.StepCountY = nStepCount;
								MessageBox.Show(sender, Translation.msg_step_count_has_been_adjusted,
									"", MessageBoxButtons.OK, MessageBoxIcon.Warning);
							}
						}
						break;
					case enmTwistSymmetryRadial.Asymmetric:
						if (args.ChangedItem.PropertyDescriptor.Name == "StepCountDiagonal" || args.ChangedItem.PropertyDescriptor.Name == "StepDistanceY")
						{
							// Both tests can fire for one edit, each showing its own warning and
							// restoring the same old value.
							if (fig.StepCountDiagonal > fig.StepCountY)
							{
								ResetPropertyValue(Translation.err_invalid_value);
							}
							if (fig.StepCountDiagonal * fig.StepDistanceY >= fig.Radius)
							{
								ResetPropertyValue(Translation.err_invalid_value);
							}
						}
						if (args.ChangedItem.PropertyDescriptor.Name == "TwistSymmetryRadial")
						{
							if (fig.StepCountDiagonal * fig.StepDistanceY >= fig.Radius)
							{
								// Same adjustment for the diagonal count, whose full length must
								// stay below the radius: radius 0.5 and step 0.15 give ceil(3.33)
								// - 1 = 3, a length of 0.45.
								short nStepCount = (short)(Math.Ceiling(fig.Radius / fig.StepDistanceY) - 1);
								fig.StepCountDiagonal = nStepCount;
								MessageBox.Show(sender, Translation.msg_step_count_has_been_adjusted,
									"", MessageBoxButtons.OK, MessageBoxIcon.Warning);
							}
						}
						break;
				}
			}
		}
		/// <summary>
		/// Keeps the step density a divisor of the step count on grid figures. Editing a density
		/// reverts it when it does not divide the count, while editing a count lowers the density
		/// to the largest divisor not above it. The unboxing casts require the changed value to be
		/// boxed as byte or short, and a zero density makes the modulo throw.
		/// </summary>
		public void CheckStepDensity() //step density
		{
			CTrace.TraceStartMethod();
			switch (strPropertyName)
			{
				case "StepDensityX":
					if (fig.StepCountX % (byte)args.ChangedItem.Value != 0 && fig.FigureType == enmFigureType.Grid)
					{
						ResetPropertyValue(Translation.err_invalid_value);
					}
					break;
				case "StepDensityY":
					if (fig.StepCountY % (byte)args.ChangedItem.Value != 0 && fig.FigureType == enmFigureType.Grid)
					{
						ResetPropertyValue(Translation.err_invalid_value);
					}
					break;
				case "StepCountX":
					if ((short)args.ChangedItem.Value % fig.StepDensityX != 0)
					{
						// The figure already holds the new count; with count 10 and density 4 the
						// loop tries 4 and 3 and settles on 2. For X the grid test sits inside the
						// loop, so other figure types leave the density unchanged.
						for (byte i = fig.StepDensityX; i >= 1; i--)
						{
							if (fig.StepCountX % i == 0 && fig.FigureType == enmFigureType.Grid)
							{
								fig.StepDensityX = i;
								MessageBox.Show(sender, "Step density adjusted", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
								break;
							}
						}
					}
					break;
				case "StepCountY":
					// For Y the grid test guards the whole loop instead.
					if ((short)args.ChangedItem.Value % fig.StepDensityY != 0 && fig.FigureType == enmFigureType.Grid)
					{
						for (byte i = fig.StepDensityY; i >= 1; i--)
						{
							if (fig.StepCountY % i == 0)
							{
								fig.StepDensityY = i;
								MessageBox.Show(sender, "Step density adjusted", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
								break;
							}
						}
					}
					break;
			}
			CTrace.TraceEndMethod();
		}
		/// <summary>
		/// Rejects zero or negative distances on any axis.
		/// </summary>
		public void CheckStepLength() //step length
		{
			switch (strPropertyName)
			{
				case "StepDistanceX":
				case "StepDistanceY":
				case "StepDistanceZ":
				case "StepDistanceDiagonal":
					if (Convert.ToDouble(args.ChangedItem.Value) <= 0)
					{
						ResetPropertyValue(Translation.err_invalid_value);
					}
					break;
			}
		}
		/// <summary>
		/// For pitch and roll the span between minimum and maximum must hold at least one step:
		/// minimum 0 and maximum 0.05 with a step of 0.1 is reverted.
		/// </summary>
		public void CheckMinimumAndMaximum() //pitch and roll: Maximum & Minimum
		{
			if (fig.FigureType == enmFigureType.PitchAndRoll)
			{
				if (strPropertyName == "Minimum" || strPropertyName == "Maximum")
				{
					var tmpFig = (CFigPitchAndRoll)fig;
					if ((tmpFig.Maximum - tmpFig.Minimum) < tmpFig.StepDistanceX) //StepDistanceX == StepDistance
					{
						ResetPropertyValue(Translation.err_invalid_value);
					}
				}
			}
		}
		/// <summary>
		/// Warns when a measuring line built from step count and step distance is longer than the
		/// object; nothing is reverted. Name tests use Contains, so a name such as StepCountXREF
		/// also passes the StepCountX test. Any exception is traced and swallowed.
		/// </summary>
		public void CheckStepCount() //step count vs object length & width
		{
			try
			{
				//handle only this types
				if (fig.FigureType == enmFigureType.MeasuringBeam ||
					fig.FigureType == enmFigureType.MeasuringBeamWithFixedSupportPoints ||
					fig.FigureType == enmFigureType.Grid ||
					fig.FigureType == enmFigureType.GridUnionJack)
				{
					// Margins are refreshed here because they enter the line length below.
					fig.UpdateObjectSizeAndMargin();
					// Line length is count times distance plus both margins, rounded to 4 decimals
					// like the object length so tiny float differences do not count: 10 steps of
					// 0.1 with 0.05 margins give 1.1, which exceeds a length of 1.0.
					double dblMeasLineLength = Math.Round(((fig.StepCountX) * fig.StepDistanceX) + fig.Margin.Left + fig.Margin.Right, 4, MidpointRounding.AwayFromZero);
					if (strPropertyName == "ObjectLength" || strPropertyName.Contains("StepCountX") || strPropertyName.Contains("StepDistanceX"))

					{
						if (dblMeasLineLength > Math.Round(fig.ObjectLength, 4, MidpointRounding.AwayFromZero))
						{
							sender.EnumerateAllItems()
										  .Where(item => item.Label.Contains(Translation.txt_step_count) && item.Parent.Label.Trim() == "X").First();
							MessageBox.Show(sender, Translation.msg_change_step_count_x, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
							// Returning here means a too-long X line suppresses any Y warning for
							// the same edit.
							return;
						}
					}
					// The width check applies only when twist is measured or the figure is a grid.
					if (fig.MeasureTwist || fig.FigureType == enmFigureType.Grid || fig.FigureType == enmFigureType.GridUnionJack)
					{
						double dblMeasLineWidth = Math.Round(((fig.StepCountY) * fig.StepDistanceY) + fig.Margin.Front + fig.Margin.Back, 4, MidpointRounding.AwayFromZero);
						if (strPropertyName == "ObjectWidth" || strPropertyName.Contains("StepCountY") || strPropertyName.Contains("StepDistanceY"))

						{
							if (dblMeasLineWidth > Math.Round(fig.ObjectWidth, 4, MidpointRounding.AwayFromZero))
							{
								sender.EnumerateAllItems()
								  .Where(item => item.Label.Contains(Translation.txt_step_count) && item.Parent.Label.Trim() == "Y").First();
								MessageBox.Show(sender, Translation.msg_change_step_count_y, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
							}
						}
					}
				}
				else if (fig.FigureType == enmFigureType.AngleCalsariaSCS || fig.FigureType == enmFigureType.AngleCalsariaSCSWithTwist)
				{
					// Angle figures use no margins; five lines are checked in order, and the first
					// one found too long ends the method.
					double dblMeasLineX = Math.Round(((fig.StepCountX) * fig.StepDistanceX), 4, MidpointRounding.AwayFromZero);
					double dblMeasLineY = Math.Round(((fig.StepCountY) * fig.StepDistanceY), 4, MidpointRounding.AwayFromZero);
					double dblMeasLineZ = Math.Round(((fig.StepCountZ) * fig.StepDistanceZ), 4, MidpointRounding.AwayFromZero);
					double dblSupportLineX = Math.Round(((fig.StepCountXREF) * fig.StepDistanceXREF), 4, MidpointRounding.AwayFromZero);
					double dblSupportLineZ = Math.Round(((fig.StepCountZREF) * fig.StepDistanceZREF), 4, MidpointRounding.AwayFromZero);
					if (strPropertyName == "ObjectLength" || strPropertyName.Contains("StepCountX") || strPropertyName.Contains("StepDistanceX"))

					{
						if (dblMeasLineX > Math.Round(fig.ObjectLength, 4, MidpointRounding.AwayFromZero))
						{
							sender.EnumerateAllItems()
											  .Where(item => item.Label.Contains(Translation.txt_step_count) && item.Parent.Label.Trim().Contains(Translation.txt_measuring_line_length)).First();
							MessageBox.Show(sender, Translation.msg_change_step_count_x, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
							return;
						}
					}
					if (strPropertyName == "ObjectWidth" || strPropertyName.Contains("StepCountY") || strPropertyName.Contains("StepDistanceY"))

					{
						// The Y line counts only when twist is measured.
						if (fig.MeasureTwist && dblMeasLineY > Math.Round(fig.ObjectWidth, 4, MidpointRounding.AwayFromZero))
						{
							sender.EnumerateAllItems()
											  .Where(item => item.Label.Contains(Translation.txt_step_count) && item.Parent.Label.Trim().Contains(Translation.txt_measuring_line_width)).First();
							MessageBox.Show(sender, Translation.msg_change_step_count_y, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
							return;
						}
					}
					if (strPropertyName == "ObjectHeight" || strPropertyName.Contains("StepCountZ") || strPropertyName.Contains("StepDistanceZ"))

					{
						if (dblMeasLineZ > Math.Round(fig.ObjectHeight, 4, MidpointRounding.AwayFromZero))
						{
							sender.EnumerateAllItems()
											  .Where(item => item.Label.Contains(Translation.txt_step_count) && item.Parent.Label.Trim().Contains(Translation.txt_measuring_line_height)).First();
							MessageBox.Show(sender, Translation.msg_change_step_count_z, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
							return;
						}
					}
					if (strPropertyName == "ObjectLength" || strPropertyName.Contains("StepCountXREF") || strPropertyName.Contains("StepDistanceXREF"))

					{
						if (dblSupportLineX > Math.Round(fig.ObjectLength, 4, MidpointRounding.AwayFromZero))
						{
							sender.EnumerateAllItems()
											  .Where(item => item.Label.Contains(Translation.txt_step_count) && item.Parent.Label.Trim().Contains(Translation.txt_support_and_measurement_surface_f2)).First();
							MessageBox.Show(sender, Translation.msg_change_step_count_f2, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
							return;
						}
					}
					if (strPropertyName == "ObjectHeight" || strPropertyName.Contains("StepCountZREF") || strPropertyName.Contains("StepDistanceZREF"))

					{
						if (dblSupportLineZ > Math.Round(fig.ObjectHeight, 4, MidpointRounding.AwayFromZero))
						{
							sender.EnumerateAllItems()
											  .Where(item => item.Label.Contains(Translation.txt_step_count) && item.Parent.Label.Trim().Contains(Translation.txt_support_and_measurement_surface_f1)).First();
							MessageBox.Show(sender, Translation.msg_change_step_count_f1, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);

						}
					}

				}
			}
			catch (Exception exc)
			{
				ErrorEventArguments e = new ErrorEventArguments(MethodInfo.GetCurrentMethod(), exc);
				CTrace.TraceException(this, e);
			}
		}
		/// <summary>
		/// Coerces the measurement base type to one allowed for the figure. The branches are tested
		/// in order and the first matching figure or base figure wins; no message is shown.
		/// </summary>
		public void CheckMeasurementBaseType()
		{
			try
			{
				if (fig.FigureType == enmFigureType.GridUnionJack)
				{
					// Union Jack grids swap a 2D base for Flex_50_300 and an undefined one for
					// Calsaria; any other value is kept.
					if (fig.MeasurementBaseType == enmMeasurementBaseType.Calsaria2D)
					{
						fig.MeasurementBaseType = enmMeasurementBaseType.Flex_50_300;
					}
					else if (fig.MeasurementBaseType == enmMeasurementBaseType.undefined)
					{
						fig.MeasurementBaseType = enmMeasurementBaseType.Calsaria;
					}
				}
				else if (fig.FigureType == enmFigureType.Squareness || fig.FigureType == enmFigureType.AngleCalsariaSCS ||
						fig.BaseFigure == enmBaseFigures.ParallelsVerticalSideBySide ||
						fig.FigureType == enmFigureType.AngleCalsariaSCSWithTwist ||
						fig.BaseFigure == enmBaseFigures.GuidewayVerticalSingle ||
						fig.BaseFigure == enmBaseFigures.GuidewayVerticalInclX ||
						fig.BaseFigure == enmBaseFigures.GuidewayVerticalInclOppInner)
				{
					// These setups accept only these three base types and fall back to BlueLEVEL.
					if (fig.MeasurementBaseType != enmMeasurementBaseType.BlueLEVEL &&
						fig.MeasurementBaseType != enmMeasurementBaseType.calsariaLEVEL &&
						fig.MeasurementBaseType != enmMeasurementBaseType.calsariaLEVELFrame)
					{
						fig.MeasurementBaseType = enmMeasurementBaseType.BlueLEVEL;
					}
				}
				else if (fig.BaseFigure == enmBaseFigures.ParallelsVerticalOppInner)
				{
					if (fig.MeasurementBaseType != enmMeasurementBaseType.calsariaLEVEL && fig.MeasurementBaseType != enmMeasurementBaseType.calsariaLEVELFrame && fig.MeasurementBaseType != enmMeasurementBaseType.Shoulder)
					{
						fig.MeasurementBaseType = enmMeasurementBaseType.calsariaLEVEL;
					}
				}
				else
				{
					// All remaining figures accept these five base types, defaulting to Calsaria.
					if (fig.MeasurementBaseType != enmMeasurementBaseType.Calsaria &&
						fig.MeasurementBaseType != enmMeasurementBaseType.Calsaria2D &&
						fig.MeasurementBaseType != enmMeasurementBaseType.Flex_70_270 &&
						fig.MeasurementBaseType != enmMeasurementBaseType.Flex_50_300 &&
						fig.MeasurementBaseType != enmMeasurementBaseType.ScrewOnBase)
					{
						fig.MeasurementBaseType = enmMeasurementBaseType.Calsaria;
					}
				}
			}
			catch (Exception exc)
			{
				ErrorEventArguments e = new ErrorEventArguments(MethodInfo.GetCurrentMethod(), exc);
				CTrace.TraceException(this, e);
			}
		}

		/// <summary>
		/// PropertyValueChanged is raised after the grid has stored the new value, so the old value
		/// from the event arguments is written back through the same descriptor once the warning is
		/// closed.
		/// </summary>
		private void ResetPropertyValue(string strMessage)
		{
			MessageBox.Show(sender, strMessage,
							"", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			args.ChangedItem.PropertyDescriptor.SetValue(fig, args.OldValue);
		}
		public void Dispose()
		{
		}
	}
}
