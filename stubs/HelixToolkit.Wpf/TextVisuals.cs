// Stand-in for HelixToolkit.Wpf line and text visuals (LinesVisual3D, TextVisual3D, BillboardTextVisual3D): properties only, drawing nothing.
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace HelixToolkit.Wpf
{
    /// <summary>Line segments given as pairs of points in Points.</summary>
    public class LinesVisual3D : ScreenSpaceVisual3D
    {
        public double Thickness { get; set; } = 1.0;
    }

    /// <summary>Text lying in the 3D world at Position, along TextDirection with UpDirection as up.</summary>
    public class TextVisual3D : ModelVisual3D
    {
        // the brushes are dependency properties: a subclass follows their changes in OnPropertyChanged
        public static readonly DependencyProperty ForegroundProperty = Dp.Register<TextVisual3D, Brush>("Foreground", Brushes.Black);
        public static readonly DependencyProperty BackgroundProperty = Dp.Register<TextVisual3D, Brush>("Background", null);
        public static readonly DependencyProperty BorderBrushProperty = Dp.Register<TextVisual3D, Brush>("BorderBrush", null);

        public string Text { get; set; }

        public Point3D Position { get; set; }

        public double Height { get; set; } = 11.0;

        public Brush Foreground { get { return (Brush)this.GetValue(ForegroundProperty); } set { this.SetValue(ForegroundProperty, value); } }

        public Brush Background { get { return (Brush)this.GetValue(BackgroundProperty); } set { this.SetValue(BackgroundProperty, value); } }

        public Brush BorderBrush { get { return (Brush)this.GetValue(BorderBrushProperty); } set { this.SetValue(BorderBrushProperty, value); } }

        public Thickness BorderThickness { get; set; } = new Thickness(1);

        public Thickness Padding { get; set; }

        public FontFamily FontFamily { get; set; }

        public FontWeight FontWeight { get; set; } = FontWeights.Normal;

        public Vector3D TextDirection { get; set; } = new Vector3D(1, 0, 0);

        public Vector3D UpDirection { get; set; } = new Vector3D(0, 0, 1);

        public HorizontalAlignment HorizontalAlignment { get; set; } = HorizontalAlignment.Center;

        public VerticalAlignment VerticalAlignment { get; set; } = VerticalAlignment.Center;

        public bool IsDoubleSided { get; set; } = true;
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
        public string Text { get; set; }

        public Point3D Position { get; set; }

        public MaterialType MaterialType { get; set; } = MaterialType.Emissive;

        public double FontSize { get; set; }

        public FontFamily FontFamily { get; set; }

        public FontWeight FontWeight { get; set; } = FontWeights.Normal;

        public Brush Foreground { get; set; } = Brushes.Black;

        public Brush Background { get; set; }

        public Brush BorderBrush { get; set; }

        public Thickness BorderThickness { get; set; } = new Thickness(1);

        public Thickness Padding { get; set; }

        public double DepthOffset { get; set; }

        public HorizontalAlignment HorizontalAlignment { get; set; } = HorizontalAlignment.Center;

        public VerticalAlignment VerticalAlignment { get; set; } = VerticalAlignment.Center;
    }
}
