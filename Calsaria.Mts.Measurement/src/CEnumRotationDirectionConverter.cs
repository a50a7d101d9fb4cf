/*
 * For a CFigure subclass whose figure type is Wobble, offers exactly Anticlockwise and Clockwise
 * as rotation directions. Every other case returns the base list.
 */
using System;
using System.ComponentModel;

namespace Calsaria.Mts.Measurement
{
  class CEnumRotationDirectionConverter : CEnumDescriptionTypeConverter
  {
    public CEnumRotationDirectionConverter(System.Type type) : base(type)
    {
    }
    public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
    {
      if (context.Instance.GetType().IsSubclassOf(typeof(CFigure)))
      {
        CFigure fig = (CFigure)context.Instance;

        if (fig.FigureType == enmFigureType.Wobble)
        {
          return new TypeConverter.StandardValuesCollection(new enmRotationDirection[]{enmRotationDirection.Anticlockwise,
          enmRotationDirection.Clockwise});
        }
        else
          return base.GetStandardValues(context);
      }
      else
        return base.GetStandardValues(context);
    }
  }
}
