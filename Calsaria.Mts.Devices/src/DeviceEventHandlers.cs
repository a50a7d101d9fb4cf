/*
 * Declares the delegate signatures that the devices and the device manager use for their events.
 * Some of them pass an event-args object. Others pass plain values instead: an angle with its time
 * stamp, a device with its committed angle, a manager state, the list of found devices, a progress
 * integer or an angle unit.
 */
using System;
using System.Collections.Generic;
using Calsaria.Support.Units;

namespace Calsaria.Mts.Devices
{
    // delegates of the events of the devices and of the device manager

    public delegate void NewMeasuredDataHandler(object sender, SMeasuredDataEventArgs e);

    public delegate void NewAngleAvailableDelegate(object sender, double dblAngle, DateTime dtTimeStamp);

    public delegate void ZapperStateChangedHandler(object sender, SZapperStateEventArgs e);

    public delegate void LaserErrorHandler(object sender, SLaserErrorEventArgs e);

    public delegate void MeasurementDeviceValueCommittedHandler(object sender, CMeasurementDevice objMeasurementDevice, double dblAngle);

    public delegate void DeviceManagerStateChangedHandler(object sender, enmDeviceManagerState state);

    public delegate void SearchingDevicesCompletedHandler(object sender, List<CMeasurementDevice> objMeasurementDevices);

    public delegate void SearchingDevicesProgressUpdateHandler(object sender, int intProgress);

    public delegate void ProcessingErrorHandler(object sender, ProcessingErrorArguments e);

    public delegate void AngleUnitChangedEventHandler(object sender, AngleUnit angleUnit);
}
