/*
 * Keeps the measurement and reference devices assigned to one figure, each entry tying a
 * CMeasurementDevice to a device direction, an inclination direction, a measurement-or-reference
 * flag and surface flags F1/F2. Lookups, whether by axis, by step or by direction pair, scan the
 * list in order and return the first matching entry. The Add variants replace an entry that has
 * the same key. SetCurrentUsedDevices collects the entries a step needs into CurrentDevices and
 * compares them with LastUsedDevices to report whether the set changed. The owning figure held in
 * Figure must be set first: Add ignores calls while it is null, FigureDeviceZ returns null, and
 * SetCurrentUsedDevices reads it without a check.
 */
#region ================================================ using ==========================================================
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Calsaria.Mts.Devices;
using Calsaria.Support;
#endregion

namespace Calsaria.Mts.Measurement
{
  #region ============================= class CFigureDeviceList : List<CFigureDevice> ===============================
  /// <summary>
  /// Every lookup returns the first match in list order, so the insertion order decides which
  /// device wins when several entries match. List.Add appends, so an entry replaced through Add
  /// moves behind the entries that were already there.
  /// </summary>
  [Serializable]
  public class CFigureDeviceList : List<CFigureDevice>
  {
    #region members
    /// <summary>
    /// Holds the result of the latest SetCurrentUsedDevices call. Each call replaces this with a
    /// new list object, so a list taken earlier through CurrentDevices does not see later updates.
    /// </summary>
    private List<CFigureDevice> lstCurrentDevices = new List<CFigureDevice>();
    /// <summary>
    /// After a SetCurrentUsedDevices call that returns true, this references the same list object
    /// as lstCurrentDevices. The next call compares serial numbers against it and clears IsHidden
    /// on its entries.
    /// </summary>
    private List<CFigureDevice> lstLastUsedDevices = new List<CFigureDevice>();
    /// <summary>
    /// Owning figure. Its FigureType selects the Spindle and AngleCalsariaSCSWithTwist rules, and
    /// its connection settings drive Add and SetCurrentUsedDevices.
    /// </summary>
    private CFigure fig;
    #endregion

    #region properties
    /// <summary>
    /// Returns the live list rather than a copy, so callers that modify it also change what
    /// SetCurrentUsedDevices compares on its next call.
    /// </summary>
    public List<CFigureDevice> CurrentDevices
    {
      get { return this.lstCurrentDevices; }
    }
    public List<CFigureDevice> LastUsedDevices
    {
      get { return this.lstLastUsedDevices; }
    }
    /// <summary>
    /// Clone does not copy this value, so a cloned list starts with a null figure and ignores Add
    /// calls until one is assigned.
    /// </summary>
    public CFigure Figure
    {
      get { return this.fig; }
      set { this.fig = value; }
    }
    #endregion
    /// <summary>
    /// The defaults select the measurement device with PosY inclination and neither surface flag
    /// set.
    /// </summary>
    public CFigureDevice FigureDeviceX()
    {
      return this.FigureDeviceX(true, enmMeasurementDirection.PosY, false, false);
    }
    /// <summary>
    /// For X the inclination must match exactly, so entries stored as MultiDirection are found only
    /// when MultiDirection is passed in. The Y lookup behaves differently.
    /// </summary>
    public CFigureDevice FigureDeviceX(bool blnIsMeasurementDevice, enmMeasurementDirection inclinationDirection, bool blnIsSurfaceDeviceF1, bool blnIsSurfaceDeviceF2)
    {
      return this.FirstOrDefault(d => d.IsMeasurementDevice == blnIsMeasurementDevice &&
                                      d.DeviceDirection.IsX() &&
                                      d.InclinationDirection == inclinationDirection &&
                                      d.IsSurfaceDeviceF1 == blnIsSurfaceDeviceF1 &&
                                      d.IsSurfaceDeviceF2 == blnIsSurfaceDeviceF2);
    }
    public CFigureDevice FigureDeviceY()
    {
      return this.FigureDeviceY(true, enmMeasurementDirection.PosY, false, false);
    }
    /// <summary>
    /// Unlike X, a Y lookup also accepts entries stored with MultiDirection inclination, whatever
    /// inclination is requested.
    /// </summary>
    public CFigureDevice FigureDeviceY(bool blnIsMeasurementDevice, enmMeasurementDirection inclinationDirection, bool blnIsSurfaceDeviceF1, bool blnIsSurfaceDeviceF2)
    {
      return this.FirstOrDefault(d => d.IsMeasurementDevice == blnIsMeasurementDevice &&
                                      d.DeviceDirection.IsY() &&
                                      (d.InclinationDirection == inclinationDirection || d.InclinationDirection == enmMeasurementDirection.MultiDirection) &&
                                      d.IsSurfaceDeviceF1 == blnIsSurfaceDeviceF1 &&
                                      d.IsSurfaceDeviceF2 == blnIsSurfaceDeviceF2);
    }
    /// <summary>
    /// Unlike the X, Y and D defaults, the default inclination here is PosX.
    /// </summary>
    public CFigureDevice FigureDeviceZ()
    {
      return this.FigureDeviceZ(true, enmMeasurementDirection.PosX, false, false);
    }
    public CFigureDevice FigureDeviceZ(bool blnIsMeasurementDevice, enmMeasurementDirection inclinationDirection, bool blnIsSurfaceDeviceF1, bool blnIsSurfaceDeviceF2)
    {
      // Without a figure this returns null even when matching entries exist.
      if (this.fig == null) return null;
      // Spindle-Measurement always measures in the direction of the spindle and therefor can't be inclined
      // Spindle is always inclined multi direction
      if (this.fig.FigureType == enmFigureType.Spindle)
        return this.FirstOrDefault(d => d.IsMeasurementDevice == blnIsMeasurementDevice &&
                                        d.DeviceDirection.IsZ());
      else
        return this.FirstOrDefault(d => d.IsMeasurementDevice == blnIsMeasurementDevice &&
                                        d.DeviceDirection.IsZ() &&
                                        d.InclinationDirection == inclinationDirection &&
                                        d.IsSurfaceDeviceF1 == blnIsSurfaceDeviceF1 &&
                                        d.IsSurfaceDeviceF2 == blnIsSurfaceDeviceF2);
    }

