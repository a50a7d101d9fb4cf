// Stand-in for HelixToolkit.Wpf base visuals (RenderingModelVisual3D, ScreenSpaceVisual3D, MeshElement3D): properties only, drawing nothing.
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace HelixToolkit.Wpf
{
    /// <summary>Registers the dependency properties of the stand-in visuals.</summary>
    internal static class Dp
    {
        public static DependencyProperty Register<TOwner, TValue>(string strName, TValue objDefault)
        {
            return DependencyProperty.Register(strName, typeof(TValue), typeof(TOwner), new PropertyMetadata(objDefault));
        }
    }

    /// <summary>A model visual that would render itself on each frame; here it renders nothing.</summary>
    public abstract class RenderingModelVisual3D : ModelVisual3D
    {
    }

    /// <summary>Visual drawn in screen space (lines, points); keeps its points, colour and thickness.</summary>
    public abstract class ScreenSpaceVisual3D : RenderingModelVisual3D
    {
        protected ScreenSpaceVisual3D()
        {
            this.Color = Colors.Black;
            this.Points = new Point3DCollection();
        }

        public Color Color { get; set; }

        public double DepthOffset { get; set; }

        public Point3DCollection Points { get; set; }
    }

    /// <summary>Visual built from a mesh with front and back material; the mesh is left empty.</summary>
    public abstract class MeshElement3D : ModelVisual3D
    {
        private Brush bshFill;

        protected MeshElement3D()
        {
            this.Content = new GeometryModel3D(new MeshGeometry3D(), null);
            this.Visible = true;
        }

        public Material Material
        {
            get { return this.Model.Material; }
            set { this.Model.Material = value; }
        }

        public Material BackMaterial
        {
            get { return this.Model.BackMaterial; }
            set { this.Model.BackMaterial = value; }
        }

        /// <summary>Setting the fill sets the material to a diffuse material of that brush.</summary>
        public Brush Fill
        {
            get { return this.bshFill; }
            set
            {
                this.bshFill = value;
                this.Material = value == null ? null : new DiffuseMaterial(value);
            }
        }

        public bool Visible { get; set; }

        private GeometryModel3D Model
        {
            get { return (GeometryModel3D)this.Content; }
        }
    }

    /// <summary>Mesh element of a parametric surface (sphere, ellipsoid).</summary>
    public abstract class ParametricSurface3D : MeshElement3D
    {
    }
}
