/*
 * Fits the HelixToolkit viewport camera around a measured figure and manages the overlay visuals
 * drawn with it. ZoomFigure and ZoomFigurePreview each set a camera direction, pick a start corner
 * from the drawer's minimum positions and size a box from the scala's min/max extents plus the
 * scaled assessment extents. They then shrink or grow that box by a depth factor chosen per figure
 * kind and pass it to ZoomExtents. The visibility helpers rebuild a coordinate system or scala
 * visual on each call and swap it in, using the Previous references to remove the earlier one. The
 * zoom methods dereference objFigure and objFigureDrawer without checks, so both must be set
 * first.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Linq;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.Reflection;
using HelixToolkit.Wpf;
using Calsaria.Mts.Devices;

namespace Calsaria.Mts.Measurement
{
  /// <summary>
  /// Interaction Logic for UFigureLayout3D.xaml
  /// </summary>
  public partial class UFigureLayout3D : UserControl
  {
    /// <summary>
    /// Frames the finished figure; both the camera turn and the zoom use an animation time of 0, so
    /// the view jumps straight to the result.
    /// </summary>
    public void ZoomFigure()
    {
      // Because && binds tighter than ||, this reads as (child of a LineWithTwist parent that does
      // not measure the longitudinal line) or (inclination along Y, either sign, as Abs folds
      // negative onto positive).
      if(objFigure.IsChildFigure && objFigure.ParentFigure.BaseFigure == enmBaseFigures.LineWithTwist && !objFigure.ParentFigure.MeasureLongitudinalLine ||
        (objFigure.InclinationDirection.Abs() == enmMeasurementDirection.PosY))
      {
        // Looks along negative X with Z up, so these figures are seen edge-on in the Y–Z plane
        // rather than from the figure's own CameraDirection.
        this.hvpFigure.ChangeCameraDirection(new Vector3D(-1, 0, 0), 0);
        this.hvpFigure.Camera.UpDirection = new Vector3D(0, 0, 1);
      }
      else
        this.hvpFigure.ChangeCameraDirection(objFigure.CameraDirection, 0);

      // A length in steps that later scales the start offset and depth factor.
      double lenght = 0;
      // Without children the step count is the length itself.
      if(objFigure.ChildFigures.Count == 0)
        lenght = objFigure.StepCountX;

      else
      {
        // With children the length is the figure size over the finest child step, e.g. size 500
        // and child steps 50 and 25 give 500 / 25 = 20.
        lenght = objFigure.FigureSize.Length / objFigure.ChildFigures.Select(p => p.StepDistanceX).Min();
      }

      // The branches below pick the lower corner of the zoom box; most use MinObjectPosition
      // unchanged, and only a few shift it to pull the box toward the figure.
      Point3D startPosition;

      // Circles, twist lines without the longitudinal line, vertical parallels, squareness,
      // guideways, spindle and plate figures, and wobble figures all start exactly at the drawer's
      // minimum object position.
      if(objFigure.BaseFigure == enmBaseFigures.Circle || objFigure.BaseFigure == enmBaseFigures.CircleWithTwist ||
        objFigure.BaseFigure == enmBaseFigures.CoplanarityTwoCircles ||
        objFigure.BaseFigure == enmBaseFigures.LineWithTwist && !objFigure.MeasureLongitudinalLine ||
        objFigure.BaseFigure == enmBaseFigures.ParallelsVerticalOppInner || objFigure.BaseFigure == enmBaseFigures.ParallelsVerticalSideBySide ||
         objFigure.BaseFigure == enmBaseFigures.SquarenessInnerAngle || objFigure.BaseFigure == enmBaseFigures.SquarenessOuterAngle ||
         objFigure.BaseFigure == enmBaseFigures.SquarenessCalsariaScsAngle ||
         objFigure.FigureType == enmFigureType.GuideWay || objFigure.BaseFigure == enmBaseFigures.Spindle ||
         objFigure.BaseFigure == enmBaseFigures.RotaryPlate || objFigure.BaseFigure == enmBaseFigures.WorkPlate || objFigure.BaseFigure == enmBaseFigures.SpindleToRotaryPlate ||
        objFigure.BaseFigure == enmBaseFigures.SpindleToWorkPlate || objFigure.FigureType == enmFigureType.Wobble || objFigure.ViewMode3D == enmViewMode3D.WobbleRolledOut)
        startPosition = new Point3D(this.objFigureDrawer.MinObjectPosition.X, this.objFigureDrawer.MinObjectPosition.Y, this.objFigureDrawer.MinObjectPosition.Z);
      else if(objFigure.BaseFigure == enmBaseFigures.PitchAndRoll)
      {
        // A lollipop view or a total span of at most 0.1 keeps the raw minimum; otherwise few
        // steps or the twist view shift the corner right by StepCountX/50 and down by
        // StepCountX/75, and longer runs use StepCountX/80 for both. For other figures with at
        // least 15 steps the X shift is lenght/(StepCountX·4), which without children is always
        // 0.25.
        if(objFigure.ViewMode3D == enmViewMode3D.PitchAndRollLollipops || (objFigure.StepCountX * objFigure.StepDistanceX <= 0.1))
          startPosition = new Point3D(this.objFigureDrawer.MinObjectPosition.X, this.objFigureDrawer.MinObjectPosition.Y, this.objFigureDrawer.MinObjectPosition.Z);
        else if(objFigure.StepDistanceX < 0.1)
          startPosition = new Point3D(this.objFigureDrawer.MinObjectPosition.X, this.objFigureDrawer.MinObjectPosition.Y, this.objFigureDrawer.MinObjectPosition.Z);
        else if(objFigure.StepCountX <= 15 || objFigure.ViewMode3D == enmViewMode3D.PitchAndRollLineWithTwist)
          startPosition = new Point3D(this.objFigureDrawer.MinObjectPosition.X + (objFigure.StepCountX / 50),
                                     this.objFigureDrawer.MinObjectPosition.Y,
                                     this.objFigureDrawer.MinObjectPosition.Z - (objFigure.StepCountX / 75));
        else
          startPosition = new Point3D(this.objFigureDrawer.MinObjectPosition.X + (objFigure.StepCountX / 80),
                                     this.objFigureDrawer.MinObjectPosition.Y,
                                     this.objFigureDrawer.MinObjectPosition.Z - (objFigure.StepCountX / 80));
      }

      else if (this.objFigure.StepCountX >= 15)
        startPosition = new Point3D(this.objFigureDrawer.MinObjectPosition.X + (lenght / (this.objFigure.StepCountX * 4)),
                                    this.objFigureDrawer.MinObjectPosition.Y,
                                    this.objFigureDrawer.MinObjectPosition.Z);
      else if (this.objFigure.BaseFigure == enmBaseFigures.LineWithTwist && this.objFigure.MeasureLongitudinalLine)
        startPosition = new Point3D(this.objFigureDrawer.MinObjectPosition.X + (lenght / 90),
                                    this.objFigureDrawer.MinObjectPosition.Y,
                                    this.objFigureDrawer.MinObjectPosition.Z);
      else if (this.objFigure.BaseFigure == enmBaseFigures.MeasuringBeamBessel || this.objFigure.BaseFigure == enmBaseFigures.MeasuringBeamFixedSupportPoints)
        startPosition = new Point3D(this.objFigureDrawer.MinObjectPosition.X + (lenght / 100),
                                    this.objFigureDrawer.MinObjectPosition.Y,
                                    this.objFigureDrawer.MinObjectPosition.Z);
      else
        startPosition = new Point3D(this.objFigureDrawer.MinObjectPosition.X,
                                    this.objFigureDrawer.MinObjectPosition.Y,
                                    this.objFigureDrawer.MinObjectPosition.Z);

      // Extents of the drawn scala on each axis; their differences give the base box size.
      double maxScalaPositionX = this.objFigureDrawer.CoordinateSystem.Scala.GetMaxScalaPositionX();
      double maxScalaPositionY = this.objFigureDrawer.CoordinateSystem.Scala.GetMaxScalaPositionY();
      double maxScalaPositionZ = this.objFigureDrawer.CoordinateSystem.Scala.GetMaxScalaPositionZ();
      double minScalaPositionX = this.objFigureDrawer.CoordinateSystem.Scala.GetMinScalaPositionX();
      double minScalaPositionY = this.objFigureDrawer.CoordinateSystem.Scala.GetMinScalaPositionY();
      double minScalaPositionZ = this.objFigureDrawer.CoordinateSystem.Scala.GetMinScalaPositionZ();

      // Only the maxima of the assessment scala are read; they are added on top of the main span.
      double maxAssessmentScalaPositionX = this.objFigureDrawer.CoordinateSystem.Scala.GetMaxAssessmentScalaPositionX();
      double maxAssessmentScalaPositionY = this.objFigureDrawer.CoordinateSystem.Scala.GetMaxAssessmentScalaPositionY();
      double maxAssessmentScalaPositionZ = this.objFigureDrawer.CoordinateSystem.Scala.GetMaxAssessmentScalaPositionZ();

      double sizeX = maxScalaPositionX - minScalaPositionX;
      double sizeY = maxScalaPositionY - minScalaPositionY;
      double sizeZ = maxScalaPositionZ - minScalaPositionZ;

      // The inner squareness angle keeps the bare scala span with no assessment margin.
      if(objFigure.BaseFigure != enmBaseFigures.SquarenessInnerAngle)
      {
        // The assessment reach is scaled by the drawer's AssessmentFactor so it matches the units
        // the figure is drawn in.
        sizeX += maxAssessmentScalaPositionX * objFigureDrawer.AssessmentFactor;
        sizeY += maxAssessmentScalaPositionY * objFigureDrawer.AssessmentFactor;
        // Z gets an extra 1.3 so deviation peaks above the base plane stay inside the frame.
        sizeZ += maxAssessmentScalaPositionZ * objFigureDrawer.AssessmentFactor * 1.3;
      }

      // Box sizes are divided by this, so values above 1 shrink the box and zoom in, and values
      // below 1 zoom out.
      double depthFactor = 1.0;

      if(objFigure.ChildFigures.Count() > 0)
      {
        // Child figures start at 1 + lenght/(4·sum of child steps); e.g. lenght 10 and children
        // with 8 and 12 steps give 1 + 10/80 = 1.125. The chain below overwrites this whenever one
        // of its conditions matches.
        depthFactor = depthFactor + (lenght / (objFigure.ChildFigures.Sum(p => System.Convert.ToInt32(p.StepCountX)) * 4));
      }

      // For pitch and roll the factor depends on the total span StepCountX·StepDistanceX: 12 at
      // 0.1 or less, 0.5 up to 1.0, 1.5 beyond, and 1 for the lollipop and twist views.
      if(objFigure.BaseFigure == enmBaseFigures.PitchAndRoll)
      {
        // Example: 10 steps of 0.05 span 0.5, which selects 0.5 and doubles the box, so the camera
        // pulls back.
        if(objFigure.ViewMode3D == enmViewMode3D.PitchAndRollLollipops || objFigure.ViewMode3D == enmViewMode3D.PitchAndRollLineWithTwist)
          depthFactor = 1.0;
        else if(objFigure.StepCountX * objFigure.StepDistanceX <= 0.1)
          depthFactor = 12.0;
        else if(objFigure.StepCountX * objFigure.StepDistanceX <= 1.0)
          depthFactor = 0.5;
        else
          depthFactor = 1.5;
      }
      else if(objFigure.BaseFigure == enmBaseFigures.Line || objFigure.BaseFigure == enmBaseFigures.ParallelsTwoLines ||
         objFigure.BaseFigure == enmBaseFigures.ParallelsThreeLines || objFigure.BaseFigure == enmBaseFigures.ParallelsFourLines ||
         objFigure.BaseFigure == enmBaseFigures.MeasuringBeamBessel || objFigure.BaseFigure == enmBaseFigures.MeasuringBeamFixedSupportPoints ||
         objFigure.StepCountX >= 15)
        depthFactor = 1 + (lenght / 30);
      else if(objFigure.BaseFigure == enmBaseFigures.Circle || objFigure.BaseFigure == enmBaseFigures.CircleWithTwist ||
        objFigure.BaseFigure == enmBaseFigures.CoplanarityTwoCircles || (objFigure.BaseFigure == enmBaseFigures.LineWithTwist && !objFigure.MeasureLongitudinalLine))
        depthFactor = 1.2;

      // The listed kinds keep their box unscaled, so the depth factor computed for them has no
      // effect.
      if(objFigure.BaseFigure != enmBaseFigures.ParallelsVerticalOppInner && objFigure.BaseFigure != enmBaseFigures.ParallelsVerticalSideBySide &&
         objFigure.BaseFigure != enmBaseFigures.SquarenessInnerAngle && objFigure.BaseFigure != enmBaseFigures.SquarenessOuterAngle &&
         objFigure.BaseFigure != enmBaseFigures.SquarenessCalsariaScsAngle && objFigure.FigureType != enmFigureType.GuideWay && objFigure.BaseFigure != enmBaseFigures.Spindle &&
         objFigure.BaseFigure != enmBaseFigures.RotaryPlate && objFigure.BaseFigure != enmBaseFigures.WorkPlate && objFigure.BaseFigure != enmBaseFigures.SpindleToRotaryPlate &&
         objFigure.BaseFigure != enmBaseFigures.SpindleToWorkPlate &&
         objFigure.ViewMode3D != enmViewMode3D.Wobble3D && objFigure.ViewMode3D != enmViewMode3D.WobbleRolledOut)
      {
        // A 2D wobble view only compresses depth; X and Y stay at full size so the rolled-out
        // trace fills the width.
        if(objFigure.ViewMode3D == enmViewMode3D.Wobble2D)
          sizeZ = sizeZ / depthFactor;
        else
        {
          // Lines, parallels, measuring beams and long runs use 1 + lenght/30, e.g. lenght 60
          // gives 3 and the box shrinks to a third.
          sizeX = sizeX / depthFactor;
          sizeY = sizeY / depthFactor;
          sizeZ = sizeZ / depthFactor;
        }
      }

      // X is widened by 20% after scaling.
      Size3D size = new Size3D(sizeX * 1.2, sizeY, sizeZ);

      // ZoomExtents moves the camera so the whole box fits the viewport.
      this.hvpFigure.ZoomExtents(new Rect3D(startPosition, size), 0);
    }

    /// <summary>
    /// Frames a figure still being measured; with blnIncompleteFigurePreview the start corner and
    /// depth come from the first line's step count rather than the figure totals.
    /// </summary>
    public void ZoomFigurePreview(bool blnIncompleteFigurePreview)
    {
      // Unlike ZoomFigure, other figures keep whatever camera direction they already have.
      if(objFigure.InclinationDirection.Abs() == enmMeasurementDirection.PosY)
      {
        this.hvpFigure.ChangeCameraDirection(new Vector3D(-1, 0, 0), 0);
        this.hvpFigure.Camera.UpDirection = new Vector3D(0, 0, 1);
      }

      Point3D startPosition;

      if(blnIncompleteFigurePreview)
      {
        // A first line inclined along X or Y starts at MinPosition; fewer than 15 steps shift X by
        // Count/80.0, e.g. 10 steps give 0.125; longer lines use no shift.
        if(objFigure.FirstLine.InclinationDirection.Abs() == enmMeasurementDirection.PosX || objFigure.FirstLine.InclinationDirection.Abs() == enmMeasurementDirection.PosY)
          startPosition = new Point3D(this.objFigureDrawer.MinPosition.X, this.objFigureDrawer.MinPosition.Y, this.objFigureDrawer.MinPosition.Z);
        else if(objFigure.FirstLine.Steps.Count < 15)
          startPosition = new Point3D(this.objFigureDrawer.MinObjectPosition.X + (objFigure.FirstLine.Steps.Count / 80.0),
                                      this.objFigureDrawer.MinObjectPosition.Y,
                                      this.objFigureDrawer.MinObjectPosition.Z);
      
        else
          startPosition = new Point3D(this.objFigureDrawer.MinObjectPosition.X + 0,
                                      this.objFigureDrawer.MinObjectPosition.Y,
                                      this.objFigureDrawer.MinObjectPosition.Z);
      }
      else if(objFigure.BaseFigure == enmBaseFigures.PitchAndRoll)
      {
        // Same pitch-and-roll start offsets as the full zoom, so a preview and the finished figure
        // open at the same corner.
        if(objFigure.ViewMode3D == enmViewMode3D.PitchAndRollLollipops || (objFigure.StepCountX * objFigure.StepDistanceX <= 0.1))
          startPosition = new Point3D(this.objFigureDrawer.MinObjectPosition.X, this.objFigureDrawer.MinObjectPosition.Y, this.objFigureDrawer.MinObjectPosition.Z);
        else if(objFigure.StepDistanceX < 0.1)
          startPosition = new Point3D(this.objFigureDrawer.MinObjectPosition.X, this.objFigureDrawer.MinObjectPosition.Y, this.objFigureDrawer.MinObjectPosition.Z);
        else if(objFigure.StepCountX <= 15 || objFigure.ViewMode3D == enmViewMode3D.PitchAndRollLineWithTwist)
          startPosition = new Point3D(this.objFigureDrawer.MinObjectPosition.X + (objFigure.StepCountX / 50),
                                     this.objFigureDrawer.MinObjectPosition.Y,
                                     this.objFigureDrawer.MinObjectPosition.Z - (objFigure.StepCountX / 75));
        else
          startPosition = new Point3D(this.objFigureDrawer.MinObjectPosition.X + (objFigure.StepCountX / 80),
                                     this.objFigureDrawer.MinObjectPosition.Y,
                                     this.objFigureDrawer.MinObjectPosition.Z - (objFigure.StepCountX / 80));
      }

      else
        startPosition = new Point3D(this.objFigureDrawer.MinPosition.X, this.objFigureDrawer.MinPosition.Y, this.objFigureDrawer.MinPosition.Z);

      // Box sizing from here up to the assessment margin matches ZoomFigure.
      double maxScalaPositionX = this.objFigureDrawer.CoordinateSystem.Scala.GetMaxScalaPositionX();
      double maxScalaPositionY = this.objFigureDrawer.CoordinateSystem.Scala.GetMaxScalaPositionY();
      double maxScalaPositionZ = this.objFigureDrawer.CoordinateSystem.Scala.GetMaxScalaPositionZ();
      double minScalaPositionX = this.objFigureDrawer.CoordinateSystem.Scala.GetMinScalaPositionX();
      double minScalaPositionY = this.objFigureDrawer.CoordinateSystem.Scala.GetMinScalaPositionY();
      double minScalaPositionZ = this.objFigureDrawer.CoordinateSystem.Scala.GetMinScalaPositionZ();

      double maxAssessmentScalaPositionX = this.objFigureDrawer.CoordinateSystem.Scala.GetMaxAssessmentScalaPositionX();
      double maxAssessmentScalaPositionY = this.objFigureDrawer.CoordinateSystem.Scala.GetMaxAssessmentScalaPositionY();
      double maxAssessmentScalaPositionZ = this.objFigureDrawer.CoordinateSystem.Scala.GetMaxAssessmentScalaPositionZ();

      double sizeX = maxScalaPositionX - minScalaPositionX;
      double sizeY = maxScalaPositionY - minScalaPositionY;
      double sizeZ = maxScalaPositionZ - minScalaPositionZ;

      if(objFigure.BaseFigure != enmBaseFigures.SquarenessInnerAngle)
      {
        sizeX += maxAssessmentScalaPositionX * objFigureDrawer.AssessmentFactor;
        sizeY += maxAssessmentScalaPositionY * objFigureDrawer.AssessmentFactor;
        sizeZ += maxAssessmentScalaPositionZ * objFigureDrawer.AssessmentFactor * 1.3;
      }

      double depthFactor = 1.0;

      // Pitch-and-roll thresholds match ZoomFigure but apply even in the lollipop and twist views,
      // and the division happens right here.
      if(objFigure.BaseFigure == enmBaseFigures.PitchAndRoll)
      {
        if(objFigure.StepCountX * objFigure.StepDistanceX <= 0.1)
          depthFactor = 12.0;
        else if(objFigure.StepCountX * objFigure.StepDistanceX <= 1.0)
          depthFactor = 0.5;
        else
          depthFactor = 1.5;

        sizeX = sizeX / depthFactor;
        sizeY = sizeY / depthFactor;
        sizeZ = sizeZ / depthFactor;
      }


      // This can run after the pitch-and-roll division, in which case the box is divided twice.
      if(blnIncompleteFigurePreview)
      {
        // An inclined first line keeps factor 1; under 15 steps it is 1 + Count/15.0 (10 steps
        // give about 1.67), otherwise 1 + Count/30.0 (30 steps give 2).
        if(objFigure.FirstLine.InclinationDirection.Abs() == enmMeasurementDirection.PosX || objFigure.FirstLine.InclinationDirection.Abs() == enmMeasurementDirection.PosY)
          depthFactor = 1.0;
        else if(objFigure.FirstLine.Steps.Count < 15)
          depthFactor = 1.0 + objFigure.FirstLine.Steps.Count / 15.0;
        else
          depthFactor = 1 + (objFigure.FirstLine.Steps.Count / 30.0);

        sizeX = sizeX / depthFactor;
        sizeY = sizeY / depthFactor;
        sizeZ = sizeZ / depthFactor;
      }

      // No 1.2 widening in X here, unlike ZoomFigure.
      Size3D size = new Size3D(sizeX, sizeY, sizeZ);

      this.hvpFigure.ZoomExtents(new Rect3D(startPosition, size), 0);
    }

    private string GetHeaderText()
    {
      // Template name on the first line; the localized description of the assessment method on the
      // second, followed by " / " and the translated closed text when closing-error correction is
      // on.
      return objFigure.FigureTemplateName + "\n" + objFigure.AssessmentMethod.GetAttributeOfType<LocalizedDescriptionAttribute>().Description + " " + (objFigure.IsClosingErrorCorrectionOn ? " / " + Translation.txt_closed : "");
    }

    /// <summary>
    /// The four flags are read only in the all-false test, so any one of them being true adds the
    /// whole system; which axes are drawn is left to the created visual.
    /// </summary>
    private void SetCoordinateSystemVisibility(bool blnShowCoordinateSystem, bool blnShowXAxis, bool blnShowYAxis, bool blnShowZAxis)
    {
      if(objFigureDrawer == null)
        return;

      try
      {
        // A fresh visual is built on every call, so it reflects the drawer's current coordinate
        // system.
        CoordinateSystem = objFigureDrawer.CoordinateSystem.CreateCoordinateSystem();

        // The old visual is removed first so repeated calls never stack copies.
        if(PreviousCoordinateSystem != null)
          this.hvpFigure.Children.Remove(PreviousCoordinateSystem);

        if(!blnShowCoordinateSystem && !blnShowXAxis && !blnShowYAxis && !blnShowZAxis)
        {
          // Recording the unshown visual keeps the later removal step consistent.
          PreviousCoordinateSystem = CoordinateSystem;
          return;
        }

        if(!this.hvpFigure.Children.Contains(CoordinateSystem))
        {
          this.hvpFigure.Children.Add(CoordinateSystem);
          PreviousCoordinateSystem = CoordinateSystem;
        }
      }
      catch (Exception exc)
      {
        // Failures are traced and shown to the user rather than thrown to the caller.
        ErrorEventArguments objErrorEventArguments = new ErrorEventArguments(MethodBase.GetCurrentMethod(), exc);
        CTrace.TraceException(this, objErrorEventArguments);
        CException.ShowException(objErrorEventArguments);
      }
    }

    /// <summary>
    /// Same swap pattern as SetCoordinateSystemVisibility, for the assessment coordinate system.
    /// </summary>
    private void SetAssessmentCoordinateSystemVisibility(bool blnShowAssessmentCoordinateSystem, bool blnShowAssessmentXAxis, bool blnShowAssessmentYAxis, bool blnShowAssessmentZAxis)
    {
      if(objFigureDrawer == null)
        return;

      try
      {
        AssessmentCoordinateSystem = objFigureDrawer.CoordinateSystem.CreateAssessmentCoordinateSystem();

        if(PreviousAssessmentCoordinateSystem != null)
          this.hvpFigure.Children.Remove(PreviousAssessmentCoordinateSystem);

        if(!blnShowAssessmentCoordinateSystem && !blnShowAssessmentXAxis && !blnShowAssessmentYAxis && !blnShowAssessmentZAxis)
        {
          PreviousAssessmentCoordinateSystem = AssessmentCoordinateSystem;
          return;
        }

        if(!this.hvpFigure.Children.Contains(AssessmentCoordinateSystem))
        {
          this.hvpFigure.Children.Add(AssessmentCoordinateSystem);
          PreviousAssessmentCoordinateSystem = AssessmentCoordinateSystem;
        }
      }
      catch (Exception exc)
      {
        ErrorEventArguments objErrorEventArguments = new ErrorEventArguments(MethodBase.GetCurrentMethod(), exc);
        CTrace.TraceException(this, objErrorEventArguments);
        CException.ShowException(objErrorEventArguments);
      }
    }

    /// <summary>
    /// Same swap pattern for the main scala labels.
    /// </summary>
    private void SetAxisLabelVisibility(bool blnShowAllAxis, bool blnShowAxisX, bool blnShowAxisY, bool blnShowAxisZ)
    {
      if(objFigureDrawer == null)
        return;

      try
      {
        MainScala = objFigureDrawer.CoordinateSystem.Scala.CreateMainScala();

        if(PreviousMainScala != null)
          this.hvpFigure.Children.Remove(PreviousMainScala);

        if(!blnShowAllAxis && !blnShowAxisX && !blnShowAxisY && !blnShowAxisZ)
        {
          PreviousMainScala = MainScala;
          return;
        }
        if(!this.hvpFigure.Children.Contains(MainScala))
        {
          this.hvpFigure.Children.Add(MainScala);
          PreviousMainScala = MainScala;
        }
      }
      catch (Exception exc)
      {
        ErrorEventArguments objErrorEventArguments = new ErrorEventArguments(MethodBase.GetCurrentMethod(), exc);
        CTrace.TraceException(this, objErrorEventArguments);
        CException.ShowException(objErrorEventArguments);
      }
    }

    /// <summary>
    /// Same swap pattern for the assessment scala labels.
    /// </summary>
    private void SetAssessmentAxisLabelVisibility(bool blnShowAllAxis, bool blnShowAxisX, bool blnShowAxisY, bool blnShowAxisZ)
    {
      if(objFigureDrawer == null)
        return;

      try
      {
        AssessmentScala = objFigureDrawer.CoordinateSystem.Scala.CreateAssessmentScala();

        if(PreviousAssessmentScala != null)
          this.hvpFigure.Children.Remove(PreviousAssessmentScala);

        if(!blnShowAllAxis && !blnShowAxisX && !blnShowAxisY && !blnShowAxisZ)
        {
          PreviousAssessmentScala = AssessmentScala;
          return;
        }

        // CreateAssessmentScala can yield null here; then nothing is added and
        // PreviousAssessmentScala keeps its old reference.
        if(AssessmentScala != null && !this.hvpFigure.Children.Contains(AssessmentScala))
        {
          this.hvpFigure.Children.Add(AssessmentScala);
          PreviousAssessmentScala = AssessmentScala;
        }
      }
      catch (Exception exc)
      {
        ErrorEventArguments objErrorEventArguments = new ErrorEventArguments(MethodBase.GetCurrentMethod(), exc);
        CTrace.TraceException(this, objErrorEventArguments);
        CException.ShowException(objErrorEventArguments);
      }
    }

    /// <summary>
    /// Adds or removes the single grid-line visual held by the scala; unlike the helpers above it
    /// builds nothing new and has no try/catch, so exceptions reach the caller.
    /// </summary>
    private void SetGridLineVisibility(bool blnShow)
    {
      if(objFigureDrawer == null)
        return;

      if(blnShow)
        this.hvpFigure.Children.Add(this.objFigureDrawer.CoordinateSystem.Scala.GridLines);
      else
        this.hvpFigure.Children.Remove(this.objFigureDrawer.CoordinateSystem.Scala.GridLines);
    }

    /// <summary>
    /// Same as SetGridLineVisibility, for the grid label visual.
    /// </summary>
    private void SetGridLineLabelsVisibility(bool blnShow)
    {
      if(objFigureDrawer == null)
        return;

      if(blnShow)
        this.hvpFigure.Children.Add(this.objFigureDrawer.CoordinateSystem.Scala.GridLabels);
      else
        this.hvpFigure.Children.Remove(this.objFigureDrawer.CoordinateSystem.Scala.GridLabels);
    }

    /// <summary>
    /// Returns a light visual for the caller to add.
    /// </summary>
    private ModelVisual3D CreateLights()
    {
      Model3DGroup lights = new Model3DGroup();
      ModelVisual3D Lights = new ModelVisual3D();

      // Only the block view uses this width.
      double sizeX = this.objFigureDrawer.MaxPosition.X - this.objFigureDrawer.MinPosition.X;
      // Block view: three white lights at a quarter, half and three quarters of the width, in
      // front at 3× MaxY and above at 5× MaxZ, plus a dark gray fill light below.
      if(this.objFigure.ViewMode3D == enmViewMode3D.PitchAndRollBlocks)
      {
        lights.Children.Add(new PointLight(Colors.White, new Point3D(sizeX * 0.25, -this.objFigureDrawer.MaxPosition.Y * 3, this.objFigureDrawer.MaxPosition.Z * 5)));
        lights.Children.Add(new PointLight(Colors.White, new Point3D(sizeX * 0.50, -this.objFigureDrawer.MaxPosition.Y * 3, this.objFigureDrawer.MaxPosition.Z * 5)));
        lights.Children.Add(new PointLight(Colors.White, new Point3D(sizeX * 0.75, -this.objFigureDrawer.MaxPosition.Y * 3, this.objFigureDrawer.MaxPosition.Z * 5)));
        lights.Children.Add(new PointLight(Colors.DarkGray, new Point3D(sizeX * 0.50, -this.objFigureDrawer.MaxPosition.Y * 2, this.objFigureDrawer.MaxPosition.Z * -5)));
      }
      else
      {
        // Otherwise two white lights sit at the minimum and maximum X, at MinPosition.Y and height
        // 0.
        lights.Children.Add(new PointLight(Colors.White, new Point3D(this.objFigureDrawer.MinPosition.X, this.objFigureDrawer.MinPosition.Y, 0)));
        lights.Children.Add(new PointLight(Colors.White, new Point3D(this.objFigureDrawer.MaxPosition.X, this.objFigureDrawer.MinPosition.Y, 0)));

        // The drawer decides whether an extra white ambient light is added.
        if(objFigureDrawer.IsAmbientLightNeeded)
        {
          Color cLightColor;
          cLightColor = Colors.White;

          lights.Children.Add(new AmbientLight(cLightColor));
        }
      }

      Lights.Content = lights;
      return Lights;
    }
  }
}
