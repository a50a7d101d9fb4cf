/*
 * Narrows the axis measurement modes offered for a figure, first by its jig type and then, when no
 * jig rule applies, by its figure type and measurement base. An instance that is not a CFigure
 * subclass gets the full list from CEnumDescriptionTypeConverter.
 */
using System.ComponentModel;

namespace Calsaria.Mts.Measurement
{
  class CEnumAxisMeasurementModeDescriptionTypeConverter : CEnumDescriptionTypeConverter
  {
    public CEnumAxisMeasurementModeDescriptionTypeConverter(System.Type type) : base(type)
    {
    }
    public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
    {
      // IsSubclassOf is false for CFigure itself, so a plain CFigure instance also falls through
      // to the full list.
      if (context.Instance.GetType().IsSubclassOf(typeof(CFigure)))
      {
        CFigure fig = (CFigure)context.Instance;

        switch (fig.JigType)
        {
          // The measuring beam and angular device jigs are limited to SingleAxis, while the three
          // triangle jigs offer both SingleAxis and MultiAxis.
          case enmJigType.MeasuringBeam:
            return new TypeConverter.StandardValuesCollection(new enmAxisMeasurementMode[] { enmAxisMeasurementMode.SingleAxis });
          case enmJigType.JigTriangleRefLeft:
          case enmJigType.JigTriangleRefRight:
          case enmJigType.JigTriangleRefCenter:
            return new TypeConverter.StandardValuesCollection(new enmAxisMeasurementMode[] { enmAxisMeasurementMode.SingleAxis, enmAxisMeasurementMode.MultiAxis });
          case enmJigType.JigAngularDevice:
            return new TypeConverter.StandardValuesCollection(new enmAxisMeasurementMode[] { enmAxisMeasurementMode.SingleAxis });
          // With no jig restriction, a pitch-and-roll figure on a Calsaria2D base allows only
          // multi-axis; all other figures get every mode.
          default:
            if(fig.FigureType == enmFigureType.PitchAndRoll && fig.MeasurementBaseType == enmMeasurementBaseType.Calsaria2D)
            {
              return new TypeConverter.StandardValuesCollection(new enmAxisMeasurementMode[] { enmAxisMeasurementMode.MultiAxis });
            }
            else
              return base.GetStandardValues(context);
        }
      }
      return base.GetStandardValues(context);
    }
  }
}