    public CFigureDevice FigureDeviceD()
    {
      return this.FigureDeviceD(true, enmMeasurementDirection.PosY);
    }
    /// <summary>
    /// Surface flags are not compared here. The first D entry with the given flag and inclination
    /// wins, whether or not it is marked F1 or F2.
    /// </summary>
    public CFigureDevice FigureDeviceD(bool blnIsMeasurementDevice, enmMeasurementDirection inclinationDirection)
    {
      return this.FirstOrDefault(d => d.IsMeasurementDevice == blnIsMeasurementDevice &&
                                      d.DeviceDirection.IsD() &&
                                      d.InclinationDirection == inclinationDirection);
    }

    /// <summary>
    /// The MeasurementDevice* methods unwrap Device from the matching figure device and return null
    /// when nothing matches. The _F1 and _F2 variants select only entries with that single surface
    /// flag set.
    /// </summary>
    public CMeasurementDevice MeasurementDeviceX()
    {
      return this.MeasurementDeviceX(enmMeasurementDirection.PosY);
    }
    public CMeasurementDevice MeasurementDeviceX(enmMeasurementDirection inclinationDirection)
    {
      CFigureDevice d = this.FigureDeviceX(true, inclinationDirection, false, false);
      return d == null ? null : d.Device;
    }
    public CMeasurementDevice MeasurementDeviceX_F1()
    {
      return this.MeasurementDeviceX_F1(enmMeasurementDirection.PosY);
    }
    public CMeasurementDevice MeasurementDeviceX_F1(enmMeasurementDirection inclinationDirection)
    {
      CFigureDevice d = this.FigureDeviceX(true, inclinationDirection, true, false);
      return d == null ? null : d.Device;
    }
    public CMeasurementDevice MeasurementDeviceX_F2()
    {
      return this.MeasurementDeviceX_F2(enmMeasurementDirection.PosY);
    }
    public CMeasurementDevice MeasurementDeviceX_F2(enmMeasurementDirection inclinationDirection)
    {
      CFigureDevice d = this.FigureDeviceX(true, inclinationDirection, false, true);
      return d == null ? null : d.Device;
    }
    public CMeasurementDevice MeasurementDeviceY()
    {
      return this.MeasurementDeviceY(enmMeasurementDirection.PosY);
    }
    public CMeasurementDevice MeasurementDeviceY(enmMeasurementDirection inclinationDirection)
    {
      CFigureDevice d = this.FigureDeviceY(true, inclinationDirection, false, false);
      return d == null ? null : d.Device;
    }
    /// <summary>
    /// Z and the inclination-taking form of D have no parameterless measurement variant, so the
    /// caller has to name the inclination.
    /// </summary>
    public CMeasurementDevice MeasurementDeviceZ(enmMeasurementDirection inclinationDirection)
    {
      CFigureDevice d = this.FigureDeviceZ(true, inclinationDirection, false, false);
      return d == null ? null : d.Device;
    }
    /// <summary>
    /// Uses the FigureDeviceD defaults: measurement device with PosY inclination.
    /// </summary>
    public CMeasurementDevice MeasurementDeviceD()
    {
      CFigureDevice d = this.FigureDeviceD();
      return d == null ? null : d.Device;
    }

