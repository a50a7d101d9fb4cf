/*
 * Formats the measurement device of a CFigure property as its name followed by its states in
 * parentheses. As a side effect it sets the image shown beside the property through the property's
 * ImageAttribute, choosing between a picture of the figure's measurement base and the device's own
 * image. A device no longer found among the known devices is removed from the figure and shown as
 * empty text.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;

using Calsaria.Mts.Devices;
using Calsaria.Support;

namespace Calsaria.Mts.Measurement
{
  public class CMeasurementDeviceTypeConverter : TypeConverter
  {
    public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture,
            object value, Type destinationType)
    {
      if (destinationType == typeof(string))
      {
        CFigure fig = (CFigure)context.Instance;
        // The property must carry an ImageAttribute. Its ImageResource is written on every string
        // conversion, so it always reflects the last value formatted.
        ImageAttribute attributeImage = (ImageAttribute)context.PropertyDescriptor.Attributes[typeof(ImageAttribute)];
        Image img = null;

        // Only the four listed base types select a picture. Any other base leaves img null, so the
        // branches below that use the base picture clear the image.
        switch (fig.MeasurementBaseType)
        {
          case enmMeasurementBaseType.BlueLEVEL:
            img = Properties.Resources.img_calsaria_base_angle;
            break;
          case enmMeasurementBaseType.calsariaLEVEL:
            img = Properties.Resources.img_calsaria_base_calsaria_level;
            break;
          case enmMeasurementBaseType.calsariaLEVELFrame:
            img = Properties.Resources.img_calsaria_base_frame;
            break;
          case enmMeasurementBaseType.Shoulder:
            img = Properties.Resources.img_calsaria_base_shoulder;
            break;
        }

        if (value != null)
        {
          CMeasurementDevice objMeasurementDevice = (CMeasurementDevice)value;
          // Devices are matched by Name against CMeasurementDeviceManager.KnownMeasurementDevices,
          // not by reference.
          CMeasurementDevice objDevice = CMeasurementDeviceManager.KnownMeasurementDevices.Find(delegate(CMeasurementDevice p) { return p.Name == objMeasurementDevice.Name; });

          if (objDevice == null)
          {
            //Dem Element wurde ein Messmittel zugeordnet, dass der ausgewählten Messbasis im Properties-Fenster
            //nicht mehr verfügbar ist oder nicht mehr im Pool vorhanden ist. Es wird über den ListView
            //aus Figure entfernt.
            CFigureDevice fd = fig.FigureDevices.Find(delegate(CFigureDevice p) { return p.Device.Name == objMeasurementDevice.Name; });
            // Find returns the first match, so only the first figure device with that name is
            // removed.
            if (fd != null)
              fig.FigureDevices.Remove(fd);

            // The base picture is used for the angle device property. It is also used for the
            // plain device property when the figure is a squareness figure or one of the four
            // listed vertical base figures. Otherwise the image is cleared.
            if (context.PropertyDescriptor.DisplayName == Translation.txt_measurement_device_angle ||
                     ((context.PropertyDescriptor.DisplayName == Translation.txt_measurement_device) && (fig.FigureType == enmFigureType.Squareness || fig.BaseFigure == enmBaseFigures.ParallelsVerticalOppInner || fig.BaseFigure == enmBaseFigures.ParallelsVerticalSideBySide || fig.BaseFigure == enmBaseFigures.GuidewayVerticalInclOppInner || fig.BaseFigure == enmBaseFigures.GuidewayVerticalInclX)))
              attributeImage.ImageResource = img;
            else
              attributeImage.ImageResource = null;
          }
          else
          {
            // The condition is the same as above, but the fallback is the found device's own image
            // instead of no image.
            if (context.PropertyDescriptor.DisplayName == Translation.txt_measurement_device_angle ||
                     ((context.PropertyDescriptor.DisplayName == Translation.txt_measurement_device) && (fig.FigureType == enmFigureType.Squareness || fig.BaseFigure == enmBaseFigures.ParallelsVerticalOppInner || fig.BaseFigure == enmBaseFigures.ParallelsVerticalSideBySide || fig.BaseFigure == enmBaseFigures.GuidewayVerticalInclOppInner || fig.BaseFigure == enmBaseFigures.GuidewayVerticalInclX)))
              attributeImage.ImageResource = img;
            else
              attributeImage.ImageResource = objDevice.DeviceImage;

            // Only this branch returns text; a device named D with states S shows as "D (S)".
            return objDevice.Name + " (" + objDevice.DeviceStates + ")";
          }
        }
        else
        {
          if (context.PropertyDescriptor.DisplayName == Translation.txt_measurement_device_angle ||
                     ((context.PropertyDescriptor.DisplayName == Translation.txt_measurement_device) && (fig.FigureType == enmFigureType.Squareness || fig.BaseFigure == enmBaseFigures.ParallelsVerticalOppInner || fig.BaseFigure == enmBaseFigures.ParallelsVerticalSideBySide || fig.BaseFigure == enmBaseFigures.GuidewayVerticalInclOppInner || fig.BaseFigure == enmBaseFigures.GuidewayVerticalInclX)))
            attributeImage.ImageResource = img;
          else
            attributeImage.ImageResource = null;
        }
        // A null device, or one that is no longer known, displays as an empty string.
        return "";
      }
      return base.ConvertTo(context, culture, value, destinationType);
    }

    public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
    {
      return base.ConvertFrom(context, culture, value);
    }
  }
}
