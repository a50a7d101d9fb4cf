/*
 * Limits the twist symmetry choices to Left and Center for CircleWithTwist,
 * CircleWithExcessBothSides and CircleWithTwistWheel figures. The same limit applies to a
 * LineWithTwist figure with at most one step in X. Other figures get the full base list.
 */
using System;
using System.ComponentModel;

namespace Calsaria.Mts.Measurement
{
  class CEnumTwistSymmetrieTypeConverter : CEnumDescriptionTypeConverter
  {
    public CEnumTwistSymmetrieTypeConverter(System.Type type) : base(type)
    {
    }
    public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
    {
      if (context.Instance.GetType().IsSubclassOf(typeof(CFigure)))
      {
        CFigure figure = (CFigure)context.Instance;

        switch (figure.FigureType)
        {
          case enmFigureType.LineWithTwist:
            // For example, StepCountX of 1 or 0 gives Left and Center, while StepCountX of 2 falls
            // back to the base list.
            if (figure.StepCountX <= 1)
              return new TypeConverter.StandardValuesCollection(new enmTwistSymmetry[]{enmTwistSymmetry.Left, 
              enmTwistSymmetry.Center});
            else
              return base.GetStandardValues(context);
          case enmFigureType.CircleWithTwist:
          case enmFigureType.CircleWithExcessBothSides:
          case enmFigureType.CircleWithTwistWheel:
            return new TypeConverter.StandardValuesCollection(new enmTwistSymmetry[]{enmTwistSymmetry.Left,
            enmTwistSymmetry.Center});
          default:
            return base.GetStandardValues(context);
        }
      }
      else
        return base.GetStandardValues(context);
    }
  }
}
