// Stand-in for HelixToolkit.Wpf mesh visuals (Box, Pipe, Arrow, TruncatedCone, Ellipsoid, Sphere, BoundingBox): parameters only, drawing nothing.
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace HelixToolkit.Wpf
{
    /// <summary>Box around a centre point.</summary>
    public class BoxVisual3D : MeshElement3D
    {
        /// <summary>
        /// The properties of the visuals in this file are plain properties here and no mesh is
        /// built, whereas in HelixToolkit they are dependency properties and changing one rebuilds
        /// the mesh.
        /// </summary>
        public BoxVisual3D()
        {
            this.Length = 1;
            this.Width = 1;
            this.Height = 1;
        }

        public Point3D Center { get; set; }

        public double Length { get; set; }

        public double Width { get; set; }

        public double Height { get; set; }
    }

    /// <summary>Tube from Point1 to Point2.</summary>
    public class PipeVisual3D : MeshElement3D
    {
        public PipeVisual3D()
        {
            this.Point2 = new Point3D(0, 0, 10);
            this.Diameter = 1;
            this.ThetaDiv = 36;
        }

        public Point3D Point1 { get; set; }

        public Point3D Point2 { get; set; }

        public double Diameter { get; set; }

        public double InnerDiameter { get; set; }

        public int ThetaDiv { get; set; }
    }

    /// <summary>Arrow from Point1 to Point2; Direction and Origin are the same line seen from the start.</summary>
    public class ArrowVisual3D : MeshElement3D
    {
        public ArrowVisual3D()
        {
            this.Point2 = new Point3D(0, 0, 10);
            this.Diameter = 1;
            this.HeadLength = 3;
            this.ThetaDiv = 36;
        }

        public Point3D Point1 { get; set; }

        public Point3D Point2 { get; set; }

        public double Diameter { get; set; }

        public double HeadLength { get; set; }

        public int ThetaDiv { get; set; }

        public Point3D Origin
        {
            get { return this.Point1; }
            set
            {
                Vector3D vctDirection = this.Direction;
                this.Point1 = value;
                this.Point2 = value + vctDirection;
            }
        }

        public Vector3D Direction
        {
            get { return this.Point2 - this.Point1; }
            set { this.Point2 = this.Point1 + value; }
        }
    }

    /// <summary>Cone cut off at the top, standing on Origin along Normal.</summary>
    public class TruncatedConeVisual3D : MeshElement3D
    {
        public TruncatedConeVisual3D()
        {
            this.Normal = new Vector3D(0, 0, 1);
            this.Height = 2;
            this.BaseRadius = 1;
            this.ThetaDiv = 35;
        }

        public Point3D Origin { get; set; }

        public Vector3D Normal { get; set; }

        public double Height { get; set; }

        public double BaseRadius { get; set; }

        public int ThetaDiv { get; set; }
    }

    /// <summary>Ellipsoid around a centre point.</summary>
    public class EllipsoidVisual3D : ParametricSurface3D
    {
        public EllipsoidVisual3D()
        {
            this.RadiusX = 1;
            this.RadiusY = 1;
            this.RadiusZ = 1;
        }

        public Point3D Center { get; set; }

        public double RadiusX { get; set; }

        public double RadiusY { get; set; }

        public double RadiusZ { get; set; }
    }

    /// <summary>Sphere around a centre point.</summary>
    public class SphereVisual3D : ParametricSurface3D
    {
        public SphereVisual3D()
        {
            this.Radius = 1;
        }

        public Point3D Center { get; set; }

        public double Radius { get; set; }
    }

    /// <summary>Edges of an axis aligned box.</summary>
    public class BoundingBoxVisual3D : ModelVisual3D
    {
        /// <summary>
        /// This stub draws no edges, whereas HelixToolkit builds them from BoundingBox, Diameter
        /// and Fill.
        /// </summary>
        public BoundingBoxVisual3D()
        {
            this.BoundingBox = Rect3D.Empty;
            this.Diameter = 0.1;
            this.Fill = Brushes.Yellow;
        }

        public Rect3D BoundingBox { get; set; }

        public double Diameter { get; set; }

        public Brush Fill { get; set; }
    }
}