    /// <summary>
    /// The ReferenceDevice* methods mirror the measurement wrappers but pass false as the
    /// measurement flag, so only reference entries are considered.
    /// </summary>
    public CMeasurementDevice ReferenceDeviceX()
    {
      return this.ReferenceDeviceX(enmMeasurementDirection.PosY);
    }
    public CMeasurementDevice ReferenceDeviceX(enmMeasurementDirection inclinationDirection)
    {
      CFigureDevice d = this.FigureDeviceX(false, inclinationDirection, false, false);
      return d == null ? null : d.Device;
    }
    public CMeasurementDevice ReferenceDeviceX_F1()
    {
      return this.ReferenceDeviceX_F1(enmMeasurementDirection.PosY);
    }
    public CMeasurementDevice ReferenceDeviceX_F1(enmMeasurementDirection inclinationDirection)
    {
      CFigureDevice d = this.FigureDeviceX(false, inclinationDirection, true, false);
      return d == null ? null : d.Device;
    }
    public CMeasurementDevice ReferenceDeviceX_F2()
    {
      return this.ReferenceDeviceX_F2(enmMeasurementDirection.PosY);
    }
    public CMeasurementDevice ReferenceDeviceX_F2(enmMeasurementDirection inclinationDirection)
    {
      CFigureDevice d = this.FigureDeviceX(false, inclinationDirection, false, true);
      return d == null ? null : d.Device;
    }
    public CMeasurementDevice ReferenceDeviceY()
    {
      return this.ReferenceDeviceY(enmMeasurementDirection.PosY);
    }
    public CMeasurementDevice ReferenceDeviceY(enmMeasurementDirection inclinationDirection)
    {
      CFigureDevice d = this.FigureDeviceY(false, inclinationDirection, false, false);
      return d == null ? null : d.Device;
    }
    public CMeasurementDevice ReferenceDeviceZ(enmMeasurementDirection inclinationDirection)
    {
      CFigureDevice d = this.FigureDeviceZ(false, inclinationDirection, false, false);
      return d == null ? null : d.Device;
    }
    public CMeasurementDevice ReferenceDeviceD(enmMeasurementDirection inclinationDirection)
    {
      CFigureDevice d = this.FigureDeviceD(false, inclinationDirection);
      return d == null ? null : d.Device;
    }

    /// <summary>
    /// Resolves the measurement device for a step. Terminal-input figures use a separate search.
    /// All other figures compare the Abs() of both the step's and the entry's directions and accept
    /// MultiDirection inclination.
    /// </summary>
    public CMeasurementDevice GetMeasurementDevice(CStep stp)
    {
      // für WayOfMeasurement.TerminalInput die Terminal-Eingabe als Messgerät zurückgeben
      if (stp.ParentLine.ParentFigure.WayOfMeasurement == enmWayOfMeasurement.TerminalInput)
      {
        // Here the device type must be TerminalInput, and the entry's direction is compared
        // exactly with the Abs() of the step's MeasurementDirection, not its DeviceDirection. The
        // measurement flag is not checked.
        CFigureDevice fdTermianlInput = this.FirstOrDefault(d => d.Device.MeasurementDeviceType == enmMeasurementDeviceType.TerminalInput &&
                                                                 d.DeviceDirection == stp.MeasurementDirection.Abs());
        if (fdTermianlInput != null)
          return fdTermianlInput.Device;
        else
          return null;
      }

      CLine line = stp.ParentLine;
      enmMeasurementDirection measurementDirection = stp.DeviceDirection.Abs();
      enmMeasurementDirection inclinationDirection = line.InclinationDirection.Abs();

      CFigureDevice fd = null;
      // Example for twist figures: if the figure name contains "F1" but not "F2" and the step
      // measures along X, the entry needs IsSurfaceDeviceF1 true and IsSurfaceDeviceF2 false. For
      // a PosY step on the same figure, both flags must be false. The ternary applies to the whole
      // && condition before it.
      if (this.fig != null && fig.FigureType == enmFigureType.AngleCalsariaSCSWithTwist)
      {
        fd = this.FirstOrDefault(d => d.DeviceDirection.Abs() == measurementDirection.Abs() &&
                                      (d.InclinationDirection.Abs() == inclinationDirection.Abs() || d.InclinationDirection == enmMeasurementDirection.MultiDirection) &&
                                      d.IsMeasurementDevice &&
                                      (stp.ParentLine.ParentFigure.FigureName.Contains("F1") && measurementDirection.Abs() != enmMeasurementDirection.PosY ? d.IsSurfaceDeviceF1 : !d.IsSurfaceDeviceF1) &&
                                      (stp.ParentLine.ParentFigure.FigureName.Contains("F2") && measurementDirection.Abs() != enmMeasurementDirection.PosY ? d.IsSurfaceDeviceF2 : !d.IsSurfaceDeviceF2));
      }
      else
      {
        // For all other figure types, surface flags are ignored and the first measurement entry
        // with a matching direction wins.
        fd = this.FirstOrDefault(d => d.DeviceDirection.Abs() == measurementDirection.Abs() &&
                                      (d.InclinationDirection.Abs() == inclinationDirection.Abs() || d.InclinationDirection == enmMeasurementDirection.MultiDirection) &&
                                      d.IsMeasurementDevice);
      }

      if (fd != null)
        return fd.Device;
      else
        return null;
    }
    /// <summary>
    /// For terminal-input figures this returns the device manager's terminal device directly,
    /// instead of searching the list as GetMeasurementDevice does.
    /// </summary>
    public CMeasurementDevice GetReferenceDevice(CStep stp)
    {
      if (stp.ParentLine.ParentFigure.WayOfMeasurement == enmWayOfMeasurement.TerminalInput)
        return stp.ParentLine.ParentFigure.ParentMeasurement.DeviceManager.TerminalInputDevice;

      CLine line = stp.ParentLine;
      enmMeasurementDirection measurementDirection = stp.DeviceDirection.Abs();
      // The inclination is kept signed here but compared through Abs() on both sides. The entry's
      // DeviceDirection must equal the Abs() value exactly, so only entries stored under that form
      // match. MultiDirection inclination is not accepted for reference devices.
      enmMeasurementDirection inclinationDirection = line.InclinationDirection;

      CFigureDevice fd = null;
      if (this.fig != null && fig.FigureType == enmFigureType.AngleCalsariaSCSWithTwist)
      {
        // The surface-flag rule is the same as in GetMeasurementDevice: the F1 or F2 flag is
        // required only when the figure name contains that marker and the step does not measure
        // PosY.
        fd = this.FirstOrDefault(d => d.DeviceDirection == measurementDirection && d.InclinationDirection.Abs() == inclinationDirection.Abs() && !d.IsMeasurementDevice &&
                                      (stp.ParentLine.ParentFigure.FigureName.Contains("F1") && measurementDirection.Abs() != enmMeasurementDirection.PosY ? d.IsSurfaceDeviceF1 : !d.IsSurfaceDeviceF1) &&
                                      (stp.ParentLine.ParentFigure.FigureName.Contains("F2") && measurementDirection.Abs() != enmMeasurementDirection.PosY ? d.IsSurfaceDeviceF2 : !d.IsSurfaceDeviceF2));
      }
      else
      {
        fd = this.FirstOrDefault(d => d.DeviceDirection == measurementDirection && d.InclinationDirection.Abs() == inclinationDirection.Abs() && !d.IsMeasurementDevice);
      }

      if (fd != null)
        return fd.Device;
      else
        return null;
    }

