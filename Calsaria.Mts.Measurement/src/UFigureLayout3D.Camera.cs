/*
 * Drives the camera, image capture and mouse interaction of a 3D figure view built from Helix
 * viewports. InitializeComponent builds a grid holding two viewports and an image overlay, and
 * routes their mouse events to the handlers here. A double-click on a line of a single-line figure
 * captures the viewport as a bitmap, wraps that line in a temporary measurement and raises
 * ShowMeasurementResult. The view presets set look and up vectors, switch to orthographic
 * projection and then call SetDepthOffset. BackupCameraDirections stores camera state in fields
 * that RestoreCameraDirections later reads back.
 */
using HelixToolkit.Wpf;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Media.Media3D;
using Calsaria.Mts.Database;

namespace Calsaria.Mts.Measurement
{
    public partial class UFigureLayout3D : UserControl
    {
        #region Public Delegates
        /// <summary>
        /// Receives the temporary one-line measurement and the viewport snapshot taken when that
        /// line was double-clicked.
        /// </summary>
        public delegate void ShowMeasurementResultHandler(CMeasurement objMeasurement, System.Drawing.Image imgParent);
        #endregion Public Delegates

        #region Protected Methods
        protected void OnMouseButtonDoubleClick(MouseButtonEventArgs e)
        {
            // Only left-button double-clicks go on; these early returns come before the wait
            // cursor is set, so there is no cursor to reset.
            if (e.LeftButton != MouseButtonState.Pressed)
                return;

            if (blnIsManualFitSelected)
                return;

            Mouse.OverrideCursor = Cursors.Wait;

            // The last hit in the list is taken as the clicked object.
            List<DependencyObject> hitResultsList = HitTest(e);
            if (hitResultsList.Count > 0)
            {
                var childObject = hitResultsList.Last();
                // Exact type comparison, so a subclass of LinesVisual3D does not match; the figure
                // must also allow single-line assessment.
                if (childObject.GetType() == typeof(LinesVisual3D) && this.objFigure.HasSingleLineAssessment)
                {
                    LinesVisual3D objVisualLine = (LinesVisual3D)childObject;
                    // Maps the hit visual back to its CLine; null when the visual belongs to no
                    // line of this figure, and nothing more happens.
                    CLine objLine = this.objFigure.Lines.Where(l => objVisualLine.Equals(l.UIElement)).FirstOrDefault();

                    if (objLine != null)
                    {
                        //fade out to indicate to user
                        this.Opacity = 0.4;
                        // Disabling the control blocks further input while the capture and the
                        // result callback run.
                        this.IsEnabled = false;

                        //force form to new thickness for print
                        double dblOldThickness = objVisualLine.Thickness;
                        // The thickness must be raised before GetFigureImage and restored right
                        // after, so the snapshot shows the line at 12 while the view keeps its own
                        // thickness.
                        objLine.UIElement.Thickness = 12;

                        System.Drawing.Image imgTmp = GetFigureImage();

                        //restore
                        objLine.UIElement.Thickness = dblOldThickness;

                        // The temporary measurement copies the parent's time span and holds just
                        // this line; bounds are calculated before size.
                        CMeasurement objTmpMeasurement = new CMeasurement();
                        objTmpMeasurement.DateTimeBegin = this.objFigure.ParentMeasurement.DateTimeBegin;
                        objTmpMeasurement.DateTimeEnd = this.objFigure.ParentMeasurement.DateTimeEnd;
                        objTmpMeasurement.Figures.Add(new CFigLine(objTmpMeasurement, objLine));
                        objTmpMeasurement.CalculateMeasurementBounds();
                        objTmpMeasurement.CalculateMeasurementSize();
                        objTmpMeasurement.FirstFigure.IsAbsolute = this.objFigure.IsAbsolute;
                        Mouse.OverrideCursor = Cursors.Hand;

                        // With no subscriber, or for a multi-axis step line, the snapshot and
                        // measurement are built but discarded.
                        if(this.ShowMeasurementResult != null && objLine.LineType != enmLineType.MultiAxisStepLine)
                            this.ShowMeasurementResult(objTmpMeasurement, imgTmp);

                        //un-fade figure
                        this.Opacity = 1;
                        this.IsEnabled = true;
                    }
                }
            }
            Mouse.OverrideCursor = Cursors.Hand;
        }
        #endregion Protected Methods

        #region Public Methods

