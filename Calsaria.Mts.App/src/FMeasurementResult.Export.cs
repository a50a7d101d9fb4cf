/*
 * Handles the measurement result form's output actions. It can re-measure the current measurement
 * as a fresh copy, print a report, export to another database or to CSV, and run a test
 * export/import round trip whose reimported points are drawn over the figure view. It also handles
 * ribbon changes to units, number formats and value visibility. Each export creates a
 * CImportExport, passes it objMeasurement, copies any unit choices back into form fields and
 * disposes it. Unit and format handlers write static CMeasurement settings shared by all
 * measurements, then refresh objAssessments and objFigureView, and most do nothing until the
 * window handle exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Calsaria.Support;
using Calsaria.Support.Units;
using Calsaria.Mts.Database;
using Calsaria.Mts.Measurement;

using Calsaria.Mts.Controls;
using Calsaria.Mts.Devices;
using Xceed.Wpf.Toolkit;
namespace Calsaria.Mts.App {
  public partial class FMeasurementResult : FormMtsApp {

    /// <summary>
    /// Builds an unmeasured copy of the current measurement with all measured flags and statistics
    /// cleared, opens it in the measurement layout form and closes this form. The current
    /// measurement is saved first and disposed once the copy is prepared.
    /// </summary>
    private void Remeasure() {

      // When the connect-points panel is visible, connect points is switched on before the save,
      // so the stored measurement carries that setting.
      if (this.mnuResult.pnlConnectPoints.Visibility == System.Windows.Visibility.Visible)
      {
        //If the figure is not ConnectPoints is automaticly set true
        this.objMeasurement.FirstFigure.ConnectPoints = true;
      }
      this.objMeasurement.FirstFigure.ShowResultWithReference = true;
      // The chained assignment sets both WithoutRefFigure and OnlyRefFigure to null.
      this.objMeasurement.FirstFigure.WithoutRefFigure = this.objMeasurement.FirstFigure.OnlyRefFigure = null;
      // The save comes before Clone, so the copy starts from the state just written with the
      // reference settings changed above.
      this.objMeasurement.Save(false, true);
      double dblFirstFigureInnerRadius = 0;
      double dblFirstFigureOuterRadius = 0;
      // For a MultiPCD first figure, the radius of the first and the last Circle child is recorded
      // before cloning. With only one circle, both values come from the same child. With none,
      // Find returns null and reading Radius throws.
      if (this.objMeasurement.FirstFigure.BaseFigure == enmBaseFigures.MultiPCD)
      {
        dblFirstFigureInnerRadius = this.objMeasurement.FirstFigure.ChildFigures.Find(p => p.FigureType == enmFigureType.Circle).Radius;
        dblFirstFigureOuterRadius = this.objMeasurement.FirstFigure.ChildFigures.FindLast(p => p.FigureType == enmFigureType.Circle).Radius;
      }

      // objMeasurement.FirstFigure contains MeasurementPoints with absolute or normalized assessments.
      // This depends on the state of the UI (cmdAbsolut or cmdAveraged are checked).
      // We have to remeasure objMeasurement normalized as stored to the database. 

      CMeasurement objMeasurementRemeasured = this.objMeasurement.Clone();
      //Change the radius back becouse in functin remeasuring and Clone is beeing changed by the assessments
      if (objMeasurementRemeasured.FirstFigure.BaseFigure == enmBaseFigures.MultiPCD)
      {
        // Writes the recorded radii back into the copy's first and last Circle children, which
        // Clone can change through the assessments.
        objMeasurementRemeasured.FirstFigure.ChildFigures.Find(p => p.FigureType == enmFigureType.Circle).Radius = dblFirstFigureInnerRadius;
        objMeasurementRemeasured.FirstFigure.ChildFigures.FindLast(p => p.FigureType == enmFigureType.Circle).Radius = dblFirstFigureOuterRadius;
      }

      // Resets the static assessment unit, its format and the angle unit from the general
      // settings. The copy is then processed in the configured units and not in those picked in
      // the ribbon. These statics apply to every CMeasurement.
      CMeasurement.AssessmentUnit = Calsaria.Mts.Measurement.Config.GeneralSettings.AssessmentUnit;
      CMeasurement.AssessmentUnitFormat = Calsaria.Mts.Measurement.Config.GeneralSettings.AssessmenthUnitFormat;
      CMeasurement.AngleUnit = Calsaria.Mts.Devices.Config.GeneralSettings.AngleUnit;

      // Strips the copy of user, template status and ids and gives it a new Guid, so it gets its
      // own identity and does not reuse the stored record's.
      objMeasurementRemeasured.User = null;
      objMeasurementRemeasured.CreateMeasurement();
      objMeasurementRemeasured.IsTemplate = false;
      objMeasurementRemeasured.ResetIds();
      objMeasurementRemeasured.Guid = System.Guid.NewGuid().ToString();

      // Both the copy and this form are flagged as re-measuring.
      objMeasurementRemeasured.IsRemeasuring = true;
      blnIsRemeasuring = true;

      foreach (CFigure objFigure in objMeasurementRemeasured.Figures)
      {
        
        // Only the first child marked as connection figure is handled. Its first line and that
        // line's first step are marked unmeasured and not next, so they are measured again.
        CFigure objConnectionFigure = objFigure.ChildFigures.Find(p => p.IsConnectionFigure);
        if (objConnectionFigure != null)
        {
          CLine objLine = objConnectionFigure.FirstLine;
          objLine.IsMeasured = false;
          objLine.FirstStep.IsMeasured = false;
          objLine.FirstStep.IsNextStep = false;

          // A connection figure that is not already last is moved to the end of ChildFigures, and
          // its line to the end of Lines. For example, children [A, Conn, B] become [A, B, Conn].
          if (objConnectionFigure != objFigure.ChildFigures.Last())
          {
            objFigure.ChildFigures.Remove(objConnectionFigure);
            objFigure.ChildFigures.Add(objConnectionFigure);
            objFigure.Lines.Remove(objLine);
            objFigure.Lines.Add(objLine);
          }
        }

        // Clears the figure's measuring state. The 6×6 height-difference arrays are replaced with
        // new zero-filled ones instead of being cleared in place.
        objFigure.IsMeasured = false;
        objFigure.IsMeasuring = false;
        objFigure.HeightDifferenceArray = new double[6, 6];

        // Marks the standard deviations as not yet calculated, so they are computed again from the
        // new readings.
        objFigure.IsStandardDeviationAngularErrorCalculated = false;
        objFigure.IsStandardDeviationParallelismErrorCalculated = false;
        objFigure.IsStandardDeviationHeightDifferenceCalculatedArray = new bool[6, 6];

        objFigure.StandardDeviationAngularError = 0;
        objFigure.StandardDeviationParallelismError = 0;
        objFigure.StandardDeviationHeightDifferenceArray = new double[6, 6];

        // Closing error correction starts off on the copy.
        objFigure.IsClosingErrorCorrectionOn = false;

        // For each device of the top-level figure, the standard-deviation flags and values are
        // cleared and both reference devices are unset.
        foreach (CFigureDevice objFigureDevice in objFigure.FigureDevices)
        {
          objFigureDevice.Device.IsStandardDeviationHorizontalCalculated = 
            objFigureDevice.Device.IsStandardDeviationParallelismCalculated = 
            objFigureDevice.Device.IsStandardDeviationHeightDifferenceCalculated =
            objFigureDevice.Device.IsStandardDeviationVerticalCalculated = false;

          objFigureDevice.Device.StandardDeviationHorizontal = 
            objFigureDevice.Device.StandardDeviationParallelism =
            objFigureDevice.Device.StandardDeviationHeightDifference =
            objFigureDevice.Device.StandardDeviationVertical = 0;

          objFigureDevice.Device.ReferenceDeviceX = null;
          objFigureDevice.Device.ReferenceDeviceY = null;
        }

        // Repeats the figure resets for each direct child, including a connection figure moved to
        // the end. Devices of child figures and deeper children are not visited here.
        foreach (CFigure objSubFigure in objFigure.ChildFigures)
        {
          objSubFigure.IsMeasured = false;
          objSubFigure.IsMeasuring = false;
          objSubFigure.HeightDifferenceArray = new double[6, 6];

          objSubFigure.IsStandardDeviationAngularErrorCalculated = false;
          objSubFigure.IsStandardDeviationParallelismErrorCalculated = false;
          objSubFigure.IsStandardDeviationHeightDifferenceCalculatedArray = new bool[6, 6];

          objSubFigure.StandardDeviationAngularError = 0;
          objSubFigure.StandardDeviationParallelismError = 0;
          objSubFigure.StandardDeviationHeightDifferenceArray = new double[6, 6];

          

          objSubFigure.IsClosingErrorCorrectionOn = false;
        }
      }

      // The original measurement is disposed only after the copy is fully prepared, so
      // objMeasurement must not be used after this point.
      this.objMeasurement.Dispose();

      // Hands the copy to the layout form, then closes and disposes this form.
      this.ShowMeasurementLayoutForm(objMeasurementRemeasured);

      this.Close();
      this.Dispose();


    }
    /// <summary>
    /// Print the measurement to the report printer. 
    /// </summary>
    private void PrintMeasurement() {


      // Disables the form and shows a wait cursor. DoEvents lets the UI repaint before the modal
      // settings dialog opens.
      this.Enabled = false; Cursor.Current = Cursors.WaitCursor;
      Application.DoEvents();

      FPrintReportSettings objPrintDialog = new FPrintReportSettings();
      // The chosen report configuration and the measurement-values option are read from the dialog
      // after it closes.
      DialogResult objDialogResult = objPrintDialog.ShowDialog(this);
      CReportConfig objReportConfig = objPrintDialog.SelectedReportConfig;
      bool blnPrintMeasurementValues = objPrintDialog.PrintMeasurementValues;



      // Cancel, or a dialog that returns no configuration, only re-enables the form. Any other
      // result with a configuration goes on to print.
      if (objDialogResult == System.Windows.Forms.DialogResult.Cancel || objReportConfig == null)
      {
        this.Enabled = true; Cursor.Current = Cursors.Default;
      }
      else
      {
        // The UI culture is switched to the print language for the report. Afterwards it is
        // restored to the installed OS UI culture or to the configured Language, depending on
        // UseOperatingSystemLanguage.
        System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(Config.GeneralSettings.PrintLanguage);
        CReportPrinter objPrinter = new CReportPrinter(objReportConfig, blnPrintMeasurementValues);
        objPrinter.PrintMeasurementReport(this.objMeasurement, this.objFigureView, this.figureLayout2D);

        if (Config.GeneralSettings.UseOperatingSystemLanguage)
          System.Threading.Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.InstalledUICulture;
        else
          System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(Config.GeneralSettings.Language);

        // Forces a full garbage collection and waits for finalizers after printing, before the
        // form is re-enabled.
        GC.Collect(2, System.GCCollectionMode.Forced);
        GC.WaitForPendingFinalizers();

        this.Enabled = true; Cursor.Current = Cursors.Default;
      }
    }

    /// <summary>
    /// Export a measurement to another databse using CImportExport Class. 
    /// </summary>
    private void ExportMeasurement() {
      // Writes the current measurement to another database through CImportExport.
      CTrace.TraceStartMethod();

      // If the first figure has a connection figure, the result is first switched to connected
      // points: connect points on, every connection figure marked measured, reference changes
      // blocked, and all children deselected. It is then reassessed with the current method and
      // mode, so the exported values include the connection points.
      CImportExport objExport = new CImportExport();
      //If it has ConnectionPoints the result is showed with ConnectionPoints
      if (this.objMeasurement.FirstFigure.ChildFigures.Find(p => p.IsConnectionFigure) != null)
      {
        //If the figure has no ConnectPoints and doesnt have ConnectionPoints allready measuered 
        //The results are not calculeted till there will be processCommand OnAssessmentChanged.
        this.objMeasurement.FirstFigure.ConnectPoints = true;
        foreach (CFigure objFigure in this.objMeasurement.FirstFigure.ChildFigures.FindAll(p => p.IsConnectionFigure))
        {
          objFigure.IsMeasured = true;
        }
        this.objMeasurement.FirstFigure.CanChangeReference = false;
        foreach (CFigure objFigure in this.objMeasurement.FirstFigure.ChildFigures)
          objFigure.Deselect();

        this.objMeasurement.ToAssessment(this.objMeasurement.AssessmentMethod, this.objMeasurement.AssessmentMode);

        // Notifies the form that the first figure is selected, so the view follows the reassessed
        // state.
        this.OnSelectedFigureChanged(this.objMeasurement.FirstFigure);
      }

      objExport.ExportMeasurement(this.objMeasurement);

      // The exporter is disposed right after the export.
      objExport.Dispose();
      objExport = null;

      CTrace.TraceEndMethod();
      
    }

    /// <summary>
    /// Export a measurement to a .csv file
    /// </summary>
    private void ExportMeasurementToCsv() {
      // Exports the measurement to CSV and keeps the unit choices made during the export for the
      // next CSV export from this form.
      CTrace.TraceStartMethod();

      CImportExport objExport = new CImportExport();
      // The last used angle, measurement-direction and length units are passed in, so the export
      // starts from them.
      objExport.SelectedAngleUnit = this.selectedAngleUnit;
      objExport.SelectedMeasurementDirectionUnit = this.selectedMeasurementDirectionUnit;
      objExport.SelectedLengthUnit = this.selectedLengthUnit;

      //If it has ConnectionPoints the result is set up with ConnectionPoints
      if (this.objMeasurement.FirstFigure.ChildFigures.Find(p => p.IsConnectionFigure) != null)
      {
        //If the figure has no ConnectPoints and doesnt have ConnectionPoints allready measuered 
        //The results are not calculeted till there will be processCommand OnAssessmentChanged.
        this.objMeasurement.FirstFigure.ConnectPoints = true;
        // Same connected-points preparation and reassessment as the database export, so the CSV
        // holds the connected result.
        foreach (CFigure objFigure in this.objMeasurement.FirstFigure.ChildFigures.FindAll(p => p.IsConnectionFigure))
        {
          objFigure.IsMeasured = true;
        }
        this.objMeasurement.FirstFigure.CanChangeReference = false;
        foreach (CFigure objFigure in this.objMeasurement.FirstFigure.ChildFigures)
          objFigure.Deselect();

        this.objMeasurement.ToAssessment(this.objMeasurement.AssessmentMethod, this.objMeasurement.AssessmentMode);

        this.OnSelectedFigureChanged(this.objMeasurement.FirstFigure);
      }

      objExport.ExportToCsv(this.objMeasurement);
      //Save the LengthUnit and AngleUnit

      this.selectedLengthUnit = objExport.SelectedLengthUnit;
      // Copies back the units that the export ended with, which may have been changed during the
      // export.
      this.selectedMeasurementDirectionUnit = objExport.SelectedMeasurementDirectionUnit;
      this.selectedAngleUnit = objExport.SelectedAngleUnit;

      objExport.Dispose();
      objExport = null;

      CTrace.TraceEndMethod();

    }

    /// <summary>
    /// Exports processed data to CSV, using its own pair of unit fields separate from the normal
    /// CSV export.
    /// </summary>
    private void SpecialExportToCsv()
    {
        CTrace.TraceStartMethod();

        CImportExport objExport = new CImportExport();
        // The special export remembers its angle and length units independently of the ordinary
        // CSV export.
        objExport.SelectedAngleUnitSpecialCSVExport = this.selectedAngleUnitSpecialCSVExport;
        objExport.SelectedLengthUnitSpecialCSVExport = this.selectedLengthUnitSpecialCSVExport;

        // Passes the two ribbon options as plain booleans. IsChecked is a nullable bool, so a null
        // state on either checkbox would make Value throw.
        objExport.ExportProcessedDataToCsv (this.objMeasurement, this.mnuResult.chkShiftFirstMeasuredAngleToZero.IsChecked.Value, this.mnuResult.chkDifferenceToPreviousMeasuredAngle.IsChecked.Value);
        this.selectedLengthUnitSpecialCSVExport = objExport.SelectedLengthUnitSpecialCSVExport;
        this.selectedAngleUnitSpecialCSVExport = objExport.SelectedAngleUnitSpecialCSVExport;
        objExport.Dispose();
        objExport = null;

        CTrace.TraceEndMethod();
     }
    /// <summary>
    /// Puts the measurement and the ribbon into a fixed assessment state chosen by figure kind,
    /// then writes a test export using the view's figure points. The form stays disabled
    /// throughout.
    /// </summary>
    private void TestExport() {
      CTrace.TraceStartMethod();

      this.Disable();
      // Both the current and the imported point sets are cleared, so the export starts from an
      // empty view.
      this.objFigureView.FigurePoints.Clear();
      this.objFigureView.ImportedFigurePoints.Clear();

      //Workaround: 
      //When an a FigureCircularPitch is exported and imported the standards is translated in the AngularPitchStandard and not in the MultiAngularPitch Standard. 
      //The result is set ut in the wrong topography. Normally this happen only when the data is editet in the database.
      //To use exactly the same routines to set up the data the test export/import will use the second Assessment in the topopraphy 
      
      //To export a MultiCircularPitch is needed for the Import Check to get the exported result and compare it with the normal result
      //To remove a result affected by this bug the get methode for the FirstAssessment from a figre is overridden 
      if (this.objMeasurement.FirstFigure.FigureType == enmFigureType.MultiCircularPitch)
      {
        // For MultiCircularPitch, each of the three pitch-and-roll views is assessed in turn:
        // absolute when the figure is absolute, then averaged. The sequence ends on Blocks, which
        // the ribbon then shows as checked along with Averaged.
        this.objMeasurement.ToPitchAndRollLollipop();
        if (this.objMeasurement.FirstFigure.IsAbsolute) this.objMeasurement.ToAbsolutAssessment();
        this.objMeasurement.ToAveragedAssessment();

        this.objMeasurement.ToPitchAndRollLineTwist();
        if (this.objMeasurement.FirstFigure.IsAbsolute) this.objMeasurement.ToAbsolutAssessment();
        this.objMeasurement.ToAveragedAssessment();

        this.objMeasurement.ToPitchAndRollBlocks();

        if (this.objMeasurement.FirstFigure.IsAbsolute) this.objMeasurement.ToAbsolutAssessment();
        this.objMeasurement.ToAveragedAssessment();



        this.mnuResult.cmdAveraged.IsChecked = true;
        this.mnuResult.cmdViewPitchAndRollBlocks.IsChecked = true;
      }
      else
        if (this.objMeasurement.FirstFigure.BaseFigure == enmBaseFigures.Crude_GearLongitudeEvaluation || this.objMeasurement.FirstFigure.BaseFigure == enmBaseFigures.Crude_GearProfileEvaluation ||
          this.objMeasurement.FirstFigure.BaseFigure == enmBaseFigures.Free_Contour_Measurement)

        { 
          // Gear longitude or profile and free contour figures are exported with absolute
          // assessment only.
          this.objMeasurement.ToAbsolutAssessment();
          this.mnuResult.cmdAbsolut.IsChecked = true;
        }
        else
          if (this.objMeasurement.FirstFigure.BaseFigure == enmBaseFigures.Free_Roughness_Measurement || this.objMeasurement.FirstFigure.BaseFigure == enmBaseFigures.Crude_Roughness_Measurement )
          {
            // Roughness figures are aligned to spindle, then table, then none, so None is the
            // alignment left active, and Ra absolute is checked.
            this.objMeasurement.AlignSpindle();
            this.objMeasurement.AlignTable();
            this.objMeasurement.AlignNone();

            this.mnuResult.cmdRaAbsolut.IsChecked = true;

          }
          else
          {   //to prepear checked items in ribbon panels
              // In the general case, a visible connect-points panel switches connect points on,
              // both on the figure and on the ribbon button.
              if (this.mnuResult.pnlConnectPoints.Visibility == System.Windows.Visibility.Visible)
              {
                //If the figure is not ConnectPoints is automaticly set true
                this.objMeasurement.FirstFigure.ConnectPoints = true;
                this.mnuResult.cmdConnectPoints.IsChecked = true;
              }


              if (this.objMeasurement.FirstFigure.IsAbsolute) this.objMeasurement.ToAbsolutAssessment();
              // End-point assessment is applied to every figure except Circle, Line, a MultiPCD
              // base or no base figure, and the ribbon is marked to match.
              if (this.objMeasurement.FirstFigure.FigureType != enmFigureType.Circle &&
                this.objMeasurement.FirstFigure.FigureType != enmFigureType.Line &&
                this.objMeasurement.FirstFigure.BaseFigure != enmBaseFigures.MultiPCD &&
                this.objMeasurement.FirstFigure.BaseFigure != enmBaseFigures.None
                )
              {
                //If Closing error correction will be used on the return, show the endpoints

                this.objMeasurement.ToEndPointAssessment();
                this.mnuResult.cmdEndPoints.IsChecked = true;

              }
              if (this.objMeasurement.FirstFigure.FigureType != enmFigureType.CircularPitch)
              {
                //If it is not a CircularPitch
                //If it is a CircularPitch it will give an exception.
                this.objMeasurement.ToIso1101Assessment();
                // ISO 1101 assessment comes before linear regression, and the pair leaves linear
                // regression as the checked view.
                this.objMeasurement.ToLinearRegressionAssessment();

                this.mnuResult.cmdLinearRegression.IsChecked = true;
              }

            //So far the RibbonPanels have been set up as they are ready to export.
            //Here are the test cases for Closing error Correction.
            //For Testexport/Testimport the circle and line has no Closing error correction.

            if (this.objMeasurement.FirstFigure.HasClosingErrorCorrection && !this.objMeasurement.FirstFigure.ConnectPoints
              && this.objMeasurement.FirstFigure.FigureType != enmFigureType.CircularPitch)
                  {
                    // Flips the closing error correction button and copies its new state to the
                    // figure. The assessment is then rebuilt with the same absolute, end-point,
                    // ISO 1101 and regression steps used above.
                    this.mnuResult.cmdClosingErrorCorrection.IsChecked = !this.mnuResult.cmdClosingErrorCorrection.IsChecked;
                    this.objMeasurement.FirstFigure.IsClosingErrorCorrectionOn = (bool)this.mnuResult.cmdClosingErrorCorrection.IsChecked;
                    //Here stands the rest of the following if procedure so it can be executet later
                    {
                      this.objMeasurement.ToAssessment(this.objMeasurement.AssessmentMethod, this.objMeasurement.AssessmentMode);
                      if (this.objMeasurement.FirstFigure.IsAbsolute) this.objMeasurement.ToAbsolutAssessment();
                      if (this.objMeasurement.FirstFigure.FigureType != enmFigureType.Circle &&
                        this.objMeasurement.FirstFigure.FigureType != enmFigureType.Line &&
                        this.objMeasurement.FirstFigure.BaseFigure != enmBaseFigures.MultiPCD &&
                        this.objMeasurement.FirstFigure.BaseFigure != enmBaseFigures.None)
                        this.objMeasurement.ToEndPointAssessment();
                      this.objMeasurement.ToIso1101Assessment();
                      this.objMeasurement.ToLinearRegressionAssessment();

                      this.mnuResult.cmdLinearRegression.IsChecked = true;
                    }
                  }
              // With the connect-points panel visible, connect points is toggled. If it ends up
              // off, the closing error panel is shown. The results are reassessed, and then
              // closing error correction is toggled and everything is reassessed again. For
              // example, connect points set on earlier ends up off here.
              if (this.mnuResult.pnlConnectPoints.Visibility == System.Windows.Visibility.Visible)
                {
                  this.objMeasurement.FirstFigure.ConnectPoints = !this.objMeasurement.FirstFigure.ConnectPoints;
                  if (!this.objMeasurement.FirstFigure.ConnectPoints) this.mnuResult.pnlClosingError.Visibility = System.Windows.Visibility.Visible;
                  this.mnuResult.cmdConnectPoints.IsChecked = !this.mnuResult.cmdConnectPoints.IsChecked;
                  if (this.objMeasurement.FirstFigure.IsAbsolute) this.objMeasurement.ToAbsolutAssessment();
                  this.objMeasurement.ToIso1101Assessment();
                  this.objMeasurement.ToLinearRegressionAssessment();


                  //Closing error correction check
                  this.mnuResult.cmdClosingErrorCorrection.IsChecked = !this.mnuResult.cmdClosingErrorCorrection.IsChecked;
                  this.objMeasurement.FirstFigure.IsClosingErrorCorrectionOn = (bool)this.mnuResult.cmdClosingErrorCorrection.IsChecked;
                  //procedure after he closing error correction check
                  this.objMeasurement.ToAssessment(this.objMeasurement.AssessmentMethod, this.objMeasurement.AssessmentMode);
                  if (this.objMeasurement.FirstFigure.IsAbsolute) this.objMeasurement.ToAbsolutAssessment();
                  this.objMeasurement.ToIso1101Assessment();
                  this.objMeasurement.ToLinearRegressionAssessment();
                  this.mnuResult.cmdLinearRegression.IsChecked = true;



                }


          }

      //export
      CImportExport objExport = new CImportExport();

      // The test export uses the view's current figure points together with the measurement.
      objExport.TestExport(this.objMeasurement, this.objFigureView.FigurePoints);


      objExport.Dispose();
      objExport = null;

      // The form is re-enabled only after the exporter is disposed.
      this.Enable();
      CTrace.TraceEndMethod();
    }

    /// <summary>
    /// Reimport an exported test file
    /// </summary>
    private void TestImport() {
      // Reimports the test export into the current measurement and draws the imported points over
      // the figure view, then resets the ribbon unit boxes to the general settings.
      CTrace.TraceStartMethod();

      this.Disable(); 
      this.objFigureView.FigurePoints.Clear();
      this.objFigureView.ImportedFigurePoints.Clear();
      // The view is refreshed after clearing, so old points are gone before the import.
      this.objFigureView.Refresh();

      CImportExport objImport = new CImportExport();
      // The following calls must come after the import, because they rebuild the figure visuals
      // from the updated measurement.
      objImport.TestImport(this.objMeasurement);
      //Needed to remove Figurevisuals that exceeds the tree.
      this.objFigureView.OnAssessmentChanged(this.objMeasurement.FirstFigure);
      //Needed to remove Figurevisuals that exceeds the tree. (Pitch and Roll)
      this.OnSelectedFigureChanged(this.objMeasurement.FirstFigure); 
      // The importer's points are taken before the importer is disposed, then drawn, and the view
      // is reset to its home position.
      this.objFigureView.ImportedFigurePoints = objImport.ImportedFigurePoints;
      this.objFigureView.DrawImportedPoints();
      this.objFigureView.GoHome();

      objImport.Dispose();
      objImport = null;

      #region Setup Ribbons
      // The unit and format boxes show the configured postfixes and format strings from the
      // measurement and device settings, matching the units the imported data is shown in.
      this.mnuResult.cboLengthUnit.Text = Calsaria.Mts.Measurement.Config.GeneralSettings.LengthUnit.GetPostfix();
      this.mnuResult.cboLengthUnitFormat.Text = Calsaria.Mts.Measurement.Config.GeneralSettings.LengthUnitFormat.FormatString;
      this.mnuResult.cboAssessmentUnit.Text = Calsaria.Mts.Measurement.Config.GeneralSettings.AssessmentUnit.GetPostfix();
      this.mnuResult.cboAssessmentUnitFormat.Text = Calsaria.Mts.Measurement.Config.GeneralSettings.AssessmenthUnitFormat.FormatString;
      this.mnuResult.cboAngleUnit.Text = Calsaria.Mts.Devices.Config.GeneralSettings.AngleUnit.GetPostfix();
      this.mnuResult.cboAngleUnitFormat.Text = Calsaria.Mts.Devices.Config.GeneralSettings.AngleUnitFormat.FormatString;
      #endregion


      this.Enable();

      CTrace.TraceEndMethod();

    }

    /// <summary>
    /// Removes only the overlaid imported points and leaves the measurement and its own points
    /// unchanged.
    /// </summary>
    private void RemoveTestData() {
      CTrace.TraceStartMethod();

      this.Disable();

      this.objFigureView.ImportedFigurePoints.Clear();
      this.objFigureView.Refresh();

      this.Enable();

      CTrace.TraceEndMethod();

    }

    /// <summary>
    /// Configures the max-scale numeric control and its unit label for the selected figure. It does
    /// nothing before the handle exists or while either unit box has no selection.
    /// </summary>
    private void SetupMaxValueControls() {
      if (!this.IsHandleCreated || this.mnuResult.cboAngleUnit.SelectedItem == null || this.mnuResult.cboAssessmentUnit.SelectedItem == null)
        return;

      // Unit boxes hold CComboDisplayValueItem entries whose ValueMember is the unit itself.
      AngleUnit objAngleUnit = (AngleUnit)((CComboDisplayValueItem)this.mnuResult.cboAngleUnit.SelectedItem).ValueMember;
      LengthUnit objAssessmentUnit = (LengthUnit)((CComboDisplayValueItem)this.mnuResult.cboAssessmentUnit.SelectedItem).ValueMember;

      // Geometry measurements use the assessment unit and format. Other measurements use the angle
      // unit and angle format.
      UnitFormatSettings objFormat = this.objMeasurement.SelectedFigure.IsGeometryMeasurement ?
                        Calsaria.Mts.Measurement.Config.GeneralSettings.AssessmenthUnitFormat : Devices.Config.GeneralSettings.AngleUnitFormat;

      this.mnuResult.lblMaxScalingValueUnit.Content = this.objMeasurement.SelectedFigure.IsGeometryMeasurement ? objAssessmentUnit.GetPostfix() : objAngleUnit.GetPostfix();

      this.mnuResult.nudMaxScale.FormatString = objFormat.FormatString;
      // Both the step and the minimum are one unit in the last shown digit. For example, 3
      // trailing digits give 0.001.
      this.mnuResult.nudMaxScale.Increment = 1 / Math.Pow(10, objFormat.TrailingDigits);
      this.mnuResult.nudMaxScale.Minimum = 1 / Math.Pow(10, objFormat.TrailingDigits);

      // The start value is the largest height from the first figure's helper, converted from
      // meters with the static assessment unit.
      this.mnuResult.nudMaxScale.Value = CMeasurement.AssessmentUnit.FromMeters(this.objMeasurement.FirstFigure.FigureHelper.GetMaxHeight().Max());
    }

    #region Event Methods

    /// <summary>
    /// Sets the static length unit from the ribbon and redraws the assessments and the figure view.
    /// The max-scale control does not depend on it.
    /// </summary>
    private void OnLengthUnitChanged() {
      if (!this.IsHandleCreated) return;

      LengthUnit objLengthUnit = (LengthUnit)((CComboDisplayValueItem)this.mnuResult.cboLengthUnit.SelectedItem).ValueMember;
      CMeasurement.LengthUnit = objLengthUnit;
      this.objAssessments.Refresh();
      this.objFigureView.Refresh(false, false);
    }

    /// <summary>
    /// After setting the static angle unit, the max-scale control is rebuilt, since non-geometry
    /// figures label it in angle units.
    /// </summary>
    private void OnAngleUnitChanged() {
      if (!this.IsHandleCreated) return;

      AngleUnit objAngleUnit = (AngleUnit)((CComboDisplayValueItem)this.mnuResult.cboAngleUnit.SelectedItem).ValueMember;
      CMeasurement.AngleUnit = objAngleUnit;
      this.objAssessments.Refresh();
      this.objFigureView.Refresh(false, false);
      this.SetupMaxValueControls();
    }

    private void OnAngleUnitFormatChanged() {
      if (!this.IsHandleCreated) return;

      // The format box holds UnitFormatSettings objects directly, not display/value wrappers.
      UnitFormatSettings objFormat = (UnitFormatSettings)this.mnuResult.cboAngleUnitFormat.SelectedItem;
      CMeasurement.AngleUnitFormat = objFormat;
      this.objAssessments.Refresh();
      this.objFigureView.Refresh(false, false);
    }

    private void OnLengthUnitFormatChanged() {
      if (!this.IsHandleCreated) return;

      // With no format selected, a fallback UnitFormatSettings(0, 2) is used instead of casting
      // null.
      UnitFormatSettings objFormat = this.mnuResult.cboLengthUnitFormat.SelectedItem == null ? new UnitFormatSettings(0, 2) : (UnitFormatSettings)this.mnuResult.cboLengthUnitFormat.SelectedItem;
      CMeasurement.LengthUnitFormat = objFormat;
      this.objAssessments.Refresh();
      this.objFigureView.Refresh(false, false);
    }

    private void OnAssessmentUnitChanged() {
      if (!this.IsHandleCreated) return;

      // The static unit is set before SetupMaxValueControls and before the assessments are
      // recalculated, because both read it. The figure view is refreshed before the assessment
      // list.
      LengthUnit objAssessmentUnit = (LengthUnit)((CComboDisplayValueItem)this.mnuResult.cboAssessmentUnit.SelectedItem).ValueMember;
      CMeasurement.AssessmentUnit = objAssessmentUnit;
      this.SetupMaxValueControls();
      this.objMeasurement.FirstFigure.CalculateAssessments();
      this.objFigureView.Refresh(false, false);
      this.objAssessments.Refresh();

    }

    private void OnAssessmentUnitFormatChanged() {
      if (!this.IsHandleCreated) return;

      // Takes the new assessment format from the ribbon and applies it as the static assessment
      // format.
      UnitFormatSettings objFormat = (UnitFormatSettings)this.mnuResult.cboAssessmentUnitFormat.SelectedItem;
      CMeasurement.AssessmentUnitFormat = objFormat;

      // The max-scale control follows the assessment format directly, whatever the figure kind.
      // For example, 2 trailing digits give a step and minimum of 0.01.
      this.mnuResult.nudMaxScale.FormatString = CMeasurement.AssessmentUnitFormat.FormatString;
      this.mnuResult.nudMaxScale.Increment = 1 / Math.Pow(10, CMeasurement.AssessmentUnitFormat.TrailingDigits);
      this.mnuResult.nudMaxScale.Minimum = 1 / Math.Pow(10, CMeasurement.AssessmentUnitFormat.TrailingDigits);

      this.objFigureView.Refresh(false, false);
      this.objAssessments.Refresh();
    }

    /// <summary>
    /// Advances the stored value visibility by one step. Hidden goes to RelativeAndAbsoluted. That
    /// goes to Relative if the figure has C device steps, otherwise to Absolute. Absolute, Relative
    /// and the horizontal and vertical variants all go to Hidden.
    /// </summary>
    private void OnMeasurementValueVisibilityChanged() {
      switch (Calsaria.Mts.Measurement.Config.MeasurementLayout.MeasurementValueVisibility) {
        case enmMeasurementValueVisibility.RelativeAndAbsoluted:
          Calsaria.Mts.Measurement.Config.MeasurementLayout.MeasurementValueVisibility = this.objFigureView.Figure.HasDeviceStepsC
            ? enmMeasurementValueVisibility.Relative : enmMeasurementValueVisibility.Absolute;
          break;
        case enmMeasurementValueVisibility.Absolute:
          Calsaria.Mts.Measurement.Config.MeasurementLayout.MeasurementValueVisibility = this.objFigureView.Figure.HasDeviceStepsC
            ? enmMeasurementValueVisibility.Hidden : enmMeasurementValueVisibility.Hidden;
          break;
        case enmMeasurementValueVisibility.Relative:
          Calsaria.Mts.Measurement.Config.MeasurementLayout.MeasurementValueVisibility = this.objFigureView.Figure.HasDeviceStepsC
            ? enmMeasurementValueVisibility.Hidden : enmMeasurementValueVisibility.Hidden;
          break;
        case enmMeasurementValueVisibility.RelativeAndAbsolutedHorizontal:
          Calsaria.Mts.Measurement.Config.MeasurementLayout.MeasurementValueVisibility = !this.objFigureView.Figure.HasDeviceStepsR
            ? Calsaria.Mts.Measurement.Config.MeasurementLayout.MeasurementValueVisibility = enmMeasurementValueVisibility.Hidden
            : enmMeasurementValueVisibility.Hidden;
          break;
        case enmMeasurementValueVisibility.RelativeAndAbsolutedVertical:
          Calsaria.Mts.Measurement.Config.MeasurementLayout.MeasurementValueVisibility = enmMeasurementValueVisibility.Hidden;
          break;
        case enmMeasurementValueVisibility.Hidden:
          Calsaria.Mts.Measurement.Config.MeasurementLayout.MeasurementValueVisibility = enmMeasurementValueVisibility.RelativeAndAbsoluted;
          break;
      }

      // The new visibility is saved to the measurement configuration before the view is updated,
      // so it also applies to later sessions.
      Calsaria.Mts.Measurement.Config.Save();

      // Selected and hidden text visuals are cleared, so the new visibility starts without earlier
      // per-label overrides.
      this.objFigureView.SelectedTextVisuals.Clear();
      this.objFigureView.HiddenTextVisuals.Clear();
      this.objFigureView.MeasurementValuesVisibility = Calsaria.Mts.Measurement.Config.MeasurementLayout.MeasurementValueVisibility;
    }
    #endregion


  }
}