    /// <summary>
    /// Returns the first entry with an X device direction and a Y inclination, both compared via
    /// Abs(). The measurement flag and the device type are not checked.
    /// </summary>
    public CMeasurementDevice GetOpticalDevice(CStep stp)
    {
      if (stp.ParentLine.ParentFigure.WayOfMeasurement == enmWayOfMeasurement.TerminalInput)
        return stp.ParentLine.ParentFigure.ParentMeasurement.DeviceManager.TerminalInputDevice;

      CFigureDevice fd = this.FirstOrDefault(d => d.DeviceDirection.Abs() == enmMeasurementDirection.PosX &&
                                                  d.InclinationDirection.Abs() == enmMeasurementDirection.PosY);
      if (fd != null)
        return fd.Device;
      else
        return null;
    }

    /// <summary>
    /// Delegates to GetFigureMeasurementDevice(direction, inclination), which compares Abs() values
    /// and accepts MultiDirection.
    /// </summary>
    public CMeasurementDevice GetMeasurementDevice(enmMeasurementDirection deviceDirection, enmMeasurementDirection inclinationDirection)
    {
      CFigureDevice fd = this.GetFigureMeasurementDevice(deviceDirection, inclinationDirection);
      if (fd != null)
        return fd.Device;
      else
        return null;
    }
    /// <summary>
    /// Delegates to GetFigureReferenceDevice(direction, inclination), which compares Abs() values
    /// and does not accept MultiDirection.
    /// </summary>
    public CMeasurementDevice GetReferenceDevice(enmMeasurementDirection deviceDirection, enmMeasurementDirection inclinationDirection)
    {
      CFigureDevice fd = this.GetFigureReferenceDevice(deviceDirection, inclinationDirection);
      if (fd != null)
        return fd.Device;
      else
        return null;
    }

    /// <summary>
    /// Shorthand for an entry that is not a yaw device and has neither surface flag set.
    /// </summary>
    public void Add(CMeasurementDevice md, bool blnIsMeasurementDevice, enmMeasurementDirection devicetDirection, enmMeasurementDirection inclinationDirection)
    {
      this.Add(md, blnIsMeasurementDevice, devicetDirection, inclinationDirection, false, false, false);
    }

    /// <summary>
    /// A null figure, a null device or an Undefined inclination makes the call a silent no-op.
    /// </summary>
    public void Add(CMeasurementDevice md, bool blnIsMeasurementDevice, enmMeasurementDirection devicetDirection, enmMeasurementDirection inclinationDirection, bool blnIsYawDevice, bool blnIsSurfaceDeviceF1, bool blnIsSurfaceDeviceF2)
    {
      // Für Spindeln muss das Messgerät intern als Multiaxis abgelegt werden
      // sonst wird die Koordinatenreinigung bei der trockenen Referenzmessung nicht ausgeführt
      if (this.fig == null || md == null || inclinationDirection == enmMeasurementDirection.Undefined) return;
      if (this.fig.FigureType == enmFigureType.Spindle)
        inclinationDirection = enmMeasurementDirection.MultiDirection;

      // For a connection figure that already holds more than one measurement entry, adding a
      // measurement device removes all of them and inserts the new one at index 0, so it is found
      // first. With at most one existing measurement entry, the normal replace path below runs
      // instead.
      if (this.fig.IsConnectionFigure && this.Where(p => p.IsMeasurementDevice == true).Count() > 1 && blnIsMeasurementDevice == true)
      {
        // FindAll builds a separate list, so removing from this list does not disturb the
        // collection being enumerated.
        foreach (CFigureDevice fd in this.FindAll(p => p.IsMeasurementDevice == true))
          this.Remove(fd);

        this.Insert(0, new CFigureDevice(md, blnIsMeasurementDevice, devicetDirection, inclinationDirection, blnIsYawDevice, blnIsSurfaceDeviceF1, blnIsSurfaceDeviceF2));
      }
      else
      {
        // The replacement key is the measurement flag, device direction, inclination and both
        // surface flags, all compared exactly. IsYawDevice is not part of the key, so a yaw device
        // replaces a non-yaw entry with the same key.
        CFigureDevice fd = this.FirstOrDefault(fd => fd.IsMeasurementDevice == blnIsMeasurementDevice &&
                                                     fd.DeviceDirection == devicetDirection &&
                                                     fd.InclinationDirection == inclinationDirection &&
                                                     fd.IsSurfaceDeviceF1 == blnIsSurfaceDeviceF1 &&
                                                     fd.IsSurfaceDeviceF2 == blnIsSurfaceDeviceF2);
        if (fd != null)
          this.Remove(fd);
        this.Add(new CFigureDevice(md, blnIsMeasurementDevice, devicetDirection, inclinationDirection, blnIsYawDevice, blnIsSurfaceDeviceF1, blnIsSurfaceDeviceF2));
      }

      // Runs after either branch. It marks the connection figure as having its own device when the
      // new measurement device's name differs from the parent figure's MeasurementDeviceX name,
      // and clears the mark when the names are equal.
      if (this.fig.IsConnectionFigure && this.fig.ParentFigure != null && blnIsMeasurementDevice == true)
      {
        if (md.Name != this.fig.ParentFigure.MeasurementDeviceX.Name)
          this.fig.HasConnectionFigureDevice = true;
        else
          this.fig.HasConnectionFigureDevice = false;
      }
    }

