/*
 * Narrows the ways of measurement to WithoutReference and TerminalInput for the four wheel and
 * squareness circle figure types, and for complex figures whose children are all spindles.
 * Everything else gets the base list.
 */
using System;
using System.ComponentModel;

namespace Calsaria.Mts.Measurement
{
  class CEnumWayOfMeasurementTypeConverter : CEnumDescriptionTypeConverter
  {
    public CEnumWayOfMeasurementTypeConverter(System.Type type) : base(type)
    {
    }
    public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
    {
      if (context.Instance.GetType().IsSubclassOf(typeof(CFigure)))
      {
        CFigure fig = (CFigure)context.Instance;

        switch (fig.FigureType)
        {
          case enmFigureType.CircleWithTwistWheel:
          case enmFigureType.CircleWithTwistWheelLift:
          case enmFigureType.CircleWithSquareness:
          case enmFigureType.CircleWithTwistWheelAngle:
            return new TypeConverter.StandardValuesCollection(new enmWayOfMeasurement[]{enmWayOfMeasurement.WithoutReference,
          enmWayOfMeasurement.TerminalInput});
          case enmFigureType.ComplexFigure:
            // The filter counts the child figures whose type is not a spindle. A count of zero
            // selects the short list, and this includes a complex figure with no children at all.
            if (fig.ChildFigures.FindAll(delegate(CFigure f) { return !f.FigureType.IsSpindle(); }).Count == 0)
            {
              return new TypeConverter.StandardValuesCollection(new enmWayOfMeasurement[]{enmWayOfMeasurement.WithoutReference,
          enmWayOfMeasurement.TerminalInput});
            }
            else
              return base.GetStandardValues(context);
          default:
            return base.GetStandardValues(context);
        }
      }
      else
        return base.GetStandardValues(context);
    }
  }
}
