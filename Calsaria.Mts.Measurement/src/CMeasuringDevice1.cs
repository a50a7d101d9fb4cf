/*
 * Picks the measuring and reference devices that the current line of the current figure uses,
 * based on the figure's way of measurement, and exposes them by axis and by role.
 * SetMeasuringDevices must run before the properties are read. It fills the six device fields from
 * the figure, or from the device manager for terminal input, tags each device with a direction and
 * a reference flag, and then notifies the processor. The list properties are rebuilt from those
 * fields and tags on every read, so they follow the latest call. The current-device getters match
 * those lists against the figure's configured devices for the line's direction.
 */
using System.Collections.Generic;
using System.Linq;
using Calsaria.Mts.Devices;

namespace Calsaria.Mts.Measurement
{
    /// <summary>
    /// Represents the measuring device object.
    /// </summary>
    /// <seealso cref="CMeasurementProcessor" />
    /// <seealso cref="CMeasurementDeviceManager" />
    /// <seealso cref="CMeasurementDevice" />
    /// <remarks>
    /// The measurement devices can be reassigned at any measurement if the referenz measurement is performed at the end properly.
    /// If the measurement is performed without terminal-input or reference then the measurement device
    /// is relocated by hand anyway what is time consuming too.
    /// 
    /// The advantage of using a reference measurement is higher measuring accuracy due to compensation for rack deflection and other influences.
    /// The measurement point is also known without having to plan and prepare it in advance - this is important for the pipe laying process.
    /// The disadvantage of the reference measurement: Setting up the devices manually is time-consuming.
    /// 
    /// The disadvantage of using the terminal-input method is that the measuring device is travelling but the reference device is not travelling with it.
    /// </remarks>
    public class CMeasuringDevice1
    {
        /// <summary>
        /// Gives the current figure, current line, device manager and change notification; every
        /// selection reads them at call time, so results follow whatever figure and line it holds
        /// then.
        /// </summary>
        private CMeasurementProcessor mp;
        private CMeasuringDevice1 objLastMeasuringDevice;

        /// <summary>
        /// Filled by the last SetMeasuringDevices call: md fields hold measuring devices and rd
        /// fields hold reference devices, one per axis, with null where the line does not use that
        /// axis.
        /// </summary>
        private CMeasurementDevice mdLongitudinal;
        private CMeasurementDevice mdTransversal;
        private CMeasurementDevice rdLongitudinal;
        private CMeasurementDevice rdTransversal;
        private CMeasurementDevice mdDiagonal;
        private CMeasurementDevice rdDiagonal;

        public CMeasurementDevice LongitudinalM
        {
            get { return mdLongitudinal; }
        }

        public CMeasurementDevice LongitudinalR
        {
            get { return rdLongitudinal; }
        }

        public CMeasurementDevice TransversalM
        {
            get { return mdTransversal; }
        }

        public CMeasurementDevice TransversalR
        {
            get { return rdTransversal; }
        }

        public CMeasurementDevice DiagonalM
        {
            get { return mdDiagonal; }
        }

        public CMeasurementDevice DiagonalR
        {
            get { return rdDiagonal; }
        }

        public List<CMeasurementDevice> CurrentDevices
        {
            // Fixed order is longitudinal measuring, longitudinal reference, transversal
            // measuring, transversal reference, diagonal measuring, diagonal reference, with nulls
            // removed. For example, a longitudinal line measured with reference gives [X,
            // reference X]. In multi-axis terminal input the same device fills both measuring
            // slots and appears twice.
            get { return new List<CMeasurementDevice>() { mdLongitudinal, rdLongitudinal, mdTransversal, rdTransversal, mdDiagonal, rdDiagonal }.FindAll(md => md != null); }
        }

        public List<CMeasurementDevice> LongitudinalDevices
        {
            // Filters on the direction tag stored on each device, not on which field holds it, so
            // a device tagged CrossDirection counts for both the longitudinal and transversal
            // lists.
            get { return CurrentDevices.FindAll(d => d.CurrentDirection == enmDirection.Longitudinal || d.CurrentDirection == enmDirection.CrossDirection); }
        }

