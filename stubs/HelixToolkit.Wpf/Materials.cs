// Stand-in for HelixToolkit.Wpf.Materials (ready-made materials): diffuse materials of the named colours.
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace HelixToolkit.Wpf
{
    /// <summary>Diffuse materials of plain colours.</summary>
    public static class Materials
    {
        public static readonly Material Black = CreateMaterial(Brushes.Black);
        public static readonly Material Green = CreateMaterial(Brushes.Green);
        public static readonly Material LightGray = CreateMaterial(Brushes.LightGray);

        private static Material CreateMaterial(Brush bshColor)
        {
            DiffuseMaterial objMaterial = new DiffuseMaterial(bshColor);
            objMaterial.Freeze();
            return objMaterial;
        }
    }
}
