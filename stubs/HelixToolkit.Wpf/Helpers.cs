// Stand-in for HelixToolkit.Wpf helpers (TextCreator, Viewport3DHelper, BitmapExporter, AttachedProperties): types and members only.
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace HelixToolkit.Wpf
{
    /// <summary>Creates text models.</summary>
    public static class TextCreator
    {
        /// <summary>A text label model with the text brush as material; its mesh stays empty here.</summary>
        public static GeometryModel3D CreateTextLabelModel3D(string strText, Brush bshTextColor, bool blnIsDoubleSided, double dblHeight, Point3D ptCenter, Vector3D vctTextDirection, Vector3D vctUpDirection)
        {
            Material objMaterial = new DiffuseMaterial(bshTextColor);
            GeometryModel3D objModel = new GeometryModel3D(new MeshGeometry3D(), objMaterial);
            if (blnIsDoubleSided)
                objModel.BackMaterial = objMaterial;
            return objModel;
        }
    }

    /// <summary>Image formats of the bitmap export.</summary>
    public class BitmapExporter
    {
        public enum OutputFormat
        {
            Png
        }
    }

    /// <summary>Viewport helpers.</summary>
    public static class Viewport3DHelper
    {
        /// <summary>Nothing is rendered here, so the image written is a blank one of the viewport's size in the background colour.</summary>
        public static void SaveBitmap(Viewport3D objViewport, Stream stmTarget, Brush bshBackground, int intOverSamplingMultiplier, BitmapExporter.OutputFormat enmFormat)
        {
            int intWidth = Math.Max(1, (int)objViewport.ActualWidth) * Math.Max(1, intOverSamplingMultiplier);
            int intHeight = Math.Max(1, (int)objViewport.ActualHeight) * Math.Max(1, intOverSamplingMultiplier);
            DrawingVisual objVisual = new DrawingVisual();
            using (DrawingContext objContext = objVisual.RenderOpen())
                objContext.DrawRectangle(bshBackground, null, new Rect(0, 0, intWidth, intHeight));
            System.Windows.Media.Imaging.RenderTargetBitmap objBitmap = new System.Windows.Media.Imaging.RenderTargetBitmap(intWidth, intHeight, 96, 96, PixelFormats.Pbgra32);
            objBitmap.Render(objVisual);
            System.Windows.Media.Imaging.BitmapEncoder objEncoder = new System.Windows.Media.Imaging.PngBitmapEncoder();
            objEncoder.Frames.Add(System.Windows.Media.Imaging.BitmapFrame.Create(objBitmap));
            objEncoder.Save(stmTarget);
        }
    }

    /// <summary>Attached name of 3D objects.</summary>
    public static class AttachedProperties
    {
        private static readonly DependencyProperty NameProperty = DependencyProperty.RegisterAttached("Name", typeof(string), typeof(AttachedProperties), new PropertyMetadata(null));

        public static void SetName(this DependencyObject objTarget, string strName)
        {
            objTarget.SetValue(NameProperty, strName);
        }

        public static string GetName(this DependencyObject objTarget)
        {
            return (string)objTarget.GetValue(NameProperty);
        }
    }
}
