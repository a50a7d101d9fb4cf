// Runtime stand-in for WPF's PresentationCore (not served under Mono): only the 3D visual base
// types whose subclasses (the HelixToolkit stand-in) the measurement keeps in fields. They draw
// nothing.
using System.Reflection;

[assembly: AssemblyVersion("4.0.0.0")]
[assembly: AssemblyFileVersion("4.0.0.0")]

namespace System.Windows.Media.Media3D
{
    public abstract class Visual3D : System.Windows.DependencyObject
    {
    }

    public class ModelVisual3D : Visual3D
    {
    }

    public struct Vector3D
    {
        private double dblX, dblY, dblZ;

        public Vector3D(double x, double y, double z) { dblX = x; dblY = y; dblZ = z; }

        public double X { get { return dblX; } set { dblX = value; } }
        public double Y { get { return dblY; } set { dblY = value; } }
        public double Z { get { return dblZ; } set { dblZ = value; } }
        public double Length { get { return Math.Sqrt(dblX * dblX + dblY * dblY + dblZ * dblZ); } }
    }

    public struct Point3D
    {
        private double dblX, dblY, dblZ;

        public Point3D(double x, double y, double z) { dblX = x; dblY = y; dblZ = z; }

        public double X { get { return dblX; } set { dblX = value; } }
        public double Y { get { return dblY; } set { dblY = value; } }
        public double Z { get { return dblZ; } set { dblZ = value; } }
    }
}