        public HitTestResultBehavior MyHitTestResult(HitTestResult result)
        {
            Type t = result.VisualHit.GetType();
            // Keeps only these five exact visual types and skips duplicates; Continue lets the hit
            // test visit every visual along the ray.
            if ((t == typeof(LinesVisual3D) || (t == typeof(ModelUIElement3D)) || (t == typeof(BillboardTextVisual3DEx)) || (t == typeof(PipeVisual3DEx)) || (t == typeof(BoxVisual3DEx))) && !lstHitTestResult.Contains(result.VisualHit))
            {
                lstHitTestResult.Add(result.VisualHit);
            }
            return HitTestResultBehavior.Continue;
        }

        /// <summary>
        /// Only Absolute yields an icon; every other method, including unknown values, returns
        /// null.
        /// </summary>
        private ImageSource GetAssessmentImage(enmAssessmentMethod assessmentMethod)
        {
            switch (assessmentMethod)
            {
                case enmAssessmentMethod.Undefined:
                    return null;
                case enmAssessmentMethod.Manual:
                    return null;
                case enmAssessmentMethod.Vector:
                    return null;
                case enmAssessmentMethod.Absolute:
                    return new BitmapImage(new Uri("/Calsaria.Mts.Measurement;component/Resources/Images/img_result_absolute_64.png", UriKind.Relative));
              
                default:
                    return null;
            }       

        }

        /// <summary>
        /// Renders the viewport as PNG on a white background at scale 1 into memory, then copies
        /// the decoded image into a new Bitmap so the result no longer depends on the stream closed
        /// below.
        /// </summary>
        public System.Drawing.Image GetFigureImage()
        {
            MemoryStream ms = new MemoryStream();
            HelixToolkit.Wpf.Viewport3DHelper.SaveBitmap(hvpFigure.Viewport, ms, Brushes.White, 1, BitmapExporter.OutputFormat.Png);
            System.Drawing.Image imgReturn;
            using (System.Drawing.Image imgStream = System.Drawing.Image.FromStream(ms))
                imgReturn = new System.Drawing.Bitmap(imgStream);
            ms.Close();
            ms.Dispose();
            return imgReturn;
        }

        /// <summary>
        /// Make parent image visible.
        /// </summary>
        /// <param name="img">The product bounds image.</param>
        public void SetParentImage(System.Drawing.Image img)
        {            
            // The overlay is shown first, then given the converted bitmap.
            imgParent.Visibility = Visibility.Visible;
            imgParent.Source = CFigureDrawer3D.ImageToBitmapImage(img);
        }

        /// <summary>
        /// Looks down the negative Z axis with Y up; animation time 0 makes the change immediate.
        /// SetDepthOffset runs after the switch to orthographic.
        /// </summary>
        public void SetTopView()
        {
            hvpFigure.ChangeCameraDirection(new Vector3D(0, 0, -1), 0);
            if (this.hvpFigure.Camera != null)
                this.hvpFigure.Camera.UpDirection = new Vector3D(0, 1, 0);
            this.hvpFigure.Orthographic = true;
            SetDepthOffset();
        }

        public void SetFrontView()
        {
            // Looks along positive Y with Z up; the left, rear and right presets differ only in
            // direction (+X, −Y, −X).
            hvpFigure.ChangeCameraDirection(new Vector3D(0, 1, 0), 0);
            if (this.hvpFigure.Camera != null)
                this.hvpFigure.Camera.UpDirection = new Vector3D(0, 0, 1);
            this.hvpFigure.Orthographic = true;
            SetDepthOffset();
        }

        public void SetLeftView()
        {
            hvpFigure.ChangeCameraDirection(new Vector3D(1, 0, 0), 0);
            if (this.hvpFigure.Camera != null)
                this.hvpFigure.Camera.UpDirection = new Vector3D(0, 0, 1);
            this.hvpFigure.Orthographic = true;
            SetDepthOffset();
        }

        public void SetRearView()
        {
            hvpFigure.ChangeCameraDirection(new Vector3D(0, -1, 0), 0);
            if (this.hvpFigure.Camera != null)
                this.hvpFigure.Camera.UpDirection = new Vector3D(0, 0, 1);
            this.hvpFigure.Orthographic = true;
            SetDepthOffset();
        }

        public void SetRightView()
        {
            hvpFigure.ChangeCameraDirection(new Vector3D(-1, 0, 0), 0);
            if (this.hvpFigure.Camera != null)
                this.hvpFigure.Camera.UpDirection = new Vector3D(0, 0, 1);
            this.hvpFigure.Orthographic = true;
            SetDepthOffset();
        }