    /// <summary>
    /// Unlike Add, this neither needs a figure nor coerces spindle inclinations. Its key ignores
    /// surface flags, so it can replace an F1 or F2 entry that has the same direction and
    /// inclination.
    /// </summary>
    public void AddMeasurementDevice(CMeasurementDevice md, enmMeasurementDirection devicetDirection, enmMeasurementDirection inclinationDirection)
    {
      CFigureDevice fd = this.FirstOrDefault(fd => fd.IsMeasurementDevice == true &&
                                                   fd.DeviceDirection == devicetDirection &&
                                                   fd.InclinationDirection == inclinationDirection);
      if (fd != null)
        this.Remove(fd);
      this.Add(new CFigureDevice(md, true, devicetDirection, inclinationDirection));
    }
    /// <summary>
    /// Reference counterpart of AddMeasurementDevice, keyed on direction and inclination among
    /// reference entries only.
    /// </summary>
    public void AddReferenceDevice(CMeasurementDevice md, enmMeasurementDirection devicetDirection, enmMeasurementDirection inclinationDirection)
    {
      CFigureDevice fd = this.FirstOrDefault(fd => fd.IsMeasurementDevice == false &&
                                                   fd.DeviceDirection == devicetDirection &&
                                                   fd.InclinationDirection == inclinationDirection);
      if (fd != null)
        this.Remove(fd);
      this.Add(new CFigureDevice(md, false, devicetDirection, inclinationDirection));
    }

    /// <summary>
    /// Removes every exact match, not just the first. It returns true when at least one entry was
    /// removed.
    /// </summary>
    public bool RemoveFigureDevice(bool blnIsMeasurementDevice, enmMeasurementDirection deviceDirection, enmMeasurementDirection inclinationDirection)
    {
      List<CFigureDevice> lst = this.FindAll(d => d.IsMeasurementDevice == blnIsMeasurementDevice &&
                                                  d.DeviceDirection == deviceDirection &&
                                                  d.InclinationDirection == inclinationDirection);
      foreach (CFigureDevice fd in lst)
        this.Remove(fd);
      return lst.Count != 0;
    }
    public bool RemoveMeasurementDevice(enmMeasurementDirection deviceDirection, enmMeasurementDirection inclinationDirection)
    {
      return this.RemoveFigureDevice(true, deviceDirection, inclinationDirection);
    }
    public bool RemoveReferenceDevice(enmMeasurementDirection deviceDirection, enmMeasurementDirection inclinationDirection)
    {
      return this.RemoveFigureDevice(false, deviceDirection, inclinationDirection);
    }
    /// <summary>
    /// The Remove* helpers below collect the matches with FindAll, remove each one, and return true
    /// when the list held at least one match.
    /// </summary>
    public bool RemoveReferenceDevices()
    {
      List<CFigureDevice> lst = this.FindAll(d => d.IsMeasurementDevice == false);
      foreach (CFigureDevice fd in lst)
        this.Remove(fd);
      return lst.Count != 0;
    }
    public bool RemoveDevicesDirectionX()
    {
      List<CFigureDevice> lst = this.FindAll(d => d.DeviceDirection.IsX());
      foreach (CFigureDevice fd in lst)
        this.Remove(fd);
      return lst.Count != 0;
    }
    public bool RemoveDevicesDirectionY()
    {
      List<CFigureDevice> lst = this.FindAll(d => d.DeviceDirection.IsY());
      foreach (CFigureDevice fd in lst)
        this.Remove(fd);
      return lst.Count != 0;
    }
    public bool RemoveDevicesDirectionZ()
    {
      List<CFigureDevice> lst = this.FindAll(d => d.DeviceDirection.IsZ());
      foreach (CFigureDevice fd in lst)
        this.Remove(fd);
      return lst.Count != 0;
    }
    public bool RemoveDevicesDirectionD()
    {
      List<CFigureDevice> lst = this.FindAll(d => d.DeviceDirection.IsD());
      foreach (CFigureDevice fd in lst)
        this.Remove(fd);
      return lst.Count != 0;
    }
    /// <summary>
    /// Removes every entry flagged as a yaw device, whether it is a measurement or a reference
    /// entry.
    /// </summary>
    public bool RemoveMeasurementDeviceYaw()
    {
      List<CFigureDevice> lst = this.FindAll(d => d.IsYawDevice == true);
      foreach (CFigureDevice fd in lst)
        this.Remove(fd);
      return lst.Count != 0;
    }

