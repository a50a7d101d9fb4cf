/*
 * Shows a CMargin, whose six sides are stored in meters, as one summary line in the current length
 * unit, using the four sides that belong to the owning figure's coordinate plane. While
 * formatting, it also switches the Browsable attribute of the margin's six properties so that the
 * expanded grid shows only the matching sides, or no sides for grid figures. The context instance
 * must be a CFigure and the value a CMargin, because both casts throw otherwise.
 */
using System;
using System.Security.Permissions;
using System.Globalization;
using System.ComponentModel;
using System.Windows.Forms;
using Calsaria.Support.Units;

namespace Calsaria.Mts.Measurement
{
  public class CMarginTypeConverter : ExpandableObjectConverter
  {
    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, Object value, Type destinationType)
    {
      if (destinationType == typeof(string))
      {
        LengthUnit unit = CMeasurement.LengthUnit;
        UnitFormatSettings formatSetting = CMeasurement.LengthUnitFormat;
        CFigure fig = (CFigure)context.Instance;

        CMargin objMargin = (CMargin)value;

        Length lenLeft = new Length(LengthUnit.Meter, objMargin.Left).ToUnit(unit);
        Length lenTop = new Length(LengthUnit.Meter, objMargin.Top).ToUnit(unit);
        Length lenRight = new Length(LengthUnit.Meter, objMargin.Right).ToUnit(unit);
        Length lenBottom = new Length(LengthUnit.Meter, objMargin.Bottom).ToUnit(unit);
        Length lenFront = new Length(LengthUnit.Meter, objMargin.Front).ToUnit(unit);
        Length lenBack = new Length(LengthUnit.Meter, objMargin.Back).ToUnit(unit);

        string strText = "";
        // A plane other than XY, XZ or YZ leaves the text empty. For example, in XY the text is
        // L:, R:, F: and B: with the left, right, front and back values, each in the current unit
        // and format.
        switch (fig.CoordinatePlain)
        {
          case enmCoordinatePlain.XY:
            strText = "L:" + lenLeft.InUnit.ToString(formatSetting.FormatString) + "  ";
            strText += "R:" + lenRight.InUnit.ToString(formatSetting.FormatString) + "  ";
            strText += "F:" + lenFront.InUnit.ToString(formatSetting.FormatString) + "  ";
            strText += "B:" + lenBack.InUnit.ToString(formatSetting.FormatString);
            break;
          case enmCoordinatePlain.XZ:
            strText = "L:" + lenLeft.InUnit.ToString(formatSetting.FormatString) + "   ";
            strText += "R:" + lenRight.InUnit.ToString(formatSetting.FormatString) + "   ";
            strText += "T:" + lenTop.InUnit.ToString(formatSetting.FormatString) + "  ";
            strText += "B:" + lenBottom.InUnit.ToString(formatSetting.FormatString);
            break;
          case enmCoordinatePlain.YZ:
            strText = "T:" + lenTop.InUnit.ToString(formatSetting.FormatString) + "  ";
            strText += "B:" + lenBottom.InUnit.ToString(formatSetting.FormatString) + "  ";
            strText += "F:" + lenFront.InUnit.ToString(formatSetting.FormatString) + "  ";
            strText += "B:" + lenBack.InUnit.ToString(formatSetting.FormatString);
            break;
        }

        // Visibility is set again every time the summary is formatted, so it follows the figure's
        // current type and plane.
        SetPropertyVisibility(fig, objMargin);

        return strText;
      }
      return base.ConvertTo(context, culture, value, destinationType);
    }

    private void SetPropertyVisibility(CFigure fig, CMargin objMargin)
    {
      // Grid and GridUnionJack figures hide all six sides, so the expanded margin shows none of
      // them.
      if (fig.FigureType == enmFigureType.Grid || fig.FigureType == enmFigureType.GridUnionJack)
      {
        SetBrowsableAttributValue(objMargin, "Left", false);
        SetBrowsableAttributValue(objMargin, "Right", false);
        SetBrowsableAttributValue(objMargin, "Top", false);
        SetBrowsableAttributValue(objMargin, "Bottom", false);
        SetBrowsableAttributValue(objMargin, "Front", false);
        SetBrowsableAttributValue(objMargin, "Back", false);
      }
      else
      {
        // Each plane shows the four sides used in the summary text and hides the other two. A
        // plane that is not listed leaves the attributes as they were.
        switch (fig.CoordinatePlain)
        {
          case enmCoordinatePlain.XY:
            SetBrowsableAttributValue(objMargin, "Left", true);
            SetBrowsableAttributValue(objMargin, "Right", true);
            SetBrowsableAttributValue(objMargin, "Top", false);
            SetBrowsableAttributValue(objMargin, "Bottom", false);
            SetBrowsableAttributValue(objMargin, "Front", true);
            SetBrowsableAttributValue(objMargin, "Back", true);
            break;
          case enmCoordinatePlain.XZ:
            SetBrowsableAttributValue(objMargin, "Left", true);
            SetBrowsableAttributValue(objMargin, "Right", true);
            SetBrowsableAttributValue(objMargin, "Top", true);
            SetBrowsableAttributValue(objMargin, "Bottom", true);
            SetBrowsableAttributValue(objMargin, "Front", false);
            SetBrowsableAttributValue(objMargin, "Back", false);
            break;
          case enmCoordinatePlain.YZ:
            SetBrowsableAttributValue(objMargin, "Left", false);
            SetBrowsableAttributValue(objMargin, "Right", false);
            SetBrowsableAttributValue(objMargin, "Top", true);
            SetBrowsableAttributValue(objMargin, "Bottom", true);
            SetBrowsableAttributValue(objMargin, "Front", true);
            SetBrowsableAttributValue(objMargin, "Back", true);
            break;
        }
      }
    }
    private void SetBrowsableAttributValue(object obj, string strPropertyName, bool blnValue)
    {
      // BrowsableAttribute has no setter, so the private browsable field is written by reflection.
      // The attribute comes from the type's property descriptors, so the change applies to the
      // CMargin type and therefore to every margin shown, not only obj.
      BrowsableAttribute attribute = (BrowsableAttribute)TypeDescriptor.GetProperties(obj.GetType())[strPropertyName].Attributes[typeof(BrowsableAttribute)];

      attribute.GetType().GetField("browsable", System.Reflection.BindingFlags.Instance |
                                                    System.Reflection.BindingFlags.NonPublic).SetValue(attribute, blnValue);
    }
  }
}
