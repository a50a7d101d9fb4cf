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
        public static readonly DependencyProperty ColorProperty = Dp.Register<ScreenSpaceVisual3D, Color>("Color", Colors.Black);
        public static readonly DependencyProperty DepthOffsetProperty = Dp.Register<ScreenSpaceVisual3D, double>("DepthOffset", 0.0);
        public static readonly DependencyProperty PointsProperty = Dp.Register<ScreenSpaceVisual3D, Point3DCollection>("Points", null);

        protected ScreenSpaceVisual3D()
        {
            this.Points = new Point3DCollection();
        }

        public Color Color
        {
            get { return (Color)this.GetValue(ColorProperty); }
            set { this.SetValue(ColorProperty, value); }
        }

        public double DepthOffset
        {
            get { return (double)this.GetValue(DepthOffsetProperty); }
            set { this.SetValue(DepthOffsetProperty, value); }
        }

        public Point3DCollection Points
        {
            get { return (Point3DCollection)this.GetValue(PointsProperty); }
            set { this.SetValue(PointsProperty, value); }
        }
    }

    /// <summary>Visual built from a mesh with front and back material; the mesh is left empty.</summary>
    public abstract class MeshElement3D : ModelVisual3D
    {
        public static readonly DependencyProperty MaterialProperty = Dp.Register<MeshElement3D, Material>("Material", null);
        public static readonly DependencyProperty BackMaterialProperty = Dp.Register<MeshElement3D, Material>("BackMaterial", null);
        public static readonly DependencyProperty FillProperty = Dp.Register<MeshElement3D, Brush>("Fill", null);
        public static readonly DependencyProperty VisibleProperty = Dp.Register<MeshElement3D, bool>("Visible", true);

        protected MeshElement3D()
        {
            this.Content = new GeometryModel3D(new MeshGeometry3D(), null);
        }

        public Material Material
        {
            get { return (Material)this.GetValue(MaterialProperty); }
            set { this.SetValue(MaterialProperty, value); this.Model.Material = value; }
        }

        public Material BackMaterial
        {
            get { return (Material)this.GetValue(BackMaterialProperty); }
            set { this.SetValue(BackMaterialProperty, value); this.Model.BackMaterial = value; }
        }

        /// <summary>Setting the fill sets the material to a diffuse material of that brush.</summary>
        public Brush Fill
        {
            get { return (Brush)this.GetValue(FillProperty); }
            set
            {
                this.SetValue(FillProperty, value);
                this.Material = value == null ? null : new DiffuseMaterial(value);
            }
        }

        public bool Visible
        {
            get { return (bool)this.GetValue(VisibleProperty); }
            set { this.SetValue(VisibleProperty, value); }
        }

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