    /// <summary>
    /// Builds the device set a step needs and returns false only when it equals the previous set.
    /// The method reads fig without a null check.
    /// </summary>
    public bool SetCurrentUsedDevices(CStep stp)
    {
      // For twist figures not measured by terminal input, entries are chosen by exact direction
      // and the surface-flag rule. Both measurement and reference entries are included, and
      // inclination is not filtered.
      if (this.fig.FigureType == enmFigureType.AngleCalsariaSCSWithTwist && stp.ParentLine.ParentFigure.WayOfMeasurement != enmWayOfMeasurement.TerminalInput)
      {
        this.lstCurrentDevices = FindAll(fd => fd.DeviceDirection == stp.DeviceDirection.Abs() &&
                                              (stp.ParentLine.ParentFigure.FigureName.Contains("F1") && stp.DeviceDirection.Abs() != enmMeasurementDirection.PosY ? fd.IsSurfaceDeviceF1 : !fd.IsSurfaceDeviceF1) &&
                                              (stp.ParentLine.ParentFigure.FigureName.Contains("F2") && stp.DeviceDirection.Abs() != enmMeasurementDirection.PosY ? fd.IsSurfaceDeviceF2 : !fd.IsSurfaceDeviceF2)).ToList();

      }
      else
      {
        // Otherwise all entries of the step's direction are taken, and yaw devices are kept only
        // when the figure measures yaw.
        this.lstCurrentDevices = FindAll(fd => fd.DeviceDirection == stp.DeviceDirection.Abs() &&
                                              (stp.ParentLine.ParentFigure.MeasureYaw || fd.IsYawDevice == false)).ToList();
      }

      // Clears the hidden state left by the previous call, so that the steps below decide
      // visibility anew for this step.
      foreach (CFigureDevice fs in this.lstLastUsedDevices)
        fs.IsHidden = false;

      // Mitbestimmung des "gegenderhenden" Messgerätes bei Mehrachsgeräten (z.B. Messgerät mit Kippschwenker: XMD-Messgerat ändert Y Orientierung)
      CStep stpMultiAxis = stp.ParentLine.ParentFigure.GetMultiaxisDeviceStep(stp);
      // When the figure reports a partner step for a multiaxis device, its measurement entry is
      // added. That entry may be MultiDirection unless the figure uses terminal input. Its
      // reference entry must match the inclination exactly. Contains prevents duplicates.
      if (stpMultiAxis != null)
      {
        CFigureDevice fd = this.FirstOrDefault(fd => fd.DeviceDirection.Abs() == stpMultiAxis.DeviceDirection.Abs() && 
                                                     (fd.InclinationDirection == stp.InclinationDirection || (stp.ParentLine.ParentFigure.WayOfMeasurement != enmWayOfMeasurement.TerminalInput && fd.InclinationDirection == enmMeasurementDirection.MultiDirection)) &&
                                                     fd.IsMeasurementDevice);
        if (fd != null && !this.lstCurrentDevices.Contains(fd))
          this.lstCurrentDevices.Add(fd);

        CFigureDevice fdRef = this.FirstOrDefault(fd => fd.DeviceDirection.Abs() == stpMultiAxis.DeviceDirection.Abs() && 
                                                        fd.InclinationDirection == stp.InclinationDirection && 
                                                        !fd.IsMeasurementDevice);
        if (fdRef != null && !this.lstCurrentDevices.Contains(fdRef))
          this.lstCurrentDevices.Add(fdRef);
      }
      else
      {
        stpMultiAxis = stp.ParentLine.ParentFigure.GetMultiAxisStep(stp);
        // This fallback applies only in MultiAxis mode. It adds every entry in the partner
        // direction whose inclination equals the line's, or MultiDirection for non-terminal
        // figures.
        if (stpMultiAxis != null && stp.ParentLine.ParentFigure.AxisMeasurementMode == enmAxisMeasurementMode.MultiAxis)
        {
          this.lstCurrentDevices.AddRange(this.FindAll(fd => fd.DeviceDirection == stpMultiAxis.DeviceDirection.Abs() && (fd.InclinationDirection == stp.ParentLine.InclinationDirection || (stp.ParentLine.ParentFigure.WayOfMeasurement != enmWayOfMeasurement.TerminalInput && fd.InclinationDirection == enmMeasurementDirection.MultiDirection))).ToList());
        }
      }

      // Mitbestimmung des "gegenderhenden" Messgerätes bei Mehrachsgeräten (z.B. Messgerät mit Kippschwenker: XMD-Messgerat ändert Y Orientierung)
      CStep stpMultiAxisReversalStep = stp.ParentLine.ParentFigure.GetMultiaxisDeviceReversalStep(stp);
      // For the reversal partner, both the measurement and the reference entry must match the
      // partner step's inclination exactly. MultiDirection is not accepted here.
      if (stpMultiAxisReversalStep != null)
      {
        CFigureDevice fd = this.FirstOrDefault(fd => fd.DeviceDirection.Abs() == stpMultiAxisReversalStep.DeviceDirection.Abs() &&
                                                     fd.InclinationDirection == stpMultiAxisReversalStep.InclinationDirection &&
                                                     fd.IsMeasurementDevice);
        if (fd != null && !this.lstCurrentDevices.Contains(fd))
          this.lstCurrentDevices.Add(fd);

        CFigureDevice fdRef = this.FirstOrDefault(fd => fd.DeviceDirection.Abs() == stpMultiAxisReversalStep.DeviceDirection.Abs() &&
                                                        fd.InclinationDirection == stpMultiAxisReversalStep.InclinationDirection &&
                                                        !fd.IsMeasurementDevice);
        if (fdRef != null && !this.lstCurrentDevices.Contains(fdRef))
          this.lstCurrentDevices.Add(fdRef);
      }      

      if (stp.ParentLine.ParentFigure.IsChildFigure || 
          stp.ParentLine.ParentFigure.FigureType == enmFigureType.Circle || stp.ParentLine.ParentFigure.FigureType == enmFigureType.CircleWithTwist)
      {
        // Rotation counts when the figure itself has rotation, or on the first step when any
        // sibling child figure has a nonzero RotationAngle.
        if (stp.ParentLine.ParentFigure.HasRotation ||
            (stp.IsFirstStep && stp.ParentLine.ParentFigure.ParentFigure != null && stp.ParentLine.ParentFigure.ParentFigure.ChildFigures.FindAll(f => f.RotationAngle != 0).Count > 0))
        {
          // Both an X and a Y reference entry, compared via Abs(), must exist before either is
          // added.
          CFigureDevice mdX = this.FirstOrDefault(md => md.IsMeasurementDevice == false && md.DeviceDirection.Abs() == enmMeasurementDirection.PosX);
          CFigureDevice mdY = this.FirstOrDefault(md => md.IsMeasurementDevice == false && md.DeviceDirection.Abs() == enmMeasurementDirection.PosY);
          if ((mdX != null) && (mdY != null))
          {
            // Hide Y-Device (StepByStepMeasurementSystem for including rotated Figures for PosX- and PosY-Measurements)
            if (stp.ParentLine.ParentFigure.RotationAngle == 0 && !stp.ParentLine.ParentFigure.FigureType.IsCircular())
              mdY.IsHidden = true;

            if (!this.lstCurrentDevices.Contains(mdX))
              this.lstCurrentDevices.Add(mdX);
            if (!this.lstCurrentDevices.Contains(mdY))
              this.lstCurrentDevices.Add(mdY);

            // Both branches set UseGlobalReference: on the parent figure for child figures, and on
            // the figure itself otherwise.
            if (stp.ParentLine.ParentFigure.IsChildFigure)
              stp.ParentLine.ParentFigure.ParentFigure.UseGlobalReference = true;
            else
              stp.ParentLine.ParentFigure.UseGlobalReference = true;
          }
        }
      }

      // MultiAxis-Geräte müssen gleichzeitig genullt werden --> Deshalb sofort der 2. Referenzwert mit aufbereiten (insbesondere wichtig für CsmSplitHdaValuesOnDeviceManagers)
      if (stp.DeviceDirection.Abs() == enmMeasurementDirection.PosX)
      {
        // Only an X reference entry whose device type is PosX is considered. If its device is
        // multiaxis, the entry for its second axis is found by device name.
        CFigureDevice RefDevice = this.FirstOrDefault(fd => fd.DeviceDirection == stp.DeviceDirection.Abs() &&
                                                            fd.IsMeasurementDevice == false &&
                                                            fd.Device.MeasurementDeviceType == enmMeasurementDeviceType.PosX);
        if (RefDevice != null && RefDevice.Device.IsMultiAxisDevice == true)
        {
          // The name search covers measurement and reference entries alike. The found entry is
          // added hidden so it takes part without being shown.
          CFigureDevice fdRef = this.Find(p => p.Device.Name == RefDevice.Device.GetSecondAxisMeasurementDevice().Name);
          if (fdRef != null && !this.lstCurrentDevices.Contains(fdRef))
          {
            fdRef.IsHidden = true;
            this.lstCurrentDevices.Add(fdRef);
          }
        }
      }

      // Sorts entries whose device is not a reference device first, then by direction enum value.
      // OrderBy is stable, so ties keep their earlier order. The sort uses
      // Device.IsReferenceDevice, not the entry's IsMeasurementDevice.
      this.lstCurrentDevices = this.lstCurrentDevices.OrderBy(fd => fd.Device.IsReferenceDevice).ThenBy(fd => fd.DeviceDirection).ToList();
      foreach (CFigureDevice fd in this.lstCurrentDevices)
      {
        // Optical rectilinear devices are always hidden in the current set, even when an earlier
        // step made them visible.
        if (fd.Device.MeasurementDeviceType == enmMeasurementDeviceType.OpticalRectilinear)
          fd.IsHidden = true;
      }

      // The comparison runs only without a terminal-input device and without ConnectPoints. In
      // those other cases the method always returns true.
      if (this.lstCurrentDevices.Where(p => p.Device.MeasurementDeviceType == enmMeasurementDeviceType.TerminalInput).Count() == 0 && 
          fig.ConnectPoints == false) // Bei durch Geräte verbundenen Figuren (ConnectPoints = true) ist immer der vos. Teil der Abfrage true, deshalb den Abfrage überspringen
      {
        List<string> lst1 = this.lstLastUsedDevices.Select(lud => lud.Device.SerialNumberWithAxis).ToList();
        List<string> lst2 = this.lstCurrentDevices.Select(cd => cd.Device.SerialNumberWithAxis).ToList();
        // The serial lists are compared in order. Example: last [A-X, B-Y] and current [A-X, B-Y]
        // returns false and keeps the old last-used list, while current [A-X, C-Y] falls through
        // and returns true.
        if (lst1.SequenceEqual(lst2))
          return false;
      }
      // Both fields now reference one list object until the next successful call replaces
      // lstCurrentDevices.
      this.lstLastUsedDevices = this.lstCurrentDevices;
      return true;
    }

