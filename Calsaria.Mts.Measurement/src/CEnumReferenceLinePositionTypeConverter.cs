/*
 * Offers the reference line positions that suit a figure's guideway type: Front and Behind for
 * FlatFlatH and FlatNotchH, Left and Right for FlatFlatSideBySideV, Top and Bottom for
 * FlatFlatOneAboveTheOtherV, and Unknown for an Unknown guideway. Other guideways, and instances
 * that are not a CFigure subclass, get the base list.
 */
using System;
using System.ComponentModel;

namespace Calsaria.Mts.Measurement
{
  public class CEnumReferenceLinePositionTypeConverter : CEnumDescriptionTypeConverter
  {
    public CEnumReferenceLinePositionTypeConverter(System.Type type) : base(type)
    {
    }
    public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
    {
      if (context.Instance.GetType().IsSubclassOf(typeof(CFigure)))
      {
        CFigure fig = (CFigure)context.Instance;
        // The choice depends only on the guideway type, not on the jig that has been selected.
        switch (fig.GuideWayType)
        {
          case enmGuideWayType.FlatFlatH:
          case enmGuideWayType.FlatNotchH:
            return new TypeConverter.StandardValuesCollection(new enmReferenceLinePosition[]{enmReferenceLinePosition.Front,
          enmReferenceLinePosition.Behind});
          case enmGuideWayType.FlatFlatSideBySideV:
            return new TypeConverter.StandardValuesCollection(new enmReferenceLinePosition[]{enmReferenceLinePosition.Left,
          enmReferenceLinePosition.Right});
          // FlatSingleH and NotchSingleH get an empty collection, so no position is offered at
          // all, rather than the full list.
          case enmGuideWayType.FlatSingleH:
            return new TypeConverter.StandardValuesCollection(new enmReferenceLinePosition[]{});
          case enmGuideWayType.NotchSingleH:
            return new TypeConverter.StandardValuesCollection(new enmReferenceLinePosition[]{});
          case enmGuideWayType.FlatFlatOneAboveTheOtherV:
            return new TypeConverter.StandardValuesCollection(new enmReferenceLinePosition[]{enmReferenceLinePosition.Top,
          enmReferenceLinePosition.Bottom});
          case enmGuideWayType.Unknown:
            return new TypeConverter.StandardValuesCollection(new enmReferenceLinePosition[]{enmReferenceLinePosition.Unknown});
          default:
            return base.GetStandardValues(context);
        }
      }
      else
        return base.GetStandardValues(context);
    }
  }
}