        public List<CMeasurementDevice> TransversalDevices
        {
            get { return CurrentDevices.FindAll(d => d.CurrentDirection == enmDirection.Transversal || d.CurrentDirection == enmDirection.CrossDirection); }
        }

        public List<CMeasurementDevice> DiagonalDevices
        {
            get { return CurrentDevices.FindAll(d => d.CurrentDirection == enmDirection.Diagonal); }
        }

        public List<CMeasurementDevice> MeasurementDevices
        {
            // Split by the IsReferenceDevice flag that the Set methods write; a device picked both
            // as measuring and as reference device ends with the flag from SetReferenceDevices,
            // which runs last.
            get { return CurrentDevices.FindAll(d => !d.IsReferenceDevice); }
        }

        public List<CMeasurementDevice> ReferenceDevices
        {
            get { return CurrentDevices.FindAll(d => d.IsReferenceDevice); }
        }
        public CMeasurementDevice CurrentMeasurementDevice
        {
            get { return GetCurrentMeasurementDevice(); }
        }

        public CMeasurementDevice CurrentReferenceDevice
        {
            get { return GetCurrentReferenceDevice(); }
        }

        public CMeasuringDevice1(CMeasurementProcessor mp)
        {
            this.mp = mp;
        }

        public void SetMeasuringDevices()
        {
            // Only the three listed modes change the fields; any other value keeps them from the
            // previous call, but the notification below is still raised.
            switch (mp.CurrentFigure.WayOfMeasurement )
            {
                case enmWayOfMeasurement.WithoutReference:
                    SetMeasurementDevices();
                    break;

                case enmWayOfMeasurement.TerminalInput:
                    SetTerminalInputDevices();
                    break;

                case enmWayOfMeasurement.WithReference :
                    SetReferenceDevices();
                    break;
            }

            // Records this instance as the last measuring device; after the first call the field
            // refers to the object itself.
            if (!Equals(objLastMeasuringDevice))
            {
                objLastMeasuringDevice = this;
            }

            // Raised on every call and carries only the longitudinal and transversal measuring
            // devices; diagonal and reference devices are not passed.
            mp.OnMeasurementDeviceChanged(this, mdLongitudinal, mdTransversal, false);
        }

        private void SetTerminalInputDevices()
        {
            // Both modes take the first manager device of type TERMINAL_INPUT, or null if there is
            // none. The diagonal and reference fields are not touched here and keep their previous
            // values, and no direction or reference tag is written.
            switch(mp.CurrentFigure.AxisMeasurementMode )
            {
                case enmAxisMeasurementMode.SingleAxis:
                    mdLongitudinal = mp.Measurement.DeviceManager.MeasurementDevices.FirstOrDefault(m => m.MeasurementDeviceType == enmMeasurementDeviceType.TERMINAL_INPUT);
                    mdTransversal = null;
                    break;

                case enmAxisMeasurementMode.MultiAxis:
                    mdLongitudinal = mp.Measurement.DeviceManager.MeasurementDevices.FirstOrDefault(m => m.MeasurementDeviceType == enmMeasurementDeviceType.TERMINAL_INPUT);
                    // Multi-axis uses one terminal device for both axes, so both fields refer to
                    // it.
                    mdTransversal = mdLongitudinal;
                    break;
            }
        }

        private void SetMeasurementDevices()
        {
            // A CrossDirection line fills both the longitudinal and the transversal slot.
            mdLongitudinal = mp.CurrentLine.Direction == enmDirection.Longitudinal || mp.CurrentLine.Direction == enmDirection.CrossDirection ?
                mp.CurrentFigure.MeasurementDeviceX :
                null;

            mdTransversal = mp.CurrentLine.DeviceDirection.ToDirection() == enmDirection.Transversal || mp.CurrentLine.Direction == enmDirection.CrossDirection ?
                mp.CurrentFigure.MeasurementDeviceY :
                null;

            mdDiagonal = mp.CurrentLine.Direction == enmDirection.Diagonal ?
                mp.CurrentFigure.MeasurementDeviceDiagonal :
                null;


            // Tags are written per field so the list properties can later sort the devices by axis
            // and role.
            if (mdLongitudinal != null)
            {
                mdLongitudinal.CurrentDirection = enmDirection.Longitudinal;
                mdLongitudinal.IsReferenceDevice = false;
            }

            if (mdTransversal != null)
            {
                mdTransversal.CurrentDirection = enmDirection.Transversal;
                mdTransversal.IsReferenceDevice = false;
            }

            if (mdDiagonal != null)
            {
                mdDiagonal.CurrentDirection = enmDirection.Diagonal;
                mdDiagonal.CurrentDirection = enmDirection.Diagonal;
                mdDiagonal.IsReferenceDevice = false;
            }

            // Cleared so that measuring without reference keeps no reference device from an
            // earlier figure or line; SetReferenceDevices refills them afterwards.
            rdLongitudinal = null;
            rdTransversal = null;
            rdDiagonal = null;
        }

