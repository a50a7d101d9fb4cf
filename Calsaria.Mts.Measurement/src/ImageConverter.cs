/*
 * Turns a System.Drawing.Image into a WPF BitmapImage for bindings by encoding it as PNG into a
 * memory stream and loading the bitmap from that stream; converting back always yields null.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using System.Drawing.Imaging;

namespace Calsaria.Mts.Measurement
{
    [ValueConversion(typeof(System.Drawing.Image), typeof(System.Windows.Media.ImageSource))]
    public class ImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return null;

            var image = (System.Drawing.Image)value;
            var bitmap = new BitmapImage();

            bitmap.BeginInit();

            var memoryStream = new MemoryStream();

            image.Save(memoryStream, ImageFormat.Png);
            // Save leaves the stream position at its end, so it is rewound before the bitmap reads
            // from it.
            memoryStream.Seek(0, SeekOrigin.Begin);

            bitmap.StreamSource = memoryStream;

            bitmap.EndInit();

            return bitmap;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
