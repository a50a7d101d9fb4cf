using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Reflection;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using Calsaria.WyBus;

namespace Calsaria.Mts.Measurement
{
    using Calsaria.Mts.Devices;
    using Calsaria.Support.Units;

    public class UFigurePropertyGrid : PropertyGrid
    {
        #region Winapi-Konstanten und Import von winapi-Funktionen

        private const int WM_KEYDOWN = 0x100; //  Message = 256  ([http://de.wikipedia.org/wiki/Windows-Botschaft#Message-Werte_im_Bereich_zwischen_256_.280x0100.29_und_1023_.280x03FF.29])
        private const int VK_TAB = 0x09;      //  Key     =   9
        private const int VK_ENTER = 0x0D;    //  Key     =  13
        private const int WM_CHAR = 0x102;    //  Message = 258
        
        private const int MOUSEEVENTF_LEFTDOWN = 0x0002;
        private const int MOUSEEVENTF_LEFTUP = 0x0004;

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, uint msg, int wParam, int lParam);
        #endregion

        int rowHeight;
        SearchingDevicesCompletedHandler wyBusNewDeviceHandler;
        public static UFigurePropertyGrid objFigurePropertyGrid;
        public static CMeasurementDeviceManager objDeviceManager;
        public static double ScreenScalingFactor;