        private void SetReferenceDevices()
        {
            // Must come first: it tags the measuring devices and clears the reference fields,
            // which the steps below then fill. Reversing the order would erase the reference
            // devices.
            SetMeasurementDevices();

            rdLongitudinal = mp.CurrentLine.Direction == enmDirection.Longitudinal || mp.CurrentLine.Direction == enmDirection.CrossDirection ?
                mp.CurrentFigure.ReferenceDeviceX :
                null;

            rdTransversal = mp.CurrentLine.Direction == enmDirection.Transversal || mp.CurrentLine.Direction == enmDirection.CrossDirection ?
                mp.CurrentFigure.ReferenceDeviceY :
                null;

            rdDiagonal = mp.CurrentLine.Direction == enmDirection.Diagonal ?
                mp.CurrentFigure.ReferenceDeviceDiagonal :
                null;


            if (rdLongitudinal != null)
            {
                rdLongitudinal.CurrentDirection = enmDirection.Longitudinal;
                rdLongitudinal.IsReferenceDevice = true;
            }

            if (rdTransversal != null)
            {
                rdTransversal.CurrentDirection = enmDirection.Transversal;
                rdTransversal.IsReferenceDevice = true;
            }

            if (rdDiagonal != null)
            {
                rdDiagonal.CurrentDirection = enmDirection.Diagonal;
                rdDiagonal.IsReferenceDevice = true;
            }
        }

        private CMeasurementDevice GetCurrentMeasurementDevice()
        {
            CMeasurementDevice rd = null;

            // Returns the figure's configured device for the line's axis only if it is among the
            // selected devices with a matching direction tag; otherwise it returns null. For
            // example, a longitudinal line without reference selects the figure's X device tagged
            // Longitudinal, so LongitudinalDevices is [X] and X is returned. A terminal-input
            // device is returned only if it is also the figure's configured device for that axis.
            switch (mp.CurrentLine.Direction)
            {
                case enmDirection.Longitudinal:
                case enmDirection.CrossDirection:
                    rd = LongitudinalDevices.FirstOrDefault(d => d == mp.CurrentFigure.MeasurementDeviceX);
                    break;

                case enmDirection.Transversal:
                    rd = TransversalDevices.FirstOrDefault(d => d == mp.CurrentFigure.MeasurementDeviceY);
                    break;

                case enmDirection.Diagonal:
                    rd = DiagonalDevices.FirstOrDefault(d => d == mp.CurrentFigure.MeasurementDeviceDiagonal);
                    break;
            }

            return rd;
        }

        private CMeasurementDevice GetCurrentReferenceDevice()
        {
            CMeasurementDevice rd = null;

            // Only Longitudinal, Transversal and Diagonal lines are handled; any other direction,
            // CrossDirection included, gives null. The result is also null without reference,
            // because the reference fields are cleared then.
            switch (mp.CurrentLine.Direction)
            {
                case enmDirection.Longitudinal:
                    rd = LongitudinalDevices.FirstOrDefault(d => d == mp.CurrentFigure.ReferenceDeviceX);
                    break;

                case enmDirection.Transversal:
                    rd = TransversalDevices.FirstOrDefault(d => d == mp.CurrentFigure.ReferenceDeviceY);
                    break;

                case enmDirection.Diagonal:
                    rd = DiagonalDevices.FirstOrDefault(d => d == mp.CurrentFigure.ReferenceDeviceDiagonal);
                    break;
            }

            return rd;
        }
    }
}
