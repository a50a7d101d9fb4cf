/*
 * Chooses the jig types offered for a figure from its guideway type, with a fixed list for each
 * listed guideway. Any other guideway, or an instance that is not a CFigure subclass, gets the
 * full list from CEnumDescriptionTypeConverter.
 */
using System;
using System.ComponentModel;

namespace Calsaria.Mts.Measurement
{
  class CEnumJigDescriptionTypeConverter : CEnumDescriptionTypeConverter
  {
    public CEnumJigDescriptionTypeConverter(System.Type type) : base(type)
    {
    }
    public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
    {
      if (context.Instance.GetType().IsSubclassOf(typeof(CFigure)))
      {
        CFigure fig = (CFigure)context.Instance;

        switch (fig.GuideWayType)
        {
          // Only FlatFlatH allows the measuring beam together with all three triangle jigs.
          // FlatNotchH drops the beam, and FlatSingleH, NotchSingleH and FlatFlatOneAboveTheOtherV
          // allow the beam alone.
          case enmGuideWayType.FlatFlatH:
            return new TypeConverter.StandardValuesCollection(new enmJigType[]{enmJigType.MeasuringBeam,
          enmJigType.JigTriangleRefLeft,enmJigType.JigTriangleRefCenter,enmJigType.JigTriangleRefRight});
          case enmGuideWayType.FlatNotchH:
            return new TypeConverter.StandardValuesCollection(new enmJigType[]{enmJigType.JigTriangleRefLeft,
          enmJigType.JigTriangleRefCenter,enmJigType.JigTriangleRefRight});
          case enmGuideWayType.FlatFlatSideBySideV:
            return new TypeConverter.StandardValuesCollection(new enmJigType[]{enmJigType.JigAngularDevice});
          case enmGuideWayType.FlatSingleH:
            return new TypeConverter.StandardValuesCollection(new enmJigType[]{enmJigType.MeasuringBeam});
          case enmGuideWayType.NotchSingleH:
            return new TypeConverter.StandardValuesCollection(new enmJigType[]{enmJigType.MeasuringBeam});
          case enmGuideWayType.FlatFlatOneAboveTheOtherV:
            return new TypeConverter.StandardValuesCollection(new enmJigType[]{enmJigType.MeasuringBeam});
          // An Unknown guideway offers only the Unknown jig.
          case enmGuideWayType.Unknown:
            return new TypeConverter.StandardValuesCollection(new enmJigType[]{enmJigType.Unknown});
          default:
            return base.GetStandardValues(context);
        }
      }
      else
        return base.GetStandardValues(context);
    }
  }
}
