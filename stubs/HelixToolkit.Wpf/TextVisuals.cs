// Stand-in for HelixToolkit.Wpf line and text visuals (LinesVisual3D, TextVisual3D, BillboardTextVisual3D): properties only, drawing nothing.
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace HelixToolkit.Wpf
{
    /// <summary>Line segments given as pairs of points in Points.</summary>
    public class LinesVisual3D : ScreenSpaceVisual3D
    {
        public static readonly DependencyProperty ThicknessProperty = Dp.Register<LinesVisual3D, double>("Thickness", 1.0);

        public double Thickness
        {
            get { return (double)this.GetValue(ThicknessProperty); }
            set { this.SetValue(ThicknessProperty, value); }
        }
    }

    /// <summary>Text lying in the 3D world at Position, along TextDirection with UpDirection as up.</summary>
    public class TextVisual3D : ModelVisual3D
    {
        public static readonly DependencyProperty TextProperty = Dp.Register<TextVisual3D, string>("Text", null);
        public static readonly DependencyProperty PositionProperty = Dp.Register<TextVisual3D, Point3D>("Position", new Point3D());
        public static readonly DependencyProperty HeightProperty = Dp.Register<TextVisual3D, double>("Height", 11.0);
        public static readonly DependencyProperty ForegroundProperty = Dp.Register<TextVisual3D, Brush>("Foreground", Brushes.Black);
        public static readonly DependencyProperty BackgroundProperty = Dp.Register<TextVisual3D, Brush>("Background", null);
        public static readonly DependencyProperty BorderBrushProperty = Dp.Register<TextVisual3D, Brush>("BorderBrush", null);
        public static readonly DependencyProperty BorderThicknessProperty = Dp.Register<TextVisual3D, Thickness>("BorderThickness", new Thickness(1));
        public static readonly DependencyProperty PaddingProperty = Dp.Register<TextVisual3D, Thickness>("Padding", new Thickness(0));
        public static readonly DependencyProperty FontFamilyProperty = Dp.Register<TextVisual3D, FontFamily>("FontFamily", null);
        public static readonly DependencyProperty FontWeightProperty = Dp.Register<TextVisual3D, FontWeight>("FontWeight", FontWeights.Normal);
        public static readonly DependencyProperty TextDirectionProperty = Dp.Register<TextVisual3D, Vector3D>("TextDirection", new Vector3D(1, 0, 0));
        public static readonly DependencyProperty UpDirectionProperty = Dp.Register<TextVisual3D, Vector3D>("UpDirection", new Vector3D(0, 0, 1));
        public static readonly DependencyProperty HorizontalAlignmentProperty = Dp.Register<TextVisual3D, HorizontalAlignment>("HorizontalAlignment", HorizontalAlignment.Center);
        public static readonly DependencyProperty VerticalAlignmentProperty = Dp.Register<TextVisual3D, VerticalAlignment>("VerticalAlignment", VerticalAlignment.Center);
        public static readonly DependencyProperty IsDoubleSidedProperty = Dp.Register<TextVisual3D, bool>("IsDoubleSided", true);

        public string Text { get { return (string)this.GetValue(TextProperty); } set { this.SetValue(TextProperty, value); } }

        public Point3D Position { get { return (Point3D)this.GetValue(PositionProperty); } set { this.SetValue(PositionProperty, value); } }

        public double Height { get { return (double)this.GetValue(HeightProperty); } set { this.SetValue(HeightProperty, value); } }

        public Brush Foreground { get { return (Brush)this.GetValue(ForegroundProperty); } set { this.SetValue(ForegroundProperty, value); } }

        public Brush Background { get { return (Brush)this.GetValue(BackgroundProperty); } set { this.SetValue(BackgroundProperty, value); } }

        public Brush BorderBrush { get { return (Brush)this.GetValue(BorderBrushProperty); } set { this.SetValue(BorderBrushProperty, value); } }

        public Thickness BorderThickness { get { return (Thickness)this.GetValue(BorderThicknessProperty); } set { this.SetValue(BorderThicknessProperty, value); } }

        public Thickness Padding { get { return (Thickness)this.GetValue(PaddingProperty); } set { this.SetValue(PaddingProperty, value); } }

        public FontFamily FontFamily { get { return (FontFamily)this.GetValue(FontFamilyProperty); } set { this.SetValue(FontFamilyProperty, value); } }

        public FontWeight FontWeight { get { return (FontWeight)this.GetValue(FontWeightProperty); } set { this.SetValue(FontWeightProperty, value); } }

        public Vector3D TextDirection { get { return (Vector3D)this.GetValue(TextDirectionProperty); } set { this.SetValue(TextDirectionProperty, value); } }

        public Vector3D UpDirection { get { return (Vector3D)this.GetValue(UpDirectionProperty); } set { this.SetValue(UpDirectionProperty, value); } }

        public HorizontalAlignment HorizontalAlignment { get { return (HorizontalAlignment)this.GetValue(HorizontalAlignmentProperty); } set { this.SetValue(HorizontalAlignmentProperty, value); } }

        public VerticalAlignment VerticalAlignment { get { return (VerticalAlignment)this.GetValue(VerticalAlignmentProperty); } set { this.SetValue(VerticalAlignmentProperty, value); } }

        public bool IsDoubleSided { get { return (bool)this.GetValue(IsDoubleSidedProperty); } set { this.SetValue(IsDoubleSidedProperty, value); } }
    }

    /// <summary>How a billboard's material is made from its brush.</summary>
    public enum MaterialType
    {
        Diffuse,
        Emissive
    }

    /// <summary>Text that always faces the camera, anchored at Position.</summary>
    public class BillboardTextVisual3D : RenderingModelVisual3D
    {
        public static readonly DependencyProperty TextProperty = Dp.Register<BillboardTextVisual3D, string>("Text", null);
        public static readonly DependencyProperty PositionProperty = Dp.Register<BillboardTextVisual3D, Point3D>("Position", new Point3D());
        public static readonly DependencyProperty FontSizeProperty = Dp.Register<BillboardTextVisual3D, double>("FontSize", 0.0);
        public static readonly DependencyProperty FontFamilyProperty = Dp.Register<BillboardTextVisual3D, FontFamily>("FontFamily", null);
        public static readonly DependencyProperty FontWeightProperty = Dp.Register<BillboardTextVisual3D, FontWeight>("FontWeight", FontWeights.Normal);
        public static readonly DependencyProperty ForegroundProperty = Dp.Register<BillboardTextVisual3D, Brush>("Foreground", Brushes.Black);
        public static readonly DependencyProperty BackgroundProperty = Dp.Register<BillboardTextVisual3D, Brush>("Background", null);
        public static readonly DependencyProperty BorderBrushProperty = Dp.Register<BillboardTextVisual3D, Brush>("BorderBrush", null);
        public static readonly DependencyProperty BorderThicknessProperty = Dp.Register<BillboardTextVisual3D, Thickness>("BorderThickness", new Thickness(1));
        public static readonly DependencyProperty PaddingProperty = Dp.Register<BillboardTextVisual3D, Thickness>("Padding", new Thickness(0));
        public static readonly DependencyProperty DepthOffsetProperty = Dp.Register<BillboardTextVisual3D, double>("DepthOffset", 0.0);
        public static readonly DependencyProperty HorizontalAlignmentProperty = Dp.Register<BillboardTextVisual3D, HorizontalAlignment>("HorizontalAlignment", HorizontalAlignment.Center);
        public static readonly DependencyProperty VerticalAlignmentProperty = Dp.Register<BillboardTextVisual3D, VerticalAlignment>("VerticalAlignment", VerticalAlignment.Center);
        public static readonly DependencyProperty MaterialTypeProperty = Dp.Register<BillboardTextVisual3D, MaterialType>("MaterialType", MaterialType.Emissive);

        public string Text { get { return (string)this.GetValue(TextProperty); } set { this.SetValue(TextProperty, value); } }

        public Point3D Position { get { return (Point3D)this.GetValue(PositionProperty); } set { this.SetValue(PositionProperty, value); } }

        public MaterialType MaterialType { get { return (MaterialType)this.GetValue(MaterialTypeProperty); } set { this.SetValue(MaterialTypeProperty, value); } }

        public double FontSize { get { return (double)this.GetValue(FontSizeProperty); } set { this.SetValue(FontSizeProperty, value); } }

        public FontFamily FontFamily { get { return (FontFamily)this.GetValue(FontFamilyProperty); } set { this.SetValue(FontFamilyProperty, value); } }

        public FontWeight FontWeight { get { return (FontWeight)this.GetValue(FontWeightProperty); } set { this.SetValue(FontWeightProperty, value); } }

        public Brush Foreground { get { return (Brush)this.GetValue(ForegroundProperty); } set { this.SetValue(ForegroundProperty, value); } }

        public Brush Background { get { return (Brush)this.GetValue(BackgroundProperty); } set { this.SetValue(BackgroundProperty, value); } }

        public Brush BorderBrush { get { return (Brush)this.GetValue(BorderBrushProperty); } set { this.SetValue(BorderBrushProperty, value); } }

        public Thickness BorderThickness { get { return (Thickness)this.GetValue(BorderThicknessProperty); } set { this.SetValue(BorderThicknessProperty, value); } }

        public Thickness Padding { get { return (Thickness)this.GetValue(PaddingProperty); } set { this.SetValue(PaddingProperty, value); } }

        public double DepthOffset { get { return (double)this.GetValue(DepthOffsetProperty); } set { this.SetValue(DepthOffsetProperty, value); } }

        public HorizontalAlignment HorizontalAlignment { get { return (HorizontalAlignment)this.GetValue(HorizontalAlignmentProperty); } set { this.SetValue(HorizontalAlignmentProperty, value); } }

        public VerticalAlignment VerticalAlignment { get { return (VerticalAlignment)this.GetValue(VerticalAlignmentProperty); } set { this.SetValue(VerticalAlignmentProperty, value); } }
    }
}
