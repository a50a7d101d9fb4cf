/*
 * Offers only PosX, NegX, PosY and NegY as measurement directions for a figure whose base figure
 * is GuidewayVerticalInclX, GuidewayVerticalInclOppInner or GuidewayVerticalInclY. Every other
 * base figure, and any instance that is not a CFigure subclass, gets the base list.
 */
using System.ComponentModel;
using System;

namespace Calsaria.Mts.Measurement
{
  class CEnumInclinationDirectionTypeConverter : CEnumDescriptionTypeConverter
  {
    public CEnumInclinationDirectionTypeConverter(System.Type type) : base(type)
    {
    }

    public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
    {
      if (context.Instance.GetType().IsSubclassOf(typeof(CFigure)))
      {
        CFigure fig = (CFigure)context.Instance;
        switch (fig.BaseFigure)
        {
          case enmBaseFigures.GuidewayVerticalInclX:
          case enmBaseFigures.GuidewayVerticalInclOppInner:
          case enmBaseFigures.GuidewayVerticalInclY:

            return new TypeConverter.StandardValuesCollection(new enmMeasurementDirection[] { enmMeasurementDirection.PosX, 
            enmMeasurementDirection.NegX,enmMeasurementDirection.PosY,enmMeasurementDirection.NegY});
          default:
            return base.GetStandardValues(context);
        }
      }
      else
        return base.GetStandardValues(context);
    }
  }
}