        public UFigurePropertyGrid()
        {
            // The newest instance is exposed statically, so other code reaches whichever grid was
            // created last.
            objFigurePropertyGrid = this;
            SetStyle(System.Windows.Forms.ControlStyles.UserPaint, true);
            try
            {
                wyBusNewDeviceHandler = new SearchingDevicesCompletedHandler(objMeasurementDeviceManager_SearchingDevicesCompleted);

                // objDeviceManager is static and has to be set before construction. If it is null,
                // the subscription throws and the error is shown, leaving the grid without device
                // refresh.
                objDeviceManager.WyBus.OnDeviceFoundAlways += new WyBus.WyBus.DeviceFoundAlways(WyBus_OnDeviceFoundAlways);
                objDeviceManager.SearchingDevicesCompleted += wyBusNewDeviceHandler;
            }
            catch (Exception ex)
            {
                ErrorEventArguments ee = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(null, ee);
                CException.ShowException(ee);
            }
        }
        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);
        }

        private void WyBus_OnDeviceFoundAlways(WyBus.WyBus objWyBus, WyBusDevice objDevice, bool blnNewDevice)
        {
            Refresh();

            CFigure objSelectedFigure = (CFigure)SelectedObject;
            if (objSelectedFigure != null)
            {
                foreach (CFigureDevice figureDevice in objSelectedFigure.FigureDevices)
                {
                    // A figure device is marked active when its name matches a known device.
                    CMeasurementDevice objMeasurementDevice = CMeasurementDeviceManager.KnownMeasurementDevices.Find(delegate (CMeasurementDevice p) { return p.Name == figureDevice.Device.Name; });
                    if (objMeasurementDevice != null)
                    {
                        figureDevice.Device.DeviceStates = Translation.txt_active;
                    }
                }
            }
        }

        private void objMeasurementDeviceManager_SearchingDevicesCompleted(object sender, List<CMeasurementDevice> objMeasurementDevices)
        {
            OnSearchingDevicesCompleted();
        }

        private void OnSearchingDevicesCompleted()
        {
            // Device search can complete on another thread, and the refresh must run on the UI
            // thread.
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(OnSearchingDevicesCompleted));
                return;
            }
            Refresh();
        }

        protected override void OnPropertyValueChanged(PropertyValueChangedEventArgs e)
        {
            CFigure objSelectedFigure = (CFigure)SelectedObject;

            if (objSelectedFigure == null)
            {
                return;
            }

            // Range and consistency checks run before the per-property handling below. If the
            // range check fails, the remaining checks are skipped, but the switch below still
            // runs.
            CheckPropertyValue(e);                          // fur bessere Handlichkeit als private Methoden ausgelagert

            switch (e.ChangedItem.PropertyDescriptor.Name) // Eingabevalidierung für einige Eigenschaften aus UFigurePropertyGrid ausgelagert
            {
                case "FigureName":
                    CheckFigureName(objSelectedFigure, e.OldValue.ToString());
                    break;

                case "ObjectLength":
                    if (CMeasurement.LengthUnit == LengthUnit.Inch)
                    {
                        // The grid wrote the typed number straight into the property, which the
                        // model keeps in meters. With inch display it is converted here once,
                        // after the write. Running this conversion twice would shrink the value by
                        // a further factor of 0.0254.
                        objSelectedFigure.ObjectLength = CMeasurement.LengthUnit.ToMeters(objSelectedFigure.ObjectLength);
                    }
                    break;

                case "ObjectWidth":
                    if (CMeasurement.LengthUnit == LengthUnit.Inch)
                    {
                        objSelectedFigure.ObjectWidth = CMeasurement.LengthUnit.ToMeters(objSelectedFigure.ObjectWidth);
                    }
                    break;

                case "ObjectHeight":
                    if (CMeasurement.LengthUnit == LengthUnit.Inch)
                    {
                        objSelectedFigure.ObjectHeight = CMeasurement.LengthUnit.ToMeters(objSelectedFigure.ObjectHeight);
                    }
                    break;

                case "IsAbsolute":
                    {
                        if (objSelectedFigure != null)
                        {
                            foreach (CFigure childFigure in objSelectedFigure.ChildFigures)
                            {
                               childFigure.IsAbsolute = objSelectedFigure.IsAbsolute;
                            }
                        }
                        OnMeasurementModeChanged();
                        break;
                    }

                case "WayOfMeasurement":
                    {
                        if (objSelectedFigure.WayOfMeasurement != enmWayOfMeasurement.TerminalInput)
                        {
                            // When leaving terminal input, every placeholder terminal device is
                            // removed, so that only real instruments remain assigned.
                            objSelectedFigure.FigureDevices.RemoveAll(fd => fd.Device.MeasurementDeviceType == enmMeasurementDeviceType.TerminalInput);
                        }
                        OnWayOfMeasurementChanged();
                        break;
                    }

                case "MeasurementBaseType":
                    SetTerminalInputDeviceProperties();
                    CheckMeasurementDensitySettings();
                    CheckMeasurementBaseType(objSelectedFigure);
                    break;

                case "JigType":
                    OnJigTypeChanged();
                    break;

                case "AxisMeasurementMode":
                    OnAxisMeasurementModeChanged();
                    break;

                case "MeasureLongitudinalLine":
                    OnMeasureLongitudinalLineChanged();
                    break;

                case "MeasureTwist":
                    OnMeasureTwistChanged();
                    break;

                case "UseBesselPoints":
                    OnUseBesselPointsChanged();
                    break;

                case "TwistSymmetryRadial":
                    OnTwistSymmetryRadialChanged(e);
                    break;

                case "ConnectPoints":
                    OnConnectPointsChanged(e);
                    break;

                case "StepCountX":
                    OnStepCountChanged(e);
                    break;

                case "StepCountY":
                    OnStepCountChanged(e);
                    break;

                case "StepCountZ":
                    OnStepCountChanged(e);
                    break;

                case "StepCountDiagonal":
                    OnStepCountChanged(e);
                    break;

                case "Minimum":
                    OnStepDistanceXChanged(e);
                    break;

                case "Maximum":
                    OnStepDistanceXChanged(e);
                    break;

                case "StepDistanceX":
                    if (CMeasurement.LengthUnit == LengthUnit.Inch)
                    {
                        // The conversion must happen before OnStepDistanceXChanged.
                        // RecalculatePitchAndRollSettings reads StepDistanceX as meters and
                        // converts it back with FromMeters.
                        objSelectedFigure.StepDistanceX = CMeasurement.LengthUnit.ToMeters(objSelectedFigure.StepDistanceX);
                    }
                    OnStepDistanceXChanged(e);
                    break;

                case "StepDistanceY":
                    if (CMeasurement.LengthUnit == LengthUnit.Inch)
                    {
                        objSelectedFigure.StepDistanceY = CMeasurement.LengthUnit.ToMeters(objSelectedFigure.StepDistanceY);
                    }
                    break;

                case "StepDistanceZ":
                    if (CMeasurement.LengthUnit == LengthUnit.Inch)
                    {
                        objSelectedFigure.StepDistanceZ = CMeasurement.LengthUnit.ToMeters(objSelectedFigure.StepDistanceZ);
                    }
                    break;

                case "StepDistanceDiagonal":
                    if (CMeasurement.LengthUnit == LengthUnit.Inch)
                    {
                        objSelectedFigure.StepDistanceDiagonal = CMeasurement.LengthUnit.ToMeters(objSelectedFigure.StepDistanceDiagonal);
                    }
                    break;

                case "StepDistanceXREF":
                    if (CMeasurement.LengthUnit == LengthUnit.Inch)
                    {
                        objSelectedFigure.StepDistanceXREF = CMeasurement.LengthUnit.ToMeters(objSelectedFigure.StepDistanceXREF);
                    }
                    break;

                case "StepDistanceYREF":
                    if (CMeasurement.LengthUnit == LengthUnit.Inch)
                    {
                        objSelectedFigure.StepDistanceYREF = CMeasurement.LengthUnit.ToMeters(objSelectedFigure.StepDistanceYREF);
                    }
                    break;

                case "MeasureYaw":
                    OnWayOfMeasurementChanged();
                    ClearNotUsedDevices(objSelectedFigure, "MeasureYaw");
                    break;

                case "ReferenceDeviceX":
                case "ReferenceDeviceY":
                case "ReferenceDeviceZ":
                case "ReferenceDeviceX_F1":
                case "ReferenceDeviceX_F2":
                case "ReferenceDeviceDiagonal":
                case "MeasurementDeviceX":
                case "MeasurementDeviceY":
                case "MeasurementDeviceZ":
                case "MeasurementDeviceDiagonal":
                case "MeasurementDeviceX_F1":
                case "MeasurementDeviceX_F2":
                    {
                        OnMeasurementDeviceChanged(e.ChangedItem.PropertyDescriptor.Name);
                        break;
                    }

                case "GuideWayType":
                    OnGuideWayTypeChanged();
                    break;

                case "ObjectLocation":
                    if (objSelectedFigure.IsChildFigure && objSelectedFigure.ParentFigure.ConnectPoints)
                    {
                        // While the parent connects points, child heights must stay at 0. A height
                        // edit made through the expanded location is undone, and X and Y edits are
                        // kept.
                        if (((CPoint3D)e.ChangedItem.Value).Z != ((CPoint3D)e.OldValue).Z)
                        {
                            objSelectedFigure.ObjectLocation.Z = 0;
                        }
                    }
                    break;

                case "X":
                    if (CMeasurement.LengthUnit == LengthUnit.Inch)
                    {
                        objSelectedFigure.ObjectLocation.X = CMeasurement.LengthUnit.ToMeters(objSelectedFigure.ObjectLocation.X);
                    }
                    break;

                case "Y":
                    if (CMeasurement.LengthUnit == LengthUnit.Inch)
                    {
                        objSelectedFigure.ObjectLocation.Y = CMeasurement.LengthUnit.ToMeters(objSelectedFigure.ObjectLocation.Y);
                    }
                    break;

                case "Z":
                    if (CMeasurement.LengthUnit == LengthUnit.Inch)
                    {
                        objSelectedFigure.ObjectLocation.Z = CMeasurement.LengthUnit.ToMeters(objSelectedFigure.ObjectLocation.Z);
                    }
                    // This runs after the inch conversion, so a connected child always ends with Z
                    // = 0 whatever unit was typed.
                    if (objSelectedFigure.IsChildFigure && objSelectedFigure.ParentFigure.ConnectPoints)
                    {
                        objSelectedFigure.ObjectLocation.Z = 0;
                    }
                    break;
            }
            
            // Only top-level figures recompute their overall size and margin. A child edit leaves
            // the parent's size as it was until the parent itself changes.
            if (objSelectedFigure.IsChildFigure == false) // werden Eigenschaften von Teilelementen geändert, dann braucht ObjectSize nicht neu berechnet werden
            {
                objSelectedFigure.UpdateObjectSizeAndMargin();
            }

            base.OnPropertyValueChanged(e);
        }

        private void OnMeasurementModeChanged()
        {
            CFigure objSelectedFigure = (CFigure)SelectedObject;

            if (objSelectedFigure.BaseFigure == enmBaseFigures.ParallelsVerticalOppInner
             || objSelectedFigure.BaseFigure == enmBaseFigures.ParallelsVerticalSideBySide)
            {
                if (objSelectedFigure.IsAbsolute == true)
                {
                    objSelectedFigure.HasInstrumentAngularError = true;
                    foreach (CFigure figure in objSelectedFigure.ChildFigures)
                    {
                        figure.HasInstrumentAngularError = true;
                    }
                }
                else
                {
                    objSelectedFigure.HasInstrumentAngularError = false;
                    objSelectedFigure.InstrumentAngularError = 0.0;
                    foreach (CFigure figure in objSelectedFigure.ChildFigures)
                    {
                        figure.HasInstrumentAngularError = false;
                        figure.InstrumentAngularError = 0.0;
                    }
                }
            }
            if (objSelectedFigure.BaseFigure == enmBaseFigures.CoplanarityTwoGrids
             || objSelectedFigure.BaseFigure == enmBaseFigures.CoplanarityTwoCircles)
            {
                SetBrowsableAttributValue(objSelectedFigure, "ConnectPoints", objSelectedFigure.IsAbsolute);
            }
        }

        private void CheckPropertyValue(PropertyValueChangedEventArgs e)
        {
            CFigure objSelectedFigure = (CFigure)SelectedObject;

            if (objSelectedFigure == null)
            {
                return;
            }

            CPropertyValueChecker objPropertyValueChecker = new CPropertyValueChecker(this, objSelectedFigure, e);

            if (!objPropertyValueChecker.CheckValueRange())
            {
                return;
            }
            objPropertyValueChecker.CheckMeasurementBaseType();
            objPropertyValueChecker.CheckCircleProperties();
            objPropertyValueChecker.CheckCircleWithTwistProperties();
            objPropertyValueChecker.CheckStepDensity();
            objPropertyValueChecker.CheckStepLength();
            objPropertyValueChecker.CheckMinimumAndMaximum();
        }

        private void OnWayOfMeasurementChanged()
        {
            CFigure fig = (CFigure)SelectedObject;

            if (fig == null)
            {
                return;
            }

            // The terminal reset runs before child figures take on the parent's mode below. A
            // child therefore keeps the devices it had, until the recursion inside
            // ResetTerminalInputDevices reaches it through its parent.
            ResetTerminalInputDevices(fig);

            switch (fig.WayOfMeasurement)
            {
                case enmWayOfMeasurement.TerminalInput:
                    {
                        ResetTerminalInputDevices(fig);
                        break;
                    }

                case enmWayOfMeasurement.WithoutReference:
                    {
                        fig.FigureDevices.RemoveReferenceDevices();
                        foreach (CFigure childFigure in fig.ChildFigures)
                        {
                            childFigure.FigureDevices.RemoveReferenceDevices();
                        }
                        break;
                    }
            }

            bool hasStepX = fig.HasDeviceStepsX;
            bool hasStepY = fig.HasDeviceStepsY;
            bool hasStepZ = fig.HasDeviceStepsZ;
            bool hasStepD = fig.HasDeviceStepsD;

            // For a child figure, all siblings are forced to the parent's way of measurement,
            // which keeps sub-elements of one element consistent. Only X and Y device rows are
            // offered on a child, and the Z, diagonal and yaw rows stay hidden.
            if (fig.ParentFigure != null)
            {
                foreach(CFigure figure in fig.ParentFigure.ChildFigures)
                {
                    figure.WayOfMeasurement = fig.ParentFigure.WayOfMeasurement;
                }

                if (fig.ParentFigure.BaseFigure == enmBaseFigures.SpindleToRotaryPlate)
                {
                    CMts.SetAttributValue(fig, "MeasurementDeviceX", "propertyVisibility", typeof(BrowsableEx), enmPropertyVisibility.Unknown);
                    CMts.SetAttributValue(fig, "MeasurementDeviceY", "propertyVisibility", typeof(BrowsableEx), enmPropertyVisibility.Unknown);
                }
                else
                {
                    // Unknown visibility lets SetBrowsableAttributValue decide from the computed
                    // flag. Always would override the flag and show the row even when the flag is
                    // false.
                    CMts.SetAttributValue(fig, "MeasurementDeviceX", "propertyVisibility", typeof(BrowsableEx), (fig.WayOfMeasurement == enmWayOfMeasurement.TerminalInput || !hasStepX) ? enmPropertyVisibility.Unknown : enmPropertyVisibility.Always);
                    CMts.SetAttributValue(fig, "MeasurementDeviceY", "propertyVisibility", typeof(BrowsableEx), (fig.WayOfMeasurement == enmWayOfMeasurement.TerminalInput || !hasStepY) ? enmPropertyVisibility.Unknown : enmPropertyVisibility.Always);
                }

                SetBrowsableAttributValue(fig, "MeasurementDeviceX", (fig.WayOfMeasurement != enmWayOfMeasurement.TerminalInput) && hasStepX);
                SetBrowsableAttributValue(fig, "MeasurementDeviceY", (fig.WayOfMeasurement != enmWayOfMeasurement.TerminalInput) && hasStepY);
                SetBrowsableAttributValue(fig, "MeasurementDeviceZ", false);
                SetBrowsableAttributValue(fig, "MeasurementDeviceDiagonal", false);

                SetBrowsableAttributValue(fig, "MeasurementDeviceYaw", false);

                SetBrowsableAttributValue(fig, "ReferenceDeviceX", (fig.WayOfMeasurement == enmWayOfMeasurement.WithReference) && hasStepX);
                SetBrowsableAttributValue(fig, "ReferenceDeviceY", (fig.WayOfMeasurement == enmWayOfMeasurement.WithReference) && hasStepY);
                SetBrowsableAttributValue(fig, "ReferenceDeviceZ", false);
                SetBrowsableAttributValue(fig, "ReferenceDeviceDiagonal", false);

                Refresh();
            }
            else // Hauptfigur
            {
                foreach (CFigure childFigure in fig.ChildFigures)
                {
                    childFigure.WayOfMeasurement = fig.WayOfMeasurement;
                    ClearChildFigureDevices(childFigure);
                }

                // On a rotary plate the Y device row is never shown, so the Browsable flag
                // computed below for Y has no effect for it.
                if (fig.BaseFigure == enmBaseFigures.RotaryPlate)
                {
                    CMts.SetAttributValue(fig, "MeasurementDeviceY", "propertyVisibility", typeof(BrowsableEx), enmPropertyVisibility.Never);
                }
                else if (fig.BaseFigure == enmBaseFigures.SpindleToRotaryPlate)
                {
                    CMts.SetAttributValue(fig, "MeasurementDeviceX", "propertyVisibility", typeof(BrowsableEx), enmPropertyVisibility.Unknown);
                    CMts.SetAttributValue(fig, "MeasurementDeviceY", "propertyVisibility", typeof(BrowsableEx), enmPropertyVisibility.Unknown);
                }
                else
                {
                    CMts.SetAttributValue(fig, "MeasurementDeviceX", "propertyVisibility", typeof(BrowsableEx), (fig.WayOfMeasurement == enmWayOfMeasurement.TerminalInput || !hasStepX) ? enmPropertyVisibility.Unknown : enmPropertyVisibility.Always);
                    CMts.SetAttributValue(fig, "MeasurementDeviceY", "propertyVisibility", typeof(BrowsableEx), (fig.WayOfMeasurement == enmWayOfMeasurement.TerminalInput || !hasStepY) ? enmPropertyVisibility.Unknown : enmPropertyVisibility.Always);
                }
                SetBrowsableAttributValue(fig, "MeasurementDeviceX", (fig.WayOfMeasurement != enmWayOfMeasurement.TerminalInput) && hasStepX && (fig.BaseFigure != enmBaseFigures.SpindleToRotaryPlate));
                SetBrowsableAttributValue(fig, "MeasurementDeviceY", (fig.WayOfMeasurement != enmWayOfMeasurement.TerminalInput) && hasStepY && (fig.BaseFigure != enmBaseFigures.SpindleToRotaryPlate) && (fig.BaseFigure != enmBaseFigures.CoplanarityTwoCircles));
                SetBrowsableAttributValue(fig, "MeasurementDeviceZ", (fig.WayOfMeasurement != enmWayOfMeasurement.TerminalInput) && hasStepZ && (fig.BaseFigure != enmBaseFigures.SpindleToRotaryPlate));
                SetBrowsableAttributValue(fig, "MeasurementDeviceDiagonal", (fig.WayOfMeasurement != enmWayOfMeasurement.TerminalInput) && hasStepD);

                SetBrowsableAttributValue(fig, "MeasurementDeviceYaw", (fig.WayOfMeasurement != enmWayOfMeasurement.TerminalInput) && fig.MeasureYaw);

                SetBrowsableAttributValue(fig, "ReferenceDeviceX", (fig.WayOfMeasurement == enmWayOfMeasurement.WithReference) && (hasStepX || fig.HasRotation));
                // With an X inclination the Y reference is hidden. The X device must then also
                // rest on one of the surfaces, because only an X residual value exists and no Y
                // residual value.
                SetBrowsableAttributValue(fig, "ReferenceDeviceY", (fig.WayOfMeasurement == enmWayOfMeasurement.WithReference) && (hasStepY || fig.HasRotation) && fig.InclinationDirection.IsX() == false); // bei Y-Neigung muss auch Gerät X an einer der Oberflächen auflegen! Es gibt keine Gerät Y-Restwert, nur X-Restwert
                SetBrowsableAttributValue(fig, "ReferenceDeviceZ", (fig.WayOfMeasurement == enmWayOfMeasurement.WithReference) && hasStepZ);
                SetBrowsableAttributValue(fig, "ReferenceDeviceDiagonal", (fig.WayOfMeasurement == enmWayOfMeasurement.WithReference) && hasStepD);

                if (fig.FigureType == enmFigureType.AngleCalsariaSCSWithTwist)
                {
                    SetBrowsableAttributValue(fig, "MeasurementDeviceX_F1", (fig.WayOfMeasurement != enmWayOfMeasurement.TerminalInput) && hasStepX);
                    SetBrowsableAttributValue(fig, "ReferenceDeviceX_F1", (fig.WayOfMeasurement == enmWayOfMeasurement.WithReference) && hasStepX);

                    SetBrowsableAttributValue(fig, "MeasurementDeviceX_F2", (fig.WayOfMeasurement != enmWayOfMeasurement.TerminalInput) && hasStepX);
                    SetBrowsableAttributValue(fig, "ReferenceDeviceX_F2", (fig.WayOfMeasurement == enmWayOfMeasurement.WithReference) && hasStepX);
                }

                if (fig.BaseFigure == enmBaseFigures.SpindleToRotaryPlate)
                {
                    SetBrowsableAttributValue(fig, "MeasurementDeviceRotaryPlate", (fig.WayOfMeasurement != enmWayOfMeasurement.TerminalInput) && hasStepX);
                    SetBrowsableAttributValue(fig, "MeasurementDeviceSpindle", (fig.WayOfMeasurement != enmWayOfMeasurement.TerminalInput) && hasStepZ);
                }

                if ((fig.FigureType == enmFigureType.Squareness) || (fig.FigureType == enmFigureType.AngleCalsariaSCS) || (fig.FigureType == enmFigureType.AngleCalsariaSCSWithTwist))
                {
                    SetSquarenessDevices(fig);
                }

                // This runs last for the main figure, so that terminal devices created by the
                // reset above get their X/Y/T names and images.
                SetTerminalInputDeviceProperties();
                Refresh();
            }
        }

        private void OnJigTypeChanged()
        {
            CFigure fig = (CFigure)SelectedObject;

            if (fig == null)
            {
                return;
            }

            switch(fig.JigType)
            {
                case enmJigType.MeasuringBeam:
                    {
                        if (fig.AxisMeasurementMode == enmAxisMeasurementMode.MultiAxis)
                        {
                            // A measuring-beam jig does not allow multi-axis mode, so the mode
                            // falls back to Unknown before the jig type is copied to the children.
                            fig.AxisMeasurementMode = enmAxisMeasurementMode.Unknown;
                        }
                        break;
                    }
            }

            foreach (CFigure childFigure in fig.ChildFigures)
            {
                childFigure.JigType = fig.JigType;
            }
        }

        private void SetTerminalInputDeviceProperties()
        {
            CFigure objSelectedFigure = (CFigure)SelectedObject;

            if (objSelectedFigure == null)
            {
                return;
            }

            foreach (CFigure figure in objSelectedFigure.ChildFigures) // alle Teilfiguren bekommen den gleichen Messmodus wie das Element
            {
                figure.MeasurementBaseType = objSelectedFigure.MeasurementBaseType;
            }

            if (objSelectedFigure.WayOfMeasurement == enmWayOfMeasurement.TerminalInput)
            {
                // gibt es X und Y?
                CFigureDevice objFigureDeviceX = objSelectedFigure.FigureDevices.FirstOrDefault(fd => fd.DeviceDirection.Abs() == enmMeasurementDirection.PosX);
                CFigureDevice objFigureDeviceY = objSelectedFigure.FigureDevices.FirstOrDefault(fd => fd.DeviceDirection.Abs() == enmMeasurementDirection.PosY);

                if (objSelectedFigure.MeasurementBaseType == enmMeasurementBaseType.Calsaria2D)
                {
                    if (objFigureDeviceX != null && objFigureDeviceY != null)
                    {
                        if (objFigureDeviceX.Device != null && objFigureDeviceY.Device != null)
                        {
                            // In 2D mode, the terminal X and Y entries are marked as one combined
                            // multi-axis instrument. They share the serial "T" and the 2D image.
                            objFigureDeviceX.Device.IsMultiAxisDevice = true;
                            objFigureDeviceY.Device.IsMultiAxisDevice = true;
                            objFigureDeviceX.Device.SerialNumber = "T";
                            objFigureDeviceY.Device.SerialNumber = "T";
                            objFigureDeviceX.Device.DeviceImageTop = objFigureDeviceY.Device.DeviceImageTop = Properties.Resources.img_blue_level_2d_with_vario_base_top;
                        }
                    }
                }
                else
                {
                    if (objFigureDeviceX != null)
                    {
                        if (objFigureDeviceX.Device != null)
                        {
                            objFigureDeviceX.Device.IsMultiAxisDevice = false;
                            objFigureDeviceX.Device.SerialNumber = "X";
                            objFigureDeviceX.Device.DeviceImageTop = Properties.Resources.img_blue_level_top;
                        }
                    }

                    if (objFigureDeviceY != null)
                    {
                        if (objFigureDeviceY.Device != null)
                        {
                            objFigureDeviceY.Device.IsMultiAxisDevice = false;
                            objFigureDeviceY.Device.SerialNumber = "Y";
                            objFigureDeviceY.Device.DeviceImageTop = Properties.Resources.img_blue_level_top;
                        }
                    }
                }
            }
            else // alle anderen Eingabemethoden
            {
                if (objSelectedFigure.FigureDevices.Count > 0)
                {
                    // This branch renames only the terminal-input devices that are left. Real
                    // instruments are not touched.
                    if (objSelectedFigure.FigureDevices.Where(p => p.Device.MeasurementDeviceType == enmMeasurementDeviceType.TerminalInput).Count() > 0)
                    {
                        // Yaw devices also point in +X, so they are excluded here. Without that
                        // filter the yaw entry could be renamed "X".
                        CFigureDevice objFigureDeviceX = objSelectedFigure.FigureDevices.FirstOrDefault(fd => fd.DeviceDirection.Abs() == enmMeasurementDirection.PosX && fd.Device.MeasurementDeviceType == enmMeasurementDeviceType.TerminalInput && fd.IsYawDevice == false);
                        CFigureDevice objFigureDeviceY = objSelectedFigure.FigureDevices.FirstOrDefault(fd => fd.DeviceDirection.Abs() == enmMeasurementDirection.PosY && fd.Device.MeasurementDeviceType == enmMeasurementDeviceType.TerminalInput);
                        CFigureDevice objFigureReferenceDeviceX = objSelectedFigure.FigureDevices.FirstOrDefault(fd => fd.IsMeasurementDevice == false && fd.DeviceDirection.Abs() == enmMeasurementDirection.PosX && fd.Device.MeasurementDeviceType == enmMeasurementDeviceType.TerminalInput);
                        CFigureDevice objFigureReferenceDeviceY = objSelectedFigure.FigureDevices.FirstOrDefault(fd => fd.IsMeasurementDevice == false && fd.DeviceDirection.Abs() == enmMeasurementDirection.PosY && fd.Device.MeasurementDeviceType == enmMeasurementDeviceType.TerminalInput);
                        
                        #region Einzeldevices
                        if (objFigureDeviceX != null)
                        {
                            if (objFigureDeviceX.Device != null)
                            {
                                objFigureDeviceX.Device.IsMultiAxisDevice = false;
                                objFigureDeviceX.Device.SerialNumber = "X";
                                objFigureDeviceX.Device.DeviceImageTop = Properties.Resources.img_blue_level_top;
                            }
                        }

                        if (objFigureDeviceY != null)
                        {
                            if (objFigureDeviceY.Device != null)
                            {
                                objFigureDeviceY.Device.IsMultiAxisDevice = false;
                                objFigureDeviceY.Device.SerialNumber = "Y";
                                objFigureDeviceY.Device.DeviceImageTop = Properties.Resources.img_blue_level_top;
                            }
                        }

                        if (objFigureReferenceDeviceX != null)
                        {
                            if (objFigureReferenceDeviceX.Device != null)
                            {
                                objFigureReferenceDeviceX.Device.IsMultiAxisDevice = false;
                                objFigureReferenceDeviceX.Device.SerialNumber = "REF X";
                                objFigureReferenceDeviceX.Device.DeviceImageTop = Properties.Resources.img_blue_level_top;
                            }
                        }

                        if (objFigureReferenceDeviceY != null)
                        {
                            if (objFigureReferenceDeviceY.Device != null)
                            {
                                objFigureReferenceDeviceY.Device.IsMultiAxisDevice = false;
                                objFigureReferenceDeviceY.Device.SerialNumber = "REF Y";
                                objFigureReferenceDeviceY.Device.DeviceImageTop = Properties.Resources.img_blue_level_top;
                            }
                        }
                        #endregion

                        // Messmodus 2D
                        if (objFigureReferenceDeviceX != null && objFigureReferenceDeviceY != null)
                        {
                            if (objFigureReferenceDeviceX.Device.MeasurementDeviceType == enmMeasurementDeviceType.TerminalInput && objFigureReferenceDeviceY.Device.MeasurementDeviceType == enmMeasurementDeviceType.TerminalInput)
                            {
                                objFigureReferenceDeviceX.Device.IsMultiAxisDevice = objFigureReferenceDeviceY.Device.IsMultiAxisDevice = true;
                                objFigureReferenceDeviceX.Device.SerialNumber = objFigureReferenceDeviceY.Device.SerialNumber = "REF T";
                                objFigureReferenceDeviceX.Device.DeviceImageTop = objFigureReferenceDeviceY.Device.DeviceImageTop = Properties.Resources.img_blue_level_2d_with_vario_base_top;
                            }
                        }

                        if (objSelectedFigure.MeasurementBaseType == enmMeasurementBaseType.Calsaria2D)
                        {
                            if (objFigureDeviceX != null && objFigureDeviceY != null)
                            {
                                if (objFigureDeviceX.Device.MeasurementDeviceType == enmMeasurementDeviceType.TerminalInput && objFigureDeviceY.Device.MeasurementDeviceType == enmMeasurementDeviceType.TerminalInput)
                                {
                                    objFigureDeviceX.Device.IsMultiAxisDevice = objFigureDeviceY.Device.IsMultiAxisDevice = true;
                                    objFigureDeviceX.Device.SerialNumber = objFigureDeviceY.Device.SerialNumber = "T";
                                    objFigureDeviceX.Device.DeviceImageTop = objFigureDeviceY.Device.DeviceImageTop = Properties.Resources.img_blue_level_2d_with_vario_base_top;
                                }
                            }
                        }
                    }
                }
            }
        }

        private void CheckMeasurementDensitySettings()
        {
            CFigure fig = (CFigure)SelectedObject;

            if (fig.FigureType == enmFigureType.Grid)
            {
                if ((fig.StepDensityX > 1) || (fig.StepDensityY > 1))
                {
                    if (fig.MeasurementBaseType == enmMeasurementBaseType.Calsaria2D)
                    {
                        // In 2D measurement on a grid, a density greater than 1 is not allowed, so
                        // both densities are reset to 1 after the warning.
                        MessageBox.Show(this, Translation.msg_measurement_density_greater_then_one_not_allowed, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        fig.StepDensityX = 1;
                        fig.StepDensityY = 1;
                    }
                }
            }
        }

        private void CheckMeasurementBaseType(CFigure fig)
        {
            if (fig == null)
            {
                return;
            }

            if (fig.MeasurementBaseType == enmMeasurementBaseType.Shoulder)
            {
                // Shoulder measurement is always relative. Absolute mode is switched off.
                fig.IsAbsolute = false;
            }
        }

        private void OnAxisMeasurementModeChanged()
        {
            OnWayOfMeasurementChanged();

            CFigure fig = (CFigure)SelectedObject;

            if (fig == null)
            {
                return;
            }

            fig.SetMultiaxisFlags();

            foreach (CFigure figure in fig.ChildFigures)
            {
                figure.AxisMeasurementMode = fig.AxisMeasurementMode;
            }
        }

        private void OnUseBesselPointsChanged()
        {
            CFigure fig = (CFigure)SelectedObject;
            if (fig.BaseFigure == enmBaseFigures.MeasuringBeamBessel)
            {
                SetBrowsableAttributValue(fig, "StepCountXREF", fig.UseBesselPoints);
                SetBrowsableAttributValue(fig, "StepDistanceXREF", fig.UseBesselPoints);

                SetBrowsableAttributValue(fig, "StepCountYREF", (fig.UseBesselPoints && fig.MeasureTwist));
                SetBrowsableAttributValue(fig, "StepDistanceYREF", (fig.UseBesselPoints && fig.MeasureTwist));
            }
        }

        private void OnMeasureTwistChanged()
        {
            CFigure fig = (CFigure)SelectedObject;

            if ((fig.BaseFigure == enmBaseFigures.MeasuringBeamBessel) || (fig.BaseFigure == enmBaseFigures.MeasuringBeamFixedSupportPoints))
            {
                SetBrowsableAttributValue(fig, "StepCountY", fig.MeasureTwist);
                SetBrowsableAttributValue(fig, "StepDistanceY", fig.MeasureTwist);

                if (fig.BaseFigure == enmBaseFigures.MeasuringBeamBessel)
                {
                    SetBrowsableAttributValue(fig, "StepCountYREF", (fig.MeasureTwist && fig.UseBesselPoints));
                    SetBrowsableAttributValue(fig, "StepDistanceYREF", (fig.MeasureTwist && fig.UseBesselPoints));
                }
                else if (fig.BaseFigure == enmBaseFigures.MeasuringBeamFixedSupportPoints)
                {
                    SetBrowsableAttributValue(fig, "StepCountYREF", (fig.MeasureTwist));
                    SetBrowsableAttributValue(fig, "StepDistanceYREF", (fig.MeasureTwist));
                }

                SetBrowsableAttributValue(fig, "MeasurementDeviceY", (fig.MeasureTwist && (fig.WayOfMeasurement != enmWayOfMeasurement.TerminalInput)));
                SetBrowsableAttributValue(fig, "ReferenceDeviceY", (fig.MeasureTwist && (fig.WayOfMeasurement == enmWayOfMeasurement.WithReference)));
                SetBrowsableAttributValue(fig, "TwistSymmetry", fig.MeasureTwist);
            }
            ClearNotUsedDevices(fig, "MeasurementDeviceY");
        }

        private void OnMeasureLongitudinalLineChanged()
        {
            CFigure fig = (CFigure)SelectedObject;

            if (fig.BaseFigure == enmBaseFigures.LineWithTwist)
            {
                SetBrowsableAttributValue(fig, "MeasurementDeviceX", (fig.MeasureLongitudinalLine && (fig.WayOfMeasurement != enmWayOfMeasurement.TerminalInput)));
                SetBrowsableAttributValue(fig, "ReferenceDeviceX", (fig.MeasureLongitudinalLine && (fig.WayOfMeasurement == enmWayOfMeasurement.WithReference)));
            }
            ClearNotUsedDevices(fig, "MeasurementDeviceX");
        }

        public void OnMeasurementDeviceChanged(string strPropertyName)
        {
            CFigure objFigure = (CFigure)SelectedObject;

            if (objFigure == null)
            {
                return;
            }

            if (objFigure.IsConnectionFigure)
            {
                CMts.SetAttributValue(objFigure, "FigureName", "isReadOnly", typeof(ReadOnlyAttribute), true);
                CMts.SetAttributValue(objFigure, "StepCountX", "isReadOnly", typeof(ReadOnlyAttribute), true);
                CMts.SetAttributValue(objFigure, "StepDistanceX", "isReadOnly", typeof(ReadOnlyAttribute), true);
                CMts.SetAttributValue(objFigure, "RotationAngle", "propertyVisibility", typeof(BrowsableEx), enmPropertyVisibility.Never); // "RotationAngle" darf bei Verbindungsfiguren nicht sichtbar sein
                CMts.SetAttributValue(objFigure, "ObjectLocation", "propertyVisibility", typeof(BrowsableEx), enmPropertyVisibility.Never);
                return;
            }
            else
            {
                CMts.SetAttributValue(objFigure, "FigureName", "isReadOnly", typeof(ReadOnlyAttribute), false);
                CMts.SetAttributValue(objFigure, "StepCountX", "isReadOnly", typeof(ReadOnlyAttribute), false);
                CMts.SetAttributValue(objFigure, "StepDistanceX", "isReadOnly", typeof(ReadOnlyAttribute), false);

                if ((objFigure.IsChildFigure == true) && (objFigure.ParentFigure.BaseFigure == enmBaseFigures.Unknown))
                {
                    CMts.SetAttributValue(objFigure, "RotationAngle", "propertyVisibility", typeof(BrowsableEx), enmPropertyVisibility.Always);
                }

                CMts.SetAttributValue(objFigure, "ObjectLocation", "propertyVisibility", typeof(BrowsableEx), enmPropertyVisibility.Always);

                foreach (CFigureDevice objFigureDevice in objFigure.FigureDevices)
                {
                    objFigureDevice.Device.DeviceManager = UMeasurementDeviceManager.DeviceManager;
                }
            }

            ClearNotUsedDevices(objFigure, strPropertyName);

            if (objFigure.IsComplexFigure || objFigure.ChildFigures.Count > 0)
            {
                foreach (CFigure fig in objFigure.ChildFigures) // alle Teilfiguren bekommen die gleichen Geräte wie das Element
                {
                    // A child that holds any device the element does not hold is emptied first.
                    // The assignments below then copy the element's instruments only into the
                    // directions the child actually measures.
                    if (fig.FigureDevices.Intersect(objFigure.FigureDevices).Count() != fig.FigureDevices.Count()) // haben die Teilfiguren andere oder weniger Geräte als das Element
                    {
                        fig.FigureDevices.Clear(); // dann alle Geräte löschen
                    }
                    if (fig.HasDeviceStepsX && (objFigure.MeasurementDeviceX != null))
                    {
                        fig.MeasurementDeviceX = objFigure.MeasurementDeviceX;                 // Teilfigur: X
                    }
                    if (fig.HasDeviceStepsX  && (objFigure.MeasurementDeviceX_F1 != null))
                    {
                        fig.MeasurementDeviceX_F1 = objFigure.MeasurementDeviceX_F1;           // Teilfigur: X_F1
                    }
                    if (fig.HasDeviceStepsX  && (objFigure.MeasurementDeviceX_F2 != null))
                    {
                        fig.MeasurementDeviceX_F2 = objFigure.MeasurementDeviceX_F2;           // Teilfigur: X_F2
                    }
                    if (fig.HasDeviceStepsY && (objFigure.MeasurementDeviceY != null))
                    {
                        fig.MeasurementDeviceY = objFigure.MeasurementDeviceY;                 // Teilfigur: Y
                    }
                    if (fig.HasDeviceStepsZ && (objFigure.MeasurementDeviceZ != null))
                    {
                        fig.MeasurementDeviceZ = objFigure.MeasurementDeviceZ;                 // Teilfigur: Z
                    }
                    if (fig.HasDeviceStepsD && (objFigure.MeasurementDeviceDiagonal != null))
                    {
                        fig.MeasurementDeviceDiagonal = objFigure.MeasurementDeviceDiagonal;   // Teilfigur: D
                    }
                    if (fig.HasDeviceStepsX && (objFigure.ReferenceDeviceX != null))
                    {
                        fig.ReferenceDeviceX = objFigure.ReferenceDeviceX;                     // Teilfigur: RefX
                    }
                    if (fig.HasDeviceStepsX && (objFigure.ReferenceDeviceX_F1 != null))
                    {
                        fig.ReferenceDeviceX_F1 = objFigure.ReferenceDeviceX_F1;               // Teilfigur: RefX_F1
                    }
                    if (fig.HasDeviceStepsX && (objFigure.ReferenceDeviceX_F2 != null))
                    {
                        fig.ReferenceDeviceX_F2 = objFigure.ReferenceDeviceX_F2;               // Teilfigur: RefX_F2
                    }
                    if (fig.HasDeviceStepsY && (objFigure.ReferenceDeviceY != null))
                    {
                        fig.ReferenceDeviceY = objFigure.ReferenceDeviceY;                     // Teilfigur: RefY
                    }
                    if (fig.HasDeviceStepsZ && (objFigure.ReferenceDeviceZ != null))
                    {
                        fig.ReferenceDeviceZ = objFigure.ReferenceDeviceZ;                     // Teilfigur: RerZ
                    }
                    if (fig.HasDeviceStepsD && (objFigure.ReferenceDeviceDiagonal != null))
                    {
                        fig.ReferenceDeviceDiagonal = objFigure.ReferenceDeviceDiagonal;       // Teilfigur: RefD
                    }
                }
            }

            if ((objFigure.FigureType == enmFigureType.Squareness) || (objFigure.FigureType == enmFigureType.AngleCalsariaSCS) || (objFigure.FigureType == enmFigureType.AngleCalsariaSCSWithTwist))
            {
                SetSquarenessDevices(objFigure);
            }

            CheckMeasurementDensitySettings();
            SetMeasurementBaseVisibility();
        }

        private void OnGuideWayTypeChanged()
        {
            CFigure objSelectedFigure = (CFigure)SelectedObject;

            if (objSelectedFigure == null)
            {
                return;
            }

            if (objSelectedFigure.WayOfMeasurement == enmWayOfMeasurement.TerminalInput)
            {
                return;
            }

            switch (objSelectedFigure.GuideWayType)
            {
                case enmGuideWayType.FlatFlatH:
                    {
                        SetBrowsableAttributValue(objSelectedFigure, "MeasurementDeviceY", true);
                        break;
                    }
                case enmGuideWayType.FlatNotchH:
                    {
                        SetBrowsableAttributValue(objSelectedFigure, "MeasurementDeviceY", true);
                        break;
                    }
                case enmGuideWayType.FlatSingleH:
                    {
                        SetBrowsableAttributValue(objSelectedFigure, "MeasurementDeviceY", false);
                        break;
                    }
                case enmGuideWayType.NotchSingleH:
                    {
                        SetBrowsableAttributValue(objSelectedFigure, "MeasurementDeviceY", false);
                        break;
                    }
                case enmGuideWayType.FlatFlatSideBySideV:
                    {
                        SetBrowsableAttributValue(objSelectedFigure, "MeasurementDeviceY", false);
                        break;
                    }
            }

            Refresh();
        }

        private void OnTwistSymmetryRadialChanged(PropertyValueChangedEventArgs e)
        {
            CFigure objSelectedFigure = (CFigure)SelectedObject;

            if (objSelectedFigure == null)
            {
                return;
            }

            if (objSelectedFigure.FigureType == enmFigureType.CircleWithTwist)
            {
                if (objSelectedFigure.TwistSymmetryRadial == enmTwistSymmetryRadial.Center)
                {
                    CMts.SetAttributValue(objSelectedFigure, "StepCountDiagonal", "propertyVisibility", typeof(BrowsableEx), enmPropertyVisibility.Never);
                }
                else
                {
                    CMts.SetAttributValue(objSelectedFigure, "StepCountDiagonal", "propertyVisibility", typeof(BrowsableEx), enmPropertyVisibility.Always);
                }
                SetBrowsableAttributValue(objSelectedFigure, "StepCountDiagonal", ((enmTwistSymmetryRadial)e.ChangedItem.Value == enmTwistSymmetryRadial.Asymmetric));
            }
        }

        private void OnConnectPointsChanged(PropertyValueChangedEventArgs e)
        {
            CFigure objSelectedFigure = (CFigure)SelectedObject;

            if (objSelectedFigure == null)
            {
                return;
            }

            if (Convert.ToBoolean(e.ChangedItem.Value) == true)
            {
                if (objSelectedFigure.ChildFigures.Where(p => p.ObjectLocation.Z != 0).Count() > 0)
                {
                    if (MessageBox.Show(this, Translation.msg_all_heights_will_be_reset_to_zero_in_order_to_determine_coplanarity_do_you_want_to_continue, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                    {
                        foreach (CFigure figure in objSelectedFigure.ChildFigures)
                        {
                            figure.ObjectLocation.Z = 0;
                        }
                    }
                    else
                    {
                        objSelectedFigure.ConnectPoints = false;
                    }
                }
            }
        }

        private void OnStepCountChanged(PropertyValueChangedEventArgs e)
        {
            CFigure objSelectedFigure = (CFigure)SelectedObject;

            if (objSelectedFigure == null)
            {
                return;
            }

            string strChangedItem = e.ChangedItem.PropertyDescriptor.Name;

            if (((objSelectedFigure.FigureType == enmFigureType.GridUnionJack) || (objSelectedFigure.FigureType == enmFigureType.Circle) || (objSelectedFigure.FigureType == enmFigureType.CircleWithTwist)) && (strChangedItem == "StepCountX"))
            {
                short stepCountX = Convert.ToInt16(e.ChangedItem.Value);
                short resultStepCountX = (short)(stepCountX % 2);

                if (resultStepCountX != 0)
                {
                    // An odd count is rounded up to the next even value: 7 % 2 = 1, so 7 becomes
                    // 8. For negative odd input, % gives -1, so -3 becomes -4. Writing through the
                    // PropertyDescriptor stores the corrected value on the figure.
                    e.ChangedItem.PropertyDescriptor.SetValue(objSelectedFigure, (short)(stepCountX + resultStepCountX));
                }
            }
            if ((objSelectedFigure.FigureType == enmFigureType.GridUnionJack) && ((strChangedItem == "StepCountY") || (strChangedItem == "StepCountDiagonal")))
            {
                short stepCount = Convert.ToInt16(e.ChangedItem.Value);
                short resultStepCount = (short)(stepCount % 2);

                if (resultStepCount != 0)
                {
                    // Same even rounding as for StepCountX, applied only to the UnionJack grid's Y
                    // and diagonal counts: 5 becomes 6.
                    e.ChangedItem.PropertyDescriptor.SetValue(objSelectedFigure, (short)(stepCount + resultStepCount));
                }
            }

            if (objSelectedFigure.IsChildFigure == false) // werden Eigenschaften von Teilelementen geändert, dann braucht ObjectSize nicht neu berechnet werden
            {
                objSelectedFigure.UpdateObjectSizeAndMargin();
            }
        }

        private void OnStepDistanceXChanged(PropertyValueChangedEventArgs e)
        {
            CFigure objSelectedFigure = (CFigure)SelectedObject;

            if (objSelectedFigure == null)
            {
                return;
            }
            
            if (objSelectedFigure.FigureType == enmFigureType.PitchAndRoll)
            {
                RecalculatePitchAndRollSettings(objSelectedFigure, e);
            }
        }

        private void CheckFigureName(CFigure fig, string strPreviousFigureName)
        {
            if (fig == null)
            {
                return;
            }

            if (fig.FigureName.Length > 30)
            {
                fig.FigureName = fig.FigureName.Substring(0, 30);
                MessageBox.Show(Translation.msg_maximum_30_characters_allowed_for_figure_name + "\n" + Translation.msg_automatically_shortened_to + ": " + fig.FigureName, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            // Name uniqueness is checked only among non-connection siblings, or among the children
            // when the figure is the main element. Connection figures derive their names, so they
            // are excluded here.
            List<CFigure> FigureList = fig.IsChildFigure ? fig.ParentFigure.ChildFigures.Where(p => ((p != fig) && (p.IsConnectionFigure == false))).ToList() : fig.ChildFigures.Where(p => ((p != fig) && (p.IsConnectionFigure == false))).ToList();

            foreach (CFigure figure in FigureList)
            {
                // On a duplicate, the previous name is restored. The connection-name update below
                // then replaces the previous name with itself, which leaves connection names
                // unchanged.
                if (figure.FigureName == fig.FigureName)
                {
                    MessageBox.Show(Translation.msg_figure_name_already_exists + "\n" + Translation.msg_name_changed_to + ": " + strPreviousFigureName, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    fig.FigureName = strPreviousFigureName;
                }
            }
            // ConnectionFigures muss der das FigureName neu aufgebaut werden
            List<CFigure> ConFigureList = fig.IsChildFigure ? fig.ParentFigure.ChildFigures.Where(p => (p.IsConnectionFigure == true)).ToList() : fig.ChildFigures.Where(p => (p.IsConnectionFigure == true)).ToList();

            foreach (CFigure figure in ConFigureList)
            {
                // A connection figure's name contains the names of the figures it connects.
                // Renaming a figure rewrites that substring. If the old name is empty, Replace
                // throws ArgumentException.
                if (figure.FigureName.Contains(strPreviousFigureName))
                {
                    figure.FigureName = figure.FigureName.Replace(strPreviousFigureName, fig.FigureName);
                }
            }
        }

        private void RecalculatePitchAndRollSettings(CFigure fig, PropertyValueChangedEventArgs e)
        {
            CFigPitchAndRoll objPitAndRol = ((CFigPitchAndRoll)fig);

            // Both values are in display units so that the rounding and the division act on what
            // the user typed. In inches, a 2 m span becomes about 78.74 and is compared with a
            // step of the same unit.
            double StepDistance = CMeasurement.LengthUnit.FromMeters(fig.StepDistanceX);
            double NewMax = Math.Round(CMeasurement.LengthUnit.FromMeters(objPitAndRol.Maximum - objPitAndRol.Minimum), 3);
            // Convert.ToInt16 rounds to the nearest integer, using banker's rounding at .5, and
            // does not truncate. A span of 10.0 with a step of 3.0 gives 3.33, so 3, and Maximum
            // is pulled back to Minimum + 9.0. A span of 10.0 with a step of 4.0 gives 2.5, which
            // rounds to 2. If the step is zero the quotient is infinite and the conversion throws
            // OverflowException.
            short IntDiv = Convert.ToInt16(NewMax / StepDistance);

            double Result = IntDiv * StepDistance;

            if (Result != NewMax)
            {
                // Result is in display units, so it is converted back to meters before it is
                // stored. Maximum is always stored as Minimum plus a whole number of steps.
                objPitAndRol.Maximum = objPitAndRol.Minimum + CMeasurement.LengthUnit.ToMeters(Result);

                // The checks and this recalculation run again with the original event args after
                // Maximum has moved, so they see the adjusted value. The second pass finds Result
                // equal to NewMax and does not recurse a third time, unless the round trip through
                // meters changes the rounded span.
                CheckPropertyValue(e);
                RecalculatePitchAndRollSettings(fig, e);

                MessageBox.Show(this, Translation.msg_maximum_has_been_adjusted, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            objPitAndRol.StepCountX = IntDiv;
            // There is one more workpiece point than there are steps, because both end points are
            // measured. Three steps means four points.
            objPitAndRol.StepCountWorkPiece = (short)(IntDiv + 1);
        }

        private void SetSquarenessDevices(CFigure fig)
        {
            switch (fig.WayOfMeasurement)
            {
                case enmWayOfMeasurement.WithoutReference:
                    SetBrowsableAttributValue(fig, "MeasurementDeviceZ", false);
                    fig.MeasurementDeviceZ = fig.MeasurementDeviceX;
                    break;

                case enmWayOfMeasurement.WithReference:
                    SetBrowsableAttributValue(fig, "MeasurementDeviceZ", false);
                    SetBrowsableAttributValue(fig, "ReferenceDeviceZ", false);

                    fig.MeasurementDeviceZ = fig.MeasurementDeviceX;
                    fig.ReferenceDeviceZ = fig.ReferenceDeviceX;
                    break;
            }
        }

        private void ClearNotUsedDevices(CFigure objFigure, string strPropertyName)
        {
            bool hasStepX = objFigure.HasDeviceStepsX;
            bool hasStepY = objFigure.HasDeviceStepsY;
            bool hasStepZ = objFigure.HasDeviceStepsZ;
            bool hasStepD = objFigure.HasDeviceStepsD;

            bool hasYaw = objFigure.MeasureYaw;

            switch (strPropertyName)
            {
                case "MeasurementDeviceX":
                    {
                        // For a second axis that is still empty, the X instrument is reused. A
                        // multi-axis instrument supplies its own second axis. A single-axis
                        // instrument is reused for Y only outside MultiAxis mode, because there
                        // each axis needs a separate device.
                        if (objFigure.MeasurementDeviceY == null && hasStepY == true)
                        {
                            if (objFigure.MeasurementDeviceX != null && objFigure.MeasurementDeviceX.MeasurementDeviceType != enmMeasurementDeviceType.TerminalInput)
                            {
                                if (objFigure.MeasurementDeviceX.IsMultiAxisDevice == true)
                                {
                                    objFigure.MeasurementDeviceY = objFigure.MeasurementDeviceX.GetSecondAxisMeasurementDevice();
                                }
                                else
                                {
                                    if (objFigure.AxisMeasurementMode != enmAxisMeasurementMode.MultiAxis)
                                    {
                                        objFigure.MeasurementDeviceY = objFigure.MeasurementDeviceX;
                                    }
                                }
                            }
                        }
                        if (objFigure.MeasurementDeviceDiagonal == null && hasStepD == true)
                        {
                            if (objFigure.MeasurementDeviceX != null && objFigure.MeasurementDeviceX.MeasurementDeviceType != enmMeasurementDeviceType.TerminalInput)
                            {
                                objFigure.MeasurementDeviceDiagonal = objFigure.MeasurementDeviceX;
                            }
                        }
                        break;
                    }

                case "MeasurementDeviceY":
                    {
                        if (objFigure.MeasurementDeviceX == null && hasStepX == true)
                        {
                            if (objFigure.MeasurementDeviceY != null && objFigure.MeasurementDeviceY.MeasurementDeviceType != enmMeasurementDeviceType.TerminalInput)
                            {
                                if (objFigure.MeasurementDeviceY.IsMultiAxisDevice == true)
                                {
                                    objFigure.MeasurementDeviceX = objFigure.MeasurementDeviceY.GetSecondAxisMeasurementDevice();
                                }
                                else
                                {
                                    if (objFigure.AxisMeasurementMode != enmAxisMeasurementMode.MultiAxis)
                                    {
                                        objFigure.MeasurementDeviceX = objFigure.MeasurementDeviceY;
                                    }
                                }
                            }
                        }
                        if (objFigure.MeasurementDeviceDiagonal == null && hasStepD == true)
                        {
                            if (objFigure.MeasurementDeviceY != null && objFigure.MeasurementDeviceY.MeasurementDeviceType != enmMeasurementDeviceType.TerminalInput)
                            {
                                objFigure.MeasurementDeviceDiagonal = objFigure.MeasurementDeviceY;
                            }
                        }
                        break;
                    }

                case "ReferenceDeviceX":
                    {
                        // Y-Richtung
                        if (objFigure.ReferenceDeviceY == null && hasStepY == true)
                        {
                            if (objFigure.MeasurementDeviceX != null && objFigure.MeasurementDeviceY != null)
                            {
                                if (objFigure.ReferenceDeviceX != null && objFigure.ReferenceDeviceX.MeasurementDeviceType != enmMeasurementDeviceType.TerminalInput && objFigure.ReferenceDeviceX.MeasurementDeviceType != enmMeasurementDeviceType.Other)
                                {
                                    if (objFigure.ReferenceDeviceX.IsMultiAxisDevice == true)
                                    {
                                        objFigure.ReferenceDeviceY = objFigure.ReferenceDeviceX.GetSecondAxisMeasurementDevice();
                                    }
                                    else if (objFigure.MeasurementDeviceX.SerialNumber != objFigure.MeasurementDeviceY.SerialNumber && objFigure.AxisMeasurementMode != enmAxisMeasurementMode.MultiAxis)
                                    {
                                        objFigure.ReferenceDeviceY = objFigure.ReferenceDeviceX;
                                    }
                                    else if (objFigure.MeasurementDeviceX.IsMultiAxisDevice == false && objFigure.MeasurementDeviceY.IsMultiAxisDevice == false && objFigure.AxisMeasurementMode != enmAxisMeasurementMode.MultiAxis)
                                    {
                                        objFigure.ReferenceDeviceY = objFigure.ReferenceDeviceX;
                                    }
                                }
                            }
                            else
                            {
                                if (objFigure.ReferenceDeviceX != null && objFigure.ReferenceDeviceX.MeasurementDeviceType != enmMeasurementDeviceType.TerminalInput && objFigure.ReferenceDeviceX.MeasurementDeviceType != enmMeasurementDeviceType.Other)
                                {
                                    if (objFigure.ReferenceDeviceX.IsMultiAxisDevice == true)
                                    {
                                        objFigure.ReferenceDeviceY = objFigure.ReferenceDeviceX.GetSecondAxisMeasurementDevice();
                                    }
                                    else if (objFigure.AxisMeasurementMode != enmAxisMeasurementMode.MultiAxis)
                                    {
                                        if (objFigure.ReferenceDeviceX != null && objFigure.ReferenceDeviceX.MeasurementDeviceType != enmMeasurementDeviceType.TerminalInput && objFigure.ReferenceDeviceX.MeasurementDeviceType != enmMeasurementDeviceType.Other)
                                        {
                                            objFigure.ReferenceDeviceY = objFigure.ReferenceDeviceX;
                                        }
                                    }
                                }
                            }
                        }
                        // Diagonal-Richtung
                        if (objFigure.ReferenceDeviceDiagonal == null && hasStepD == true)
                        {
                            if (objFigure.ReferenceDeviceX != null && objFigure.ReferenceDeviceX.MeasurementDeviceType != enmMeasurementDeviceType.TerminalInput && objFigure.ReferenceDeviceX.MeasurementDeviceType != enmMeasurementDeviceType.Other)
                            {
                                objFigure.ReferenceDeviceDiagonal = objFigure.ReferenceDeviceX;
                            }
                        }
                        // Restwert
                        if (objFigure.HasRotation == true && objFigure.ReferenceDeviceY == null)
                        {
                            if (objFigure.ReferenceDeviceX != null && objFigure.ReferenceDeviceX.IsMultiAxisDevice == true)
                            {
                                objFigure.ReferenceDeviceY = objFigure.ReferenceDeviceX.GetSecondAxisMeasurementDevice();
                            }
                        }

                        break;
                    }

                case "ReferenceDeviceY":
                    {
                        if (objFigure.ReferenceDeviceX == null && hasStepX == true)
                        {
                            if (objFigure.ReferenceDeviceY != null && objFigure.ReferenceDeviceY.MeasurementDeviceType != enmMeasurementDeviceType.TerminalInput && objFigure.ReferenceDeviceY.MeasurementDeviceType != enmMeasurementDeviceType.Other)
                            {
                                if (objFigure.ReferenceDeviceY.IsMultiAxisDevice == true)
                                {
                                    objFigure.ReferenceDeviceX = objFigure.ReferenceDeviceY.GetSecondAxisMeasurementDevice();
                                }
                                else
                                {
                                    objFigure.ReferenceDeviceX = objFigure.ReferenceDeviceY;
                                }
                            }
                        }
                        if (objFigure.ReferenceDeviceDiagonal == null && hasStepD == true)
                        {
                            if (objFigure.ReferenceDeviceY != null && objFigure.ReferenceDeviceY.MeasurementDeviceType != enmMeasurementDeviceType.TerminalInput && objFigure.ReferenceDeviceY.MeasurementDeviceType != enmMeasurementDeviceType.Other)
                            {
                                objFigure.ReferenceDeviceDiagonal = objFigure.ReferenceDeviceY;
                            }
                        }
                        if (objFigure.HasRotation == true && objFigure.ReferenceDeviceX == null)
                        {
                            if (objFigure.ReferenceDeviceY != null && objFigure.ReferenceDeviceY.IsMultiAxisDevice == true)
                            {
                                objFigure.ReferenceDeviceX = objFigure.ReferenceDeviceY.GetSecondAxisMeasurementDevice();
                            }
                        }

                        break;
                    }

                case "MeasurementDeviceX_F1":
                    {
                        if (objFigure.MeasurementDeviceX_F1 != null && hasStepX == true)
                        {
                            if (objFigure.MeasurementDeviceX_F1.MeasurementDeviceType != enmMeasurementDeviceType.TerminalInput)
                            {
                                if (objFigure.MeasurementDeviceX_F2 == null)
                                {
                                    objFigure.MeasurementDeviceX_F2 = objFigure.MeasurementDeviceX_F1;
                                }
                            }
                        }
                        break;
                    }

                case "MeasurementDeviceX_F2":
                    {
                        if (objFigure.MeasurementDeviceX_F2 != null && hasStepX == true)
                        {
                            if (objFigure.MeasurementDeviceX_F2.MeasurementDeviceType != enmMeasurementDeviceType.TerminalInput)
                            {
                                if (objFigure.MeasurementDeviceX_F1 == null)
                                {
                                    objFigure.MeasurementDeviceX_F1 = objFigure.MeasurementDeviceX_F2;
                                }
                            }
                        }
                        break;
                    }

                case "ReferenceDeviceX_F1":
                    {
                        if (objFigure.ReferenceDeviceX_F1 != null && hasStepX == true)
                        {
                            if (objFigure.ReferenceDeviceX_F1.MeasurementDeviceType != enmMeasurementDeviceType.TerminalInput)
                            {
                                if (objFigure.ReferenceDeviceX_F2 == null)
                                {
                                    objFigure.ReferenceDeviceX_F2 = objFigure.ReferenceDeviceX_F1;
                                }
                            }
                        }
                        break;
                    }

                case "ReferenceDeviceX_F2":
                    {
                        if (objFigure.ReferenceDeviceX_F2 != null && hasStepX == true)
                        {
                            if (objFigure.ReferenceDeviceX_F2.MeasurementDeviceType != enmMeasurementDeviceType.TerminalInput)
                            {
                                if (objFigure.ReferenceDeviceX_F1 == null)
                                {
                                    objFigure.ReferenceDeviceX_F1 = objFigure.ReferenceDeviceX_F2;
                                }
                            }
                        }
                        break;
                    }
            }

            // Devices for directions the figure no longer measures are dropped. Rotation keeps X
            // and Y devices even without steps.
            if (hasStepX == false && objFigure.HasRotation == false)
            {
                objFigure.FigureDevices.RemoveDevicesDirectionX();
            }
            if (hasStepY == false && objFigure.HasRotation == false)
            {
                objFigure.FigureDevices.RemoveDevicesDirectionY();
            }
            if (hasStepZ == false)
            {
                objFigure.FigureDevices.RemoveDevicesDirectionZ();
            }
            if (hasStepD == false)
            {
                objFigure.FigureDevices.RemoveDevicesDirectionD();
            }
            if (hasYaw == false)
            {
                objFigure.FigureDevices.RemoveMeasurementDeviceYaw();
            }

            Refresh();
        }

        private void ResetTerminalInputDevices(CFigure objFigure)
        {
            if (objFigure.WayOfMeasurement == enmWayOfMeasurement.TerminalInput)
            {
                objFigure.FigureDevices.Clear();

                if (objFigure.HasDeviceStepsX == true)
                {
                    // FirstOrDefault may return null if the manager has no terminal device for
                    // this axis. That null is passed on to Add as it is.
                    CMeasurementDevice objMeasurementDevice = objFigure.ParentMeasurement.DeviceManager.MeasurementDevices.FirstOrDefault(md => md.MeasurementDeviceType == enmMeasurementDeviceType.TerminalInput && md.Axis == enmDeviceAxis.X);
                    objFigure.FigureDevices.Add(objMeasurementDevice, true, enmMeasurementDirection.PosX, enmMeasurementDirection.PosZ);

                    if (objFigure.MeasureYaw == true)
                    {
                        CMeasurementDevice objMeasureYawDevice = objFigure.ParentMeasurement.DeviceManager.MeasurementDevices.FirstOrDefault(md => md.MeasurementDeviceType == enmMeasurementDeviceType.TerminalInput && md.Axis == enmDeviceAxis.Yaw);
                        objFigure.FigureDevices.Add(objMeasureYawDevice, true, enmMeasurementDirection.PosX, enmMeasurementDirection.PosY, true, false, false);
                    }
                }

                if (objFigure.HasDeviceStepsY == true)
                {
                    // A rotary plate measures its Y steps with the X-axis terminal device.
                    enmDeviceAxis deviceAxis = objFigure.BaseFigure == enmBaseFigures.RotaryPlate ? enmDeviceAxis.X : enmDeviceAxis.Y;
                    CMeasurementDevice objMeasurementDevice = objFigure.ParentMeasurement.DeviceManager.MeasurementDevices.FirstOrDefault(md => md.MeasurementDeviceType == enmMeasurementDeviceType.TerminalInput && md.Axis == deviceAxis);
                    objFigure.FigureDevices.Add(objMeasurementDevice, true, enmMeasurementDirection.PosY, objFigure.FirstLineY == null ? enmMeasurementDirection.MultiDirection : enmMeasurementDirection.PosZ);
                }

                if (objFigure.HasDeviceStepsZ == true)
                {
                    int intLinesX = objFigure.Lines.FindAll(ln => ln.InclinationDirection.Abs() == enmMeasurementDirection.PosX).Count;
                    int intLinesY = objFigure.Lines.FindAll(ln => ln.InclinationDirection.Abs() == enmMeasurementDirection.PosY).Count;

                    CMeasurementDevice objMeasurementDevice = objFigure.ParentMeasurement.DeviceManager.MeasurementDevices.FirstOrDefault(md => md.MeasurementDeviceType == enmMeasurementDeviceType.TerminalInput && md.Axis == enmDeviceAxis.Z);
                    objFigure.FigureDevices.Add(objMeasurementDevice, true, enmMeasurementDirection.PosZ, enmMeasurementDirection.Unknown);
                }

                if (objFigure.HasDeviceStepsD == true)
                {
                    bool hasZLines = objFigure.Lines.FindAll(ln => ln.InclinationDirection.Abs() == enmMeasurementDirection.PosZ).Count > 0;

                    CMeasurementDevice objMeasurementDevice = objFigure.ParentMeasurement.DeviceManager.MeasurementDevices.FirstOrDefault(md => md.MeasurementDeviceType == enmMeasurementDeviceType.TerminalInput && md.Axis == enmDeviceAxis.DiagonalXYZ);
                    objFigure.FigureDevices.Add(objMeasurementDevice, true, enmMeasurementDirection.PosDiagonalXYZ, hasZLines ? enmMeasurementDirection.PosZ : enmMeasurementDirection.Unknown);
                }

                // This runs after the additions, so that only terminal-input devices remain
                // whatever Add kept.
                objFigure.FigureDevices.RemoveAll(fd => fd.Device.MeasurementDeviceType != enmMeasurementDeviceType.TerminalInput);

                if (objFigure.ChildFigures.Count > 0)
                {
                    foreach (CFigure childFigure in objFigure.ChildFigures)
                    {
                        ResetTerminalInputDevices(childFigure);
                    }
                }
            }
        }

        private void ClearChildFigureDevices(CFigure objFigure)
        {
            // A child loses its X or Y devices when the parent has no instrument assigned in that
            // direction.
            if (objFigure.HasDeviceStepsX == true && objFigure.ParentFigure.MeasurementDeviceX == null)
            {
                objFigure.FigureDevices.RemoveDevicesDirectionX();
            }
            if (objFigure.HasDeviceStepsY == true && objFigure.ParentFigure.MeasurementDeviceY == null)
            {
                objFigure.FigureDevices.RemoveDevicesDirectionY();
            }
        }

        protected override void OnSelectedObjectsChanged(EventArgs e)
        {
            CFigure objFigure = (CFigure)SelectedObject;

            if (objFigure == null)
            {
                return;
            }

            if (objFigure.IsConnectionFigure == true)
            {
                CMts.SetAttributValue(objFigure, "FigureName", "isReadOnly", typeof(ReadOnlyAttribute), true);
                CMts.SetAttributValue(objFigure, "StepCountX", "isReadOnly", typeof(ReadOnlyAttribute), true);
                CMts.SetAttributValue(objFigure, "StepDistanceX", "isReadOnly", typeof(ReadOnlyAttribute), true);
                CMts.SetAttributValue(objFigure, "RotationAngle", "propertyVisibility", typeof(BrowsableEx), enmPropertyVisibility.Never); // "RotationAngle" darf bei Verbindungsfiguren nicht sichtbar sein
                CMts.SetAttributValue(objFigure, "ObjectLocation", "propertyVisibility", typeof(BrowsableEx), enmPropertyVisibility.Never);
                return;
            }
            else
            {
                CMts.SetAttributValue(objFigure, "FigureName", "isReadOnly", typeof(ReadOnlyAttribute), false);
                CMts.SetAttributValue(objFigure, "StepCountX", "isReadOnly", typeof(ReadOnlyAttribute), false);
                CMts.SetAttributValue(objFigure, "StepDistanceX", "isReadOnly", typeof(ReadOnlyAttribute), false);

                if ((objFigure.IsChildFigure == true) && (objFigure.ParentFigure.BaseFigure == enmBaseFigures.Unknown))
                {
                    CMts.SetAttributValue(objFigure, "RotationAngle", "propertyVisibility", typeof(BrowsableEx), enmPropertyVisibility.Always);
                }

                CMts.SetAttributValue(objFigure, "ObjectLocation", "propertyVisibility", typeof(BrowsableEx), enmPropertyVisibility.Always);
            }

            #region "Eigenschaftsänderungen"

            // Re-running every change handler on selection rebuilds the visibility and read-only
            // state, which is stored in shared attribute instances, for the newly selected figure.
            OnWayOfMeasurementChanged();
            OnAxisMeasurementModeChanged();
            OnGuideWayTypeChanged();
            OnMeasureTwistChanged();
            OnMeasureLongitudinalLineChanged();
            OnUseBesselPointsChanged();
            SetMeasurementBaseVisibility();

            #endregion

            int intOptiDeviceCount = objFigure.ParentMeasurement.DeviceManager.MeasurementDevices.FindAll(md => md.MeasurementDeviceType == enmMeasurementDeviceType.OptiSurface).Count;

            if ((objFigure.FigureType == enmFigureType.AngleCalsariaSCS) || (objFigure.FigureType == enmFigureType.AngleCalsariaSCSWithTwist) || (((objFigure.FigureType == enmFigureType.Grid) && (objFigure.IsChildFigure == false)) || (objFigure.FigureType == enmFigureType.GridUnionJack)))
            {
                SetBrowsableAttributValue(objFigure, "ObjectSize", false);
                SetBrowsableAttributValue(objFigure, "FigureSize", false);
            }

            if (objFigure.HasDeviceStepsD == false) // gab es das Deviceset schon bei der Figure
            {
                objFigure.FigureDevices.RemoveDevicesDirectionD();
            }

            SetImageAttribute(objFigure, "FigureName", objFigure.LayoutImage);

            if (objFigure.BaseFigure == enmBaseFigures.OptionalComponent)
            {
                if ((objFigure.IsAbsolute == true) && (objFigure.ChildFigures.Where(p => p.IsConnectionFigure == false).Count() >= 2))
                {
                    SetBrowsableAttributValue(objFigure, "ConnectPoints", true);
                }
                else
                {
                    SetBrowsableAttributValue(objFigure, "ConnectPoints", false);
                }
            }

            // Messwertrichtungen ausblenden, wenn alle Messwertrichtungen einer Darstellung im gleichen Richtungsmodus sind
            if (objFigure.BaseFigure == enmBaseFigures.ParallelsWithTwistTwoLines
             || objFigure.BaseFigure == enmBaseFigures.ParallelsWithTwistThreeLines
             || objFigure.BaseFigure == enmBaseFigures.ParallelsWithTwistFourLines)
            {
                bool blnShowPropertyMeasureSubfiguresFirst = false;

                if (objFigure.WayOfMeasurement == enmWayOfMeasurement.WithReference)
                {
                    // MeasureSubfiguresFirst is offered only when two distinct reference devices
                    // are in use, and neither of them is also the other axis's measurement device.
                    if (objFigure.ReferenceDeviceX != null && objFigure.ReferenceDeviceY != null
                      && objFigure.ReferenceDeviceX.Equals(objFigure.ReferenceDeviceY) == false
                      && objFigure.ReferenceDeviceX.Equals(objFigure.MeasurementDeviceY)  == false
                      && objFigure.ReferenceDeviceY.Equals(objFigure.MeasurementDeviceX)  == false)
                    {
                        blnShowPropertyMeasureSubfiguresFirst = true;
                    }
                }
                if (blnShowPropertyMeasureSubfiguresFirst == false)
                {
                    objFigure.MeasureSubfiguresFirst = false; // sicherheitshalber auf False setzen
                    CMts.SetAttributValue(objFigure, "MeasureSubfiguresFirst", "propertyVisibility", typeof(BrowsableEx), enmPropertyVisibility.Never);
                }
                else
                {
                    CMts.SetAttributValue(objFigure, "MeasureSubfiguresFirst", "propertyVisibility", typeof(BrowsableEx), enmPropertyVisibility.Always);
                }

                SetBrowsableAttributValue(objFigure, "MeasureSubfiguresFirst", blnShowPropertyMeasureSubfiguresFirst);
            }
            else
            {
                CMts.SetAttributValue(objFigure, "MeasureSubfiguresFirst", "propertyVisibility", typeof(BrowsableEx), enmPropertyVisibility.Never);
                SetBrowsableAttributValue(objFigure, "MeasureSubfiguresFirst", false);
            }

            if ((objFigure.FigureType == enmFigureType.Squareness) || (objFigure.FigureType == enmFigureType.AngleCalsariaSCS) || (objFigure.FigureType == enmFigureType.AngleCalsariaSCSWithTwist))
            {
                SetSquarenessDevices(objFigure);
            }

            base.OnSelectedObjectsChanged(e);

            // The figure is rebuilt after the grid has shown it, so it uses the device and
            // attribute state set above.
            objFigure.CreateFigure();
        }

        public List<GridItem> GetGridItems()
        {
            // This reads PropertyGrid's private grid view through reflection. It depends on the
            // internal member names of the Windows Forms version in use.
            object gridView = typeof(PropertyGrid).GetField("gridView", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(this);
            object gridEntries = gridView.GetType().GetMethod("GetAllGridEntries", BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[0], null)
                .Invoke(gridView, new object[0]);
            int gridEntriesCount = (int)gridEntries.GetType().GetMethod("get_Count").Invoke(gridEntries, new object[0]);
            MethodInfo itemGetter = gridEntries.GetType().GetMethod("get_Item", new Type[] { typeof(int) });
            List<GridItem> gridItems = new List<GridItem>();
            for (int i = 0; i < gridEntriesCount; i++)
                gridItems.Add(itemGetter.Invoke(gridEntries, new object[] { i }) as GridItem);
            return gridItems;
        }

        void FindItems(GridItem item, List<GridItem> gridItems)
        {
            switch (item.GridItemType)
            {
                case GridItemType.Category:
                case GridItemType.Root:
                    foreach (GridItem child in item.GridItems)
                        FindItems(child, gridItems);
                break;
                case GridItemType.Property:
                    gridItems.Add(item);
                    if (item.Expanded)
                        foreach (GridItem child in item.GridItems)
                            FindItems(child, gridItems);
                break;
                case GridItemType.ArrayValue:
                break;
            }
        }

        protected bool ProcessTab()
        {
            // Tab is taken over only while the mouse is over the grid. Otherwise the default focus
            // handling applies.
            if (!RectangleToScreen(ClientRectangle).Contains(Cursor.Position)) 
                return false;

            GridItem currentSelectedItem = SelectedGridItem;
            if (currentSelectedItem == null) 
                return false;

            GridItem root = currentSelectedItem;
            while (root.GridItemType != GridItemType.Root)
                root = root.Parent;

            var items = new List<GridItem>();
            FindItems(root, items);            

            int currentSelectedItemIndex = items.IndexOf(currentSelectedItem);
            currentSelectedItemIndex++;
            if (currentSelectedItemIndex < items.Count)
            {
                GridItem nextItem = items[currentSelectedItemIndex];
                // Selection moves only to an item whose parent is expanded, so hidden rows are
                // never selected. The method returns true even when nothing moved.
                if (nextItem.Parent.Expanded)
                    SelectedGridItem = nextItem;
            }
            return true;
        }

        protected bool ProcessEnter()
        {
            GridItem currentSelectedItem = SelectedGridItem;
            if (currentSelectedItem == null || currentSelectedItem.PropertyDescriptor == null) return false;
            string strPropertyName = currentSelectedItem.PropertyDescriptor.Name;
            switch (strPropertyName)
            {
                case "MeasurementDeviceX":
                case "MeasurementDeviceY":
                case "MeasurementDeviceZ":
                case "ReferenceDeviceX":
                case "ReferenceDeviceY":
                case "ReferenceDeviceZ":
                    break;
            }
            return true;
        }

        protected override bool ProcessKeyPreview(ref Message m)
        {
            if (m.Msg == WM_KEYDOWN && m.WParam == new IntPtr(VK_TAB))
            {
                ProcessTab();
            }
            return base.ProcessKeyPreview(ref m);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (msg.Msg == WM_KEYDOWN && msg.WParam == new IntPtr((int)VK_ENTER))
            {
                ProcessEnter();
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected void SetBrowsableAttributValue(object obj, string strPropertyName, bool blnValue)
        {
            // hat das Objekt eine Eigenschaft, die dem Parameter PropertyName entspricht herausfiltern
            PropertyDescriptor fieldInfo = TypeDescriptor.GetProperties(obj.GetType())[strPropertyName];

            // hat die gefundene Eigenschaft ein BrowsableAttribute-Objekt
            BrowsableAttribute browsableAttribute = (BrowsableAttribute)fieldInfo.Attributes[typeof(BrowsableAttribute)];

            // hat die gefundene Eigenschaft ein BrowsableExAttribute-Objekt
            BrowsableEx browsableExAttribute = (BrowsableEx)fieldInfo.Attributes[typeof(BrowsableEx)];

            // wenn das Objekt BrowsableExAttribut hat, dann Attribut Browsable ignorieren
            if (browsableExAttribute != null)
            {
                // BrowsableEx wins over the requested value: Never always hides the row, Always
                // always shows it, and any other visibility keeps the value passed in.
                switch (browsableExAttribute.PropertyVisibility)
                {
                    case enmPropertyVisibility.Never: // wenn Eigenschaft nie sichtbar sein soll
                        {
                            blnValue = false;
                            break;
                        }

                    case enmPropertyVisibility.Always: // Eigenschaft soll immer sichtbar sein
                        {
                            blnValue = true;
                            break;
                        }
                }
            }

            // gefundene Eigenschaft darf im PropertyGrid setzbar sein
            FieldInfo field = browsableAttribute.GetType().GetField("browsable", BindingFlags.Instance | BindingFlags.NonPublic);
            field.SetValue(browsableAttribute, blnValue);
        }

        protected void SetReadOnlyAttribute(object obj, string strPropertyName, bool blnValue)
        {
            // gefundene Eigenschaft ein ReadOnlyAttribut-Objekt
            ReadOnlyAttribute readonlyAttribute = (ReadOnlyAttribute)TypeDescriptor.GetProperties(obj.GetType())[strPropertyName].Attributes[typeof(ReadOnlyAttribute)];
            if (readonlyAttribute != null)
            {
                // gefundene Eigenschaft darf im PropertyGrid setzbar sein
                FieldInfo field = readonlyAttribute.GetType().GetField("isReadOnly", BindingFlags.Instance | BindingFlags.NonPublic);
                field.SetValue(readonlyAttribute, blnValue);
            }
        }

        protected void SetImageAttribute(object obj, string strPropertyName, Image img)
        {
            // gefundene Eigenschaft ein ImageAttibut-Objekt
            ImageAttribute imageresourceAttribute = (ImageAttribute)TypeDescriptor.GetProperties(obj.GetType())[strPropertyName].Attributes[typeof(ImageAttribute)];
            if (imageresourceAttribute != null)
            {
                // gefundene Eigenschaft darf im PropertyGrid setzbar sein
                FieldInfo field = imageresourceAttribute.GetType().GetField("imgImageResource", BindingFlags.Instance | BindingFlags.NonPublic);
                field.SetValue(imageresourceAttribute, img);
            }
        }

        private void SetMeasurementBaseVisibility()
        {
            CFigure objFigure = (CFigure)SelectedObject;

            if (objFigure.MeasurementDeviceX != null && objFigure.MeasurementDeviceY != null)
            {
                if (objFigure.MeasurementDeviceX.IsMultiAxisDevice == true && objFigure.MeasurementDeviceX.MeasurementDeviceType == enmMeasurementDeviceType.MeasuringBeam
                 && objFigure.MeasurementDeviceY.IsMultiAxisDevice == true && objFigure.MeasurementDeviceY.MeasurementDeviceType == enmMeasurementDeviceType.MeasuringBeam && objFigure.WayOfMeasurement != enmWayOfMeasurement.TerminalInput)
                {
                    CMts.SetAttributValue(objFigure, "MeasurementBaseType", "isReadOnly", typeof(ReadOnlyAttribute), true);
                    objFigure.MeasurementBaseType = enmMeasurementBaseType.Calsaria2D;
                }
                else
                {
                    CMts.SetAttributValue(objFigure, "MeasurementBaseType", "isReadOnly", typeof(ReadOnlyAttribute), false);
                }
            }
            else
            {
                CMts.SetAttributValue(objFigure, "MeasurementBaseType", "isReadOnly", typeof(ReadOnlyAttribute), false);
            }
        }

        #region "LabelHeightScaling"

        public override void Refresh()
        {
            base.Refresh();
            // Row height and font are adjusted only above 100 % scaling. The description pane is
            // hidden in every case.
            if (ScreenScalingFactor > 1.0)
            {
                SetLabelRowHeight(this);
            }
            HideDescription(this);
        }

        
        private void SetLabelRowHeight(PropertyGrid grid)
        {
            try
            {
                // Find the private property "gridView" of the PropertyGrid
                object gridView = grid.GetType().BaseType.GetField("gridView", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(grid);
                // Find the private property RowHeight of the gridView
                PropertyInfo rowHeightProperty = gridView.GetType().GetProperty("RowHeight", BindingFlags.NonPublic | BindingFlags.Instance);
                // Find the private field "cachedRowHeight" of the gridView
                FieldInfo cachedRowHeight = gridView.GetType().GetField("cachedRowHeight", BindingFlags.NonPublic | BindingFlags.Instance);

                // The scaled height is computed once, from the first unscaled value. Reading
                // RowHeight again after the cache was overwritten would scale it twice, for
                // example 16 × 1.5 = 24 and then 36.
                if (rowHeight == 0) // nur einmal machen
                {
                    int height = Convert.ToInt32(rowHeightProperty.GetValue(gridView));
                    rowHeight = (int)(ScreenScalingFactor * height);
                }
                cachedRowHeight.SetValue(gridView, rowHeight);
                grid.Font = new Font("Microsoft Sans Serif", 10.5f, System.Drawing.FontStyle.Regular);
            }
            catch (Exception ex)
            {
                ErrorEventArguments ee = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, ee);
            }
        }

        private void HideDescription(PropertyGrid grid)
        {
            try
            {
                foreach (Control control in (Control.ControlCollection)grid.GetType().GetProperty("Controls").GetValue(grid, null))
                {
                    if (control.GetType().Name == "DocComment")
                    {
                        // Marking the description pane as user-sized keeps the layout from
                        // restoring its height after it is set to 0.
                        control.GetType().BaseType.GetField("userSized", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(control, true);
                        control.Height = 0;
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorEventArguments ee = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, ee);
            }
        }

        #endregion

        public void UpdateObjectProperties()
        {
            OnSelectedObjectsChanged(new EventArgs());
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // UFigurePropertyGrid
            // 
            this.LargeButtons = true;

            this.ResumeLayout(false);
        }
    }
}
