// Stand-in for HelixToolkit.Wpf.HelixViewport3D (3D viewport control): keeps camera and children, renders nothing.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Media3D;

namespace HelixToolkit.Wpf
{
    /// <summary>Viewport holding 3D visuals and a camera, with a view cube and titles.</summary>
    public class HelixViewport3D : Control
    {
        private readonly Viewport3D objViewport = new Viewport3D();
        private readonly PerspectiveCamera objPerspectiveCamera = new PerspectiveCamera(new Point3D(0, -10, 0), new Vector3D(0, 10, 0), new Vector3D(0, 0, 1), 45);
        private readonly OrthographicCamera objOrthographicCamera = new OrthographicCamera(new Point3D(0, -10, 0), new Vector3D(0, 10, 0), new Vector3D(0, 0, 1), 10);
        private bool blnOrthographic;

        public HelixViewport3D()
        {
            this.objViewport.Camera = this.objPerspectiveCamera;
            this.ModelUpDirection = new Vector3D(0, 0, 1);
            this.IsRotationEnabled = true;
        }

        public Viewport3D Viewport
        {
            get { return this.objViewport; }
        }

        public Visual3DCollection Children
        {
            get { return this.objViewport.Children; }
        }

        public ProjectionCamera Camera
        {
            get { return (ProjectionCamera)this.objViewport.Camera; }
        }

        /// <summary>Switches between the orthographic and the perspective camera, keeping position and directions.</summary>
        public bool Orthographic
        {
            get { return this.blnOrthographic; }
            set
            {
                if (value == this.blnOrthographic)
                    return;
                ProjectionCamera objOld = this.Camera;
                ProjectionCamera objNew = value ? (ProjectionCamera)this.objOrthographicCamera : this.objPerspectiveCamera;
                objNew.Position = objOld.Position;
                objNew.LookDirection = objOld.LookDirection;
                objNew.UpDirection = objOld.UpDirection;
                this.objViewport.Camera = objNew;
                this.blnOrthographic = value;
            }
        }

        public Vector3D ModelUpDirection { get; set; }

        public bool IsRotationEnabled { get; set; }

        /// <summary>
        /// These are plain properties in this stub and draw nothing, whereas in HelixToolkit they
        /// are dependency properties that can be bound in XAML and change what the viewport shows.
        /// </summary>
        public bool ShowCoordinateSystem { get; set; }

        public string Title { get; set; }

        public string SubTitle { get; set; }

        public string ViewCubeFrontText { get; set; }

        public string ViewCubeBackText { get; set; }

        public string ViewCubeLeftText { get; set; }

        public string ViewCubeRightText { get; set; }

        public string ViewCubeTopText { get; set; }

        public string ViewCubeBottomText { get; set; }

        /// <summary>Turns the camera to look along the given direction at the same target point.</summary>
        public void ChangeCameraDirection(Vector3D vctNewDirection, double dblAnimationTime = 0)
        {
            // This stub ignores dblAnimationTime, so the camera turns at once, whereas
            // HelixToolkit animates the turn over the given time.
            ProjectionCamera objCamera = this.Camera;
            Point3D ptTarget = objCamera.Position + objCamera.LookDirection;
            double dblDistance = objCamera.LookDirection.Length;
            Vector3D vctDirection = vctNewDirection;
            vctDirection.Normalize();
            vctDirection *= dblDistance;
            objCamera.LookDirection = vctDirection;
            objCamera.Position = ptTarget - vctDirection;
        }

        /// <summary>Puts the camera back to its start: looking along +Y with Z up.</summary>
        public void ResetCamera()
        {
            ProjectionCamera objCamera = this.Camera;
            objCamera.Position = new Point3D(0, -10, 0);
            objCamera.LookDirection = new Vector3D(0, 10, 0);
            objCamera.UpDirection = this.ModelUpDirection;
        }

        /// <summary>Frames the bounds of all children.</summary>
        public void ZoomExtents(double dblAnimationTime = 0)
        {
            Rect3D rctBounds = Rect3D.Empty;
            foreach (Visual3D objChild in this.Children)
            {
                ModelVisual3D objModel = objChild as ModelVisual3D;
                if (objModel != null && objModel.Content != null)
                    rctBounds.Union(objModel.Content.Bounds);
            }
            if (!rctBounds.IsEmpty)
                this.ZoomExtents(rctBounds, dblAnimationTime);
        }

        /// <summary>Moves the camera back along its look direction until the box fits.</summary>
        public void ZoomExtents(Rect3D rctBounds, double dblAnimationTime = 0)
        {
            if (rctBounds.IsEmpty)
                return;
            // This stub ignores dblAnimationTime and moves the camera at once, whereas
            // HelixToolkit animates the zoom over the given time.
            ProjectionCamera objCamera = this.Camera;
            Point3D ptCenter = new Point3D(rctBounds.X + rctBounds.SizeX / 2, rctBounds.Y + rctBounds.SizeY / 2, rctBounds.Z + rctBounds.SizeZ / 2);
            double dblRadius = Math.Sqrt(rctBounds.SizeX * rctBounds.SizeX + rctBounds.SizeY * rctBounds.SizeY + rctBounds.SizeZ * rctBounds.SizeZ) / 2;
            double dblDistance = Math.Max(dblRadius / Math.Tan(Math.PI * 45 / 360), 1e-3);
            Vector3D vctDirection = objCamera.LookDirection;
            vctDirection.Normalize();
            vctDirection *= dblDistance;
            objCamera.LookDirection = vctDirection;
            objCamera.Position = ptCenter - vctDirection;
            if (objCamera is OrthographicCamera)
                ((OrthographicCamera)objCamera).Width = 2 * dblRadius;
        }

        /// <summary>Nothing is rendered, so no point lies under the screen position.</summary>
        public Point3D? FindNearestPoint(Point ptScreen)
        {
            // This stub always returns null, whereas HelixToolkit hit-tests the rendered scene and
            // returns the nearest point under the screen position, or null when nothing is hit.
            return null;
        }
    }
}