    /// <summary>
    /// Exact match of the entry's direction against the Abs() of the step's direction, with the
    /// line's inclination or MultiDirection accepted. Any exception is traced and shown and yields
    /// null. TraceEndMethod in finally runs on both paths.
    /// </summary>
    public CFigureDevice GetFigureMeasurementDevice(CStep stp)
    {
      try
      {
        CTrace.TraceStartMethod(stp);

        CLine line = stp.ParentLine;
        enmMeasurementDirection measurementDirection = stp.DeviceDirection.Abs();
        enmMeasurementDirection inclinationDirection = line.InclinationDirection;
        CFigureDevice fd = this.FirstOrDefault(d => d.DeviceDirection == measurementDirection &&
                                                    (d.InclinationDirection == inclinationDirection || d.InclinationDirection == enmMeasurementDirection.MultiDirection) &&
                                                     d.IsMeasurementDevice);
        return fd == null ? null : fd;
      }
      catch (Exception ex)
      {
        ErrorEventArguments e = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
        CTrace.TraceException(this, e);
        CException.ShowException(e);
        return null;
      }
      finally
      {
        CTrace.TraceEndMethod();
      }
    }
    /// <summary>
    /// Both directions go through Abs() on each side, and MultiDirection entries are accepted.
    /// </summary>
    public CFigureDevice GetFigureMeasurementDevice(enmMeasurementDirection measurementDirection, enmMeasurementDirection inclinationDirection)
    {
      return this.FirstOrDefault(d => d.DeviceDirection.Abs() == measurementDirection.Abs() &&
                                      (d.InclinationDirection.Abs() == inclinationDirection.Abs() || d.InclinationDirection == enmMeasurementDirection.MultiDirection) &&
                                      d.IsMeasurementDevice);
    }
    public CFigureDevice GetFigureReferenceDevice(CStep stp)
    {
      // Wenn über Terminalschritt gemessen wird, wird das Referenzgerätes im CsmStepAuto, CsmStepByStep überschrieben, --> dann Fehler
      if (stp.ParentLine.ParentFigure.WayOfMeasurement == enmWayOfMeasurement.TerminalInput)
        return null;

      CLine line = stp.ParentLine;
      enmMeasurementDirection measurementDirection = stp.DeviceDirection.Abs();
      enmMeasurementDirection inclinationDirection = line.InclinationDirection;
      // Inclination must equal the line's exactly, without Abs() and without accepting
      // MultiDirection, unlike GetReferenceDevice(CStep).
      CFigureDevice fd = this.FirstOrDefault(d => d.DeviceDirection == measurementDirection && d.InclinationDirection == inclinationDirection && !d.IsMeasurementDevice);
      if (fd != null)
        return fd;
      else
      {
        return null;
      }
    }
    /// <summary>
    /// Compares Abs() values on both sides and ignores surface flags, so the first reference entry
    /// in list order wins.
    /// </summary>
    public CFigureDevice GetFigureReferenceDevice(enmMeasurementDirection measurementDirection, enmMeasurementDirection inclinationDirection)
    {
      return this.FirstOrDefault(d => d.DeviceDirection.Abs() == measurementDirection.Abs() &&
                                      d.InclinationDirection.Abs() == inclinationDirection.Abs() &&
                                      !d.IsMeasurementDevice);
    }

    /// <summary>
    /// Each entry is cloned through CFigureDevice.Clone. The new list has a null Figure and empty
    /// current and last-used lists, so SetCurrentUsedDevices on it reports any non-empty set as a
    /// change.
    /// </summary>
    public CFigureDeviceList Clone()
    {
      CFigureDeviceList fdl = new CFigureDeviceList();
      fdl.AddRange(this.Select(fd => (CFigureDevice)fd.Clone()));
      return fdl;
    }
  }
  #endregion
}
