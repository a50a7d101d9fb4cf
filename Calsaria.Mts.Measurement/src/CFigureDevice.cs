/*
 * Pairs a measurement device with how it is placed in a figure: the signed direction it measures
 * along, its inclination direction, and flags that mark it as a measurement, yaw, F1 or F2 surface
 * device, or as hidden. Objects are built either directly from these values or from an XML node.
 * In the XML case, ReadXml fills the placement fields and then has CMeasurementDevice.ReadXml
 * rebuild the device from the same node through the device manager. WriteXml emits one element
 * with the device's identity and settings followed by the placement fields. Clone and Dispose both
 * act on the single device reference, which a clone shares with its source.
 */
using System;
using System.Linq;
using System.Xml;
using Calsaria.Mts.Devices;
using Calsaria.Mts.Database;

namespace Calsaria.Mts.Measurement
{
    [Serializable]
    public class CFigureDevice : ICloneable
    {
        #region Member Variables

        private CMeasurementDevice md;
        /// <summary>
        /// Signed measuring direction. Direction reduces it to an axis, and XML stores it as its
        /// byte value.
        /// </summary>
        private enmMeasurementDirection deviceDirection;
        private enmMeasurementDirection inclinationDirection;
        private bool blnIsMeasurementDevice = true;
        private bool blnIsYawDevice;
        private bool blnIsSurfaceDeviceF1;
        private bool blnIsSurfaceDeviceF2;
        /// <summary>
        /// Kept only in memory: WriteXml and ReadXml do not carry this flag, so an object read back
        /// from XML always starts not hidden.
        /// </summary>
        private bool blnIsHidden;

        #endregion

        #region Accessors

        public CMeasurementDevice Device
        {
            get { return md; }
        }

        public enmMeasurementDirection DeviceDirection
        {
            get { return deviceDirection; }
        }

        public enmMeasurementDirection InclinationDirection
        {
            get { return inclinationDirection; }
        }

        /// <summary>
        /// Worked out from deviceDirection on every read, with the sign dropped.
        /// </summary>
        public enmDirection Direction
        {
            get { return GetDirection(); }
        }

        public bool IsMeasurementDevice
        {
            get { return blnIsMeasurementDevice; }
        }

        public bool IsYawDevice
        {
            get { return blnIsYawDevice; }
            set { blnIsYawDevice = value; }
        }

        public bool IsSurfaceDeviceF1
        {
            get { return blnIsSurfaceDeviceF1; }
            set { blnIsSurfaceDeviceF1 = value; }
        }

        public bool IsSurfaceDeviceF2
        {
            get { return blnIsSurfaceDeviceF2; }
            set { blnIsSurfaceDeviceF2 = value; }
        }