        /// <summary>
        /// Look and up vectors are stored only when a camera exists; the projection mode is always
        /// stored.
        /// </summary>
        public void BackupCameraDirections()
        {
            if (hvpFigure.Camera != null)
            {
                this.vctCameraDirection = hvpFigure.Camera.LookDirection;
                this.vctCameraUpDirection = hvpFigure.Camera.UpDirection;
            }
            this.blnIsOrtographic = hvpFigure.Orthographic;
        }

        /// <summary>
        /// Each vector is restored only if a backup holds one, while the projection flag is always
        /// applied.
        /// </summary>
        public void RestoreCameraDirections()
        {
            if (this.vctCameraDirection != null)
                hvpFigure.ChangeCameraDirection((Vector3D)this.vctCameraDirection, 0);
            if (this.vctCameraUpDirection != null)
                if (this.hvpFigure.Camera != null)
                    this.hvpFigure.Camera.UpDirection = (Vector3D)this.vctCameraUpDirection;

            this.hvpFigure.Orthographic = this.blnIsOrtographic;
        }

        /// <summary>
        /// Fits the whole scene in view, animating over 500 ms.
        /// </summary>
        public void ZoomExtents()
        {
            hvpFigure.ZoomExtents(500);
        }

        /// <summary>
        /// Turns the camera at once, with no animation.
        /// </summary>
        public void ChangeCameraDirection(Vector3D vctDirection)
        {
            hvpFigure.ChangeCameraDirection(vctDirection, 0);
        }

        // The layout has no XAML file; InitializeComponent below builds these parts in code.
        internal Grid grdFigureLayout3D;
        /// <summary>
        /// Main viewport; it alone gets the left-button-down and preview-wheel handlers.
        /// </summary>
        internal HelixViewport3D hvpFigure;
        internal HelixViewport3D hvpFigureSpecial;
        internal Image imgParent;

        /// <summary>
        /// Children share one grid cell and stack in the order added: the image overlay lies above
        /// hvpFigure and hvpFigureSpecial is topmost.
        /// </summary>
        public void InitializeComponent()
        {
            grdFigureLayout3D = new Grid();

            hvpFigure = new HelixViewport3D();
            hvpFigure.MouseDown += HelixViewPort_MouseDown;
            hvpFigure.MouseDoubleClick += HelixViewPort_MouseDoubleClick;
            hvpFigure.MouseMove += HelixViewPort_MouseMove;
            hvpFigure.MouseLeftButtonDown += hvpFigure_MouseLeftButtonDown;
            hvpFigure.PreviewMouseWheel += HvpFigure_PreviewMouseWheel;
            grdFigureLayout3D.Children.Add(hvpFigure);

            imgParent = new Image();
            grdFigureLayout3D.Children.Add(imgParent);

            hvpFigureSpecial = new HelixViewport3D();
            hvpFigureSpecial.MouseDown += HelixViewPort_MouseDown;
            hvpFigureSpecial.MouseDoubleClick += HelixViewPort_MouseDoubleClick;
            hvpFigureSpecial.MouseMove += HelixViewPort_MouseMove;
            grdFigureLayout3D.Children.Add(hvpFigureSpecial);

            this.Content = grdFigureLayout3D;
        }
        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Resets the up vector to +Z, then leaves framing to ZoomFigure.
        /// </summary>
        public void GoHome()
        {
            hvpFigure.Camera.UpDirection = new Vector3D(0, 0, 1);
            ZoomFigure();
        }

        private void HelixViewPort_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// Sets the hand cursor again after OnMouseButtonDoubleClick, even on its early returns.
        /// </summary>
        private void HelixViewPort_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.OnMouseButtonDoubleClick(e);
            Mouse.OverrideCursor = Cursors.Hand;
        }

        /// <summary>
        /// Both viewports run OnMouseMove and then the hover update on every move.
        /// </summary>
        private void HelixViewPort_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            this.OnMouseMove(e);
            HoverFigure(e);
        }

        /// <summary>
        /// The hand cursor is set after OnMouseButtonDown returns.
        /// </summary>
        private void hvpFigure_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            OnMouseButtonDown(e);
            Mouse.OverrideCursor = Cursors.Hand;
        }

        /// <summary>
        /// Being a preview event, the hover update runs before the viewport handles the wheel zoom.
        /// </summary>
        private void HvpFigure_PreviewMouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e)
        {
            HoverFigure(e);
        }
        #endregion Private Methods
    }
}
