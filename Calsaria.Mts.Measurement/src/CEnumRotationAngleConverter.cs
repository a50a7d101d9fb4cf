/*
 * Restricts the rotation angles offered for a figure by its base figure. GuidewayHorizontalSingle,
 * GuidewayHorizontal and GuidewayVerticalOneAboveOther get Angle0 and Angle90.
 * GuidewayVerticalSingle and the two inclined vertical guideways get all four angles, and every
 * other case gets the base list.
 */
using System;
using System.ComponentModel;

namespace Calsaria.Mts.Measurement
{
  class CEnumRotationAngleConverter : CEnumDescriptionTypeConverter
  {
    public CEnumRotationAngleConverter(System.Type type) : base(type)
    {
    }
    public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
    {
      // Only subclasses of CFigure are inspected; IsSubclassOf returns false for CFigure itself.
      if (context.Instance.GetType().IsSubclassOf(typeof(CFigure)))
      {
        CFigure fig = (CFigure)context.Instance;
        switch (fig.BaseFigure)
        {
          case enmBaseFigures.GuidewayHorizontalSingle:
          case enmBaseFigures.GuidewayHorizontal:
          case enmBaseFigures.GuidewayVerticalOneAboveOther:
            return new TypeConverter.StandardValuesCollection(new enmRotationAngle[]{enmRotationAngle.Angle0,
            enmRotationAngle.Angle90});
          case enmBaseFigures.GuidewayVerticalSingle:
          case enmBaseFigures.GuidewayVerticalInclX:
          case enmBaseFigures.GuidewayVerticalInclOppInner:
            return new TypeConverter.StandardValuesCollection(new enmRotationAngle[]{enmRotationAngle.Angle0,
          enmRotationAngle.Angle90,enmRotationAngle.Angle180,enmRotationAngle.Angle270});
          default:
            return base.GetStandardValues(context);
        }
      }
      else
        return base.GetStandardValues(context);
    }
  }
}