        public bool IsHidden
        {
            get { return blnIsHidden; }
            set { blnIsHidden = value; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// The yaw, surface and hidden flags stay false with this overload.
        /// </summary>
        public CFigureDevice(CMeasurementDevice md, bool blnIsMeasurementDevice,
                             enmMeasurementDirection deviceDirection, enmMeasurementDirection inclinationDirection)
        {
            this.md = md;
            this.blnIsMeasurementDevice = blnIsMeasurementDevice;
            this.deviceDirection = deviceDirection;
            this.inclinationDirection = inclinationDirection;
        }

        public CFigureDevice(CMeasurementDevice md, bool blnIsMeasurementDevice,
                             enmMeasurementDirection deviceDirection, enmMeasurementDirection inclinationDirection,
                             bool blnIsYawDevice, bool blnIsSurfaceDeviceF1, bool blnIsSurfaceDeviceF2)
        {
            this.md = md;
            this.blnIsMeasurementDevice = blnIsMeasurementDevice;
            this.deviceDirection = deviceDirection;
            this.inclinationDirection = inclinationDirection;
            this.blnIsYawDevice = blnIsYawDevice;
            this.blnIsSurfaceDeviceF1 = blnIsSurfaceDeviceF1;
            this.blnIsSurfaceDeviceF2 = blnIsSurfaceDeviceF2;
        }

        /// <summary>
        /// Every field except the hidden flag comes from the node. See ReadXml for which child
        /// elements must be present.
        /// </summary>
        public CFigureDevice(XmlNode xn, CMeasurementDeviceManager objDeviceManager)
        {
            ReadXml(xn, objDeviceManager);
        }

        /// <summary>
        /// Drops the sign, e.g. NegY and PosY both give Y, and PosXYZ and NegXYZ give XYZ. Any
        /// value not listed gives None.
        /// </summary>
        private enmDirection GetDirection()
        {
            switch (deviceDirection)
            {
                case enmMeasurementDirection.PosX:
                case enmMeasurementDirection.NegX:
                    return enmDirection.X;
                case enmMeasurementDirection.PosY:
                case enmMeasurementDirection.NegY:
                    return enmDirection.Y;

                case enmMeasurementDirection.PosZ:
                case enmMeasurementDirection.NegZ:
                    return enmDirection.Z;

                case enmMeasurementDirection.PosXYZ:
                case enmMeasurementDirection.NegXYZ:
                    return enmDirection.XYZ;

                default:
                    return enmDirection.None;
            }
        }

        #endregion

        #region Setter

        /// <summary>
        /// Only the reference is replaced. The previous device is not disposed here.
        /// </summary>
        public void SetDevice(CMeasurementDevice md)
        {
            this.md = md;
        }

        #endregion

        #region IO

        /// <summary>
        /// The caller picks the element name, so the same layout can sit under different tags.
        /// ReadXml expects these child names back. Enums are written as byte numbers and booleans
        /// as "true" or "false".
        /// </summary>
        public void WriteXml(XmlWriter xw, string strStartElementName)
        {
            xw.WriteStartElement(strStartElementName);

            // With no device, id 0 and empty strings or zeros fill every device field, while the
            // placement fields below are still written.
            xw.WriteAttributeString("id", XmlConvert.ToString(md == null ? 0 : Convert.ToInt32(md.ID)));
            xw.WriteElementString("name", md == null ? "" : md.Name);
            xw.WriteElementString("serial_number", md == null ? "" : md.SerialNumber);
            xw.WriteElementString("serial_number_wybus", md == null ? "" : md.SerialNumberWyBus);
            xw.WriteElementString("index_wybus", XmlConvert.ToString(md == null ? 0 : md.WyBusAddress));
            // Writing changes the device itself. A port name containing slashes is cut to the text
            // after the last slash, e.g. "/dev/ttyUSB0" becomes "ttyUSB0", and that shorter name
            // stays on md after the call.
            if (md != null)
                if (md.SerialPortName.Contains('/'))
                {
                    var strComNamePrefix = md.SerialPortName.Split('/').Last();
                    md.SerialPortName = strComNamePrefix;
                }
            xw.WriteElementString("serial_port_name", md == null ? "" : md.SerialPortName);
            xw.WriteElementString("measurement_device_type",
                                  XmlConvert.ToString(md == null ? 0 : (byte)md.MeasurementDeviceType));
            xw.WriteElementString("device_type_name", md == null ? "" : md.DeviceTypeName);
            xw.WriteElementString("calsaria_device_type",
                                  XmlConvert.ToString(md == null ? 0 : (byte)md.CalsariaDeviceType));
            xw.WriteElementString("axis", XmlConvert.ToString(md == null ? 0 : (byte)md.Axis));
            xw.WriteElementString("is_multiaxis_device", XmlConvert.ToString(md != null && md.IsMultiAxisDevice));
            xw.WriteElementString("device_direction", XmlConvert.ToString((byte)deviceDirection));
            xw.WriteElementString("inclination_direction", XmlConvert.ToString((byte)inclinationDirection));
            xw.WriteElementString("is_measurement_device", XmlConvert.ToString(blnIsMeasurementDevice));
            xw.WriteElementString("is_yaw_device", XmlConvert.ToString(blnIsYawDevice));
            xw.WriteElementString("is_surface_device_f1", XmlConvert.ToString(blnIsSurfaceDeviceF1));
            xw.WriteElementString("is_surface_device_f2", XmlConvert.ToString(blnIsSurfaceDeviceF2));
            // Only the horizontal standard deviation is written. The element is empty when there
            // is no device.
            xw.WriteElementString("standard_deviation",
                                  md == null ? "" : XmlConvert.ToString(md.StandardDeviationHorizontal));
            xw.WriteElementString("is_standard_deviation_calculated",
                                  XmlConvert.ToString(md != null && md.IsStandardDeviationHorizontalCalculated));
            
            xw.WriteEndElement();
        }

        /// <summary>
        /// device_direction, inclination_direction, is_measurement_device and is_yaw_device must
        /// exist with text content, or reading FirstChild.Value throws. The two surface flags are
        /// optional and default to false when their element is absent.
        /// </summary>
        private void ReadXml(XmlNode xn, CMeasurementDeviceManager objDeviceManager)
        {
            // The byte is cast straight back to the enum, so a number with no named member is kept
            // as it is, and Direction then reports None.
            deviceDirection = (enmMeasurementDirection)XmlConvert.ToByte(xn["device_direction"].FirstChild.Value);
            inclinationDirection = (enmMeasurementDirection)XmlConvert.ToByte(xn["inclination_direction"].FirstChild.Value);
            blnIsMeasurementDevice = XmlConvert.ToBoolean(xn["is_measurement_device"].FirstChild.Value);
            blnIsYawDevice = XmlConvert.ToBoolean(xn["is_yaw_device"].FirstChild.Value);
            blnIsSurfaceDeviceF1 = xn["is_surface_device_f1"] != null && XmlConvert.ToBoolean(xn["is_surface_device_f1"].FirstChild.Value);
            blnIsSurfaceDeviceF2 = xn["is_surface_device_f2"] != null && XmlConvert.ToBoolean(xn["is_surface_device_f2"].FirstChild.Value);

            // The device is read last, from the same node that WriteXml filled with the device's
            // id, name, serial numbers and other settings.
            md = CMeasurementDevice.ReadXml(xn, objDeviceManager);
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// MemberwiseClone copies both directions and all five flags. SetDevice then assigns the
        /// same device reference, so source and clone share one device object, and clearing its ID
        /// here clears it for the source too.
        /// </summary>
        public object Clone()
        {
            var objClone = (CFigureDevice)(MemberwiseClone());
            objClone.SetDevice(md);
            if (objClone.Device != null)
                objClone.Device.ID = null;
            return objClone;
        }

        #endregion

        /// <summary>
        /// Because clones share md, disposing one object also disposes the device the others still
        /// reference. Afterwards Device is null, so WriteXml writes the empty defaults.
        /// </summary>
        public void Dispose()
        {
            if (md != null)
            {
                md.Dispose();
                md = null;
            }
        }
    }
}
