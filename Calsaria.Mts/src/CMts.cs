/*
 * Holds helpers used across the program: Win32 calls that bring another instance's window forward,
 * reflection writes into attribute fields, font fitting, image and byte conversion, deep cloning
 * through binary serialization, resource-key substitution, control-tree search, inclination math,
 * resource export and a WMI hardware query. The class has no fields besides constants, so the
 * methods share no state. Most members are static; the image conversions are instance methods,
 * which ExportImageResources reaches by creating a CMts. FindFontSize and ByteArrayToImage trace
 * their errors and show them in the exception dialog, SendPipeMessage only traces them, and most
 * other methods let exceptions reach the caller.
 */
using System;
using System.IO;
using System.Reflection;
using System.ComponentModel;
using System.Resources;
using System.Collections.Generic;
using System.Threading;
using System.Diagnostics;
using Calsaria.Support;
using Calsaria.Support.Units;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;
using System.Management;
using System.Linq;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO.Pipes;
using System.Text;
using System.Collections;

namespace Calsaria.Mts
{
   [Serializable]
   public class CMts
   {
      #region API

      /// <summary>
      /// Win32 ShowWindow command values; within this class only SW_SHOWNORMAL is passed, which
      /// shows a window and restores it from minimized or maximized state.
      /// </summary>
      public const uint SW_SHOWNORMAL = 1;
      public const uint SW_SHOW = 5;
      public const uint SW_RESTORE = 9;

      [DllImport("user32.dll")]
      static extern IntPtr GetForegroundWindow();

      [DllImport("USER32.DLL")]
      public static extern bool SetForegroundWindow(IntPtr hWnd);

      [DllImport("user32.dll")]
      public static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);

      [DllImport("user32.dll")]
      public static extern bool ShowWindow(IntPtr hWnd, uint nCmdShow);

      [DllImport("user32.dll")]
      public static extern IntPtr FindWindow(string lp1, string lp2);

      #endregion

      //==========================================================================
      public static Attribute SetAttributValue(object obj,string strPropertyName,string strAttributeFieldName,Type attributeType,object objValue)
      {
         // Description Attribut setzen
         PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(obj.GetType());
         // Attributes[attributeType] gives the attribute instance held by the property descriptor;
         // the private field is written on that same instance, which is also returned. A missing
         // property or an attribute the property lacks yields null, and the next calls then throw.
         Attribute attrib = pdc[strPropertyName].Attributes[attributeType];
         FieldInfo fi = attrib.GetType().GetField(strAttributeFieldName, BindingFlags.NonPublic | BindingFlags.Instance);
         // Mono keeps the value in the backing field of the property of the same name
         if (fi == null)
            fi = attrib.GetType().GetField("<" + char.ToUpperInvariant(strAttributeFieldName[0]) + strAttributeFieldName.Substring(1) + ">k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance);
         // Example: a field name "description" that is not found directly is retried as
         // "<Description>k__BackingField"; if neither exists, fi is null and SetValue throws.
         fi.SetValue(attrib,objValue);

         return attrib;
      }
      //--------------------------------------------------------------------------
      public static Font FindFontSize(string strText, System.Drawing.SizeF szControlSize, Font fntPreferedFont)
      {
         try
         {
            // Empty text has no size to fit, so the preferred font is returned unchanged.
            if (strText == "")
            {
               return fntPreferedFont;
            }
            

            // Bounding Box der Schriftart ermitteln
            System.Drawing.SizeF szFontBB = TextRenderer.MeasureText(strText, fntPreferedFont);

            // Verhältnis Schrift zu Control hoch und breite ermitteln
            float fltH2FntH = szControlSize.Height / szFontBB.Height;
            // A ratio above 1 means the control has room for a larger font, and a ratio below 1
            // means the text must shrink.
            float fltB2FntB = szControlSize.Width / szFontBB.Width;

            // welches größer/kleiner
            float fltMin = fltH2FntH < fltB2FntB ? fltH2FntH : fltB2FntB;

            // The smaller ratio makes the text fit both ways, less a 5% margin. Example: a 10pt
            // font measuring 50x10 in a 200x20 control gives ratios 4 and 2, so 10 * 2 * 0.95 =
            // 19pt.
            float fltNewSize = fntPreferedFont.Size * fltMin * 0.95f;
            // A control with zero height or width gives size 0; returning the preferred font
            // avoids the Font constructor's exception for a size that is not positive.
            if (fltNewSize <= 0)
            {
               return fntPreferedFont;
            }
            else
            {
               FontFamily ff = fntPreferedFont.FontFamily;
               float fltEmSize = fltNewSize;
               FontStyle fs = fntPreferedFont.Style;
               return new Font(ff, fltEmSize, fs);
            }


         }
         catch (Exception ex)
         {
            // At design time the error is neither traced nor shown, and the preferred font is
            // simply returned.
            if (LicenseManager.UsageMode != LicenseUsageMode.Designtime)
            {
               ErrorEventArguments args = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
               CTrace.TraceException(null, args);
               CException.ShowException(args);
            }
            return fntPreferedFont;
         }
      }
      //--------------------------------------------------------------------------
      public Image ByteArrayToImage(byte[] bytArrImage)
      {
         // Null and empty arrays both give null without raising an error.
         if (bytArrImage == null)
         {
            return null;
         }

         if (bytArrImage.Length == 0)
         {
            return null;
         }

         try
         {
            MemoryStream stream = new MemoryStream(bytArrImage);
            // Image.FromStream reads from the stream; the pixels are copied so the stream can be closed.
            Image returnImage;
            using (Image imgFromStream = Image.FromStream(stream))
            {
               returnImage = new Bitmap(imgFromStream);
            }
            stream.Close();
            stream.Dispose();
            return returnImage;
         }
         catch (Exception ex)
         {
            // Bytes that cannot be read as an image end up here: the error is traced, shown in the
            // modal exception dialog, and null is returned.
            ErrorEventArguments args = new ErrorEventArguments(System.Reflection.MethodBase.GetCurrentMethod(), ex);
            CTrace.TraceException(ex, args);
            CException.ShowException(args);
            return null;
         }
      }
      //--------------------------------------------------------------------------
      public byte[] ImageToByteArray(Image img)
      {
         if (img == null)
         {
            return null;
         }
         else
         {
            MemoryStream stream = new MemoryStream();
            // The image is always encoded as PNG, whatever format it was loaded from, and
            // ByteArrayToImage can read it back.
            img.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
            byte[] thebytearray = stream.ToArray();
            stream.Close();
            stream.Dispose();
            stream = null;
            return thebytearray;
         }
      }

      #region Deep Copy
      //-------------------------------------------------------------------------
      public static T Clone<T>(T source)
      {
         // Only T itself is checked here; every object reachable from source must also be
         // serializable, or Serialize throws.
         if (!typeof(T).IsSerializable)
         {
            throw new ArgumentException("The type must be serializable.", "source");
         }

         // Don't serialize a null object, simply return the default for that object
         if (Object.ReferenceEquals(source, null))
         {
            return default(T);
         }

         IFormatter formatter = new BinaryFormatter();
         Stream stream = new MemoryStream();
         using (stream)
         {
            formatter.Serialize(stream, source);
            // Rewinding is needed because Serialize leaves the stream position at the end.
            // Deserialize then builds a new object graph that shares no references with source.
            stream.Seek(0, SeekOrigin.Begin);
            return (T)formatter.Deserialize(stream);
         }
      }
      #endregion
      //--------------------------------------------------------------------------
      public static bool IsApplicationRunning(string strApplicationName)
      {
         List<Process> lstProcess = System.Diagnostics.Process.GetProcessesByName(strApplicationName).ToList();
         // More than one match is taken to mean another instance besides the current one. The
         // current process is then removed, so lstProcess[0] is another instance.
         if (lstProcess.Count > 1)
         {
            // Find others as this
            lstProcess = lstProcess.FindAll(p => p.Id != System.Diagnostics.Process.GetCurrentProcess().Id);

            // Bring window to front
            CMts.ShowWindow(lstProcess[0].MainWindowHandle, CMts.SW_SHOWNORMAL);
            // ShowWindow first restores a minimized window, and this call then brings it to the
            // foreground.
            CMts.SetForegroundWindow(lstProcess[0].MainWindowHandle);

            // Trace
            CTrace.TraceWarning("Application is already running!"+lstProcess.Count.ToString());
            return true;
         }
         else
         {
            return false;
         }
      }
      //--------------------------------------------------------------------------
      static void SendPipeMessage()
      {
         try
         {
            NamedPipeClientStream pipeStream = new NamedPipeClientStream("calsariaSolid_pipe");
            StreamWriter sw = new StreamWriter(pipeStream);
            // Connect has no timeout and waits until a server with this pipe name is listening.
            pipeStream.Connect();

            // Writes the text form of the message value and flushes it, then waits until the
            // server has read it before the streams are closed.
            sw.WriteLine(enmPipeMessage.pmSetWindowStateNormal);
            sw.Flush();
            pipeStream.WaitForPipeDrain();

            // Close streams
            sw.Close();
            sw.Dispose();
            pipeStream.Close();
            pipeStream.Dispose();
         }
         catch (Exception ex)
         {
            ErrorEventArguments args = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
            CTrace.TraceException(null, args);
         }
      }
      //--------------------------------------------------------------------------
      /// <summary>
      /// Method for translating a scripted value into a wanted string using resources
      /// </summary>
      public static string TranslateScriptedValue(ResourceManager rm, string strText)
      {
         // Only the first "[%" and the first "%]" are used, so a text with several keys gets one
         // replaced. The first "%]" must come after the first "[%", or Substring throws.
         if (strText.Contains("[%") && strText.Contains("%]"))
         {
            int intStart = strText.IndexOf("[%");
            int intEnd = strText.IndexOf("%]");
            // Example: "Max [%Speed%] km/h" gives the key "[%Speed%]" and the lookup name "Speed".
            // If that resource holds "Speed limit", the result is "Max Speed limit km/h"; with no
            // such resource the text is returned as it was.
            string strResourceKey = strText.Substring(intStart, intEnd - intStart + 2);
            string strResourceKeyWithoutSkript = strResourceKey.Replace("[%", "").Replace("%]", "");

            // Get text from resource strings
            strText = rm.GetString(strResourceKeyWithoutSkript) == null ? strText : strText.Replace(strResourceKey, rm.GetString(strResourceKeyWithoutSkript));
         }

         return strText;
      }
      //--------------------------------------------------------------------------
      public static IEnumerable<Control> GetAllControlsOfType(Control control, Type type)
      {
         var controls = control.Controls.Cast<Control>();

         // Recurses into every child first, then adds the direct children, and keeps only controls
         // whose exact type equals type, so subclasses are not matched. The sequence is lazy and
         // walks the tree only when enumerated.
         return controls.SelectMany(ctrl => GetAllControlsOfType(ctrl, type))
                                   .Concat(controls)
                                   .Where(c => c.GetType() == type);
      }
      //--------------------------------------------------------------------------
      public static double CalculateCompoundInclination(double dblInclinationX, double dblInclinationY, double dblInclinationZ)
      {
         // http://nptel.ac.in/courses/112104060/Module%207/TUT%203.pdf
         double dblCosX = Math.Cos(dblInclinationX);
         // The inclinations go straight into Math.Cos and Math.Sin, so they are taken in radians.
         double dblCosY = Math.Cos(dblInclinationY);
         double dblCosZ = Math.Cos(dblInclinationZ);

         double dblSinX = Math.Sin(dblInclinationX);
         double dblSinY = Math.Sin(dblInclinationY);

         // Example: with all three inputs 0 the acos argument is 1*0*0 - 1*1 = -1, so acos gives
         // π. The angle is then the converted 180 degrees minus π, which is 0 when Angle.Value is
         // in radians.
         double dblResultingInclination = Angle.FromDegrees(180).Value - Math.Acos((dblCosZ * dblSinX * dblSinY) - (dblCosX * dblCosY));

         // Returns the tangent of the resulting angle, not the angle itself.
         return Math.Tan(dblResultingInclination);
      }
      //--------------------------------------------------------------------------
      public static void ExportImageResources(ResourceManager rm, string strFileName)
      {
         // Resources come from the current culture with parent fallback, and the set is loaded if
         // it is not loaded yet.
         ResourceSet resourceSet = rm.GetResourceSet(Thread.CurrentThread.CurrentCulture, true, true);
         IDictionaryEnumerator resourceEnumerator = resourceSet.GetEnumerator();

         var hexFile = new StreamWriter(strFileName);
         // An instance is needed only because ImageToByteArray is not static.
         CMts mts = new CMts();
         while (resourceEnumerator.MoveNext())
         {
            if (resourceEnumerator.Entry.Value is Image)
            {
               // Each image produces two lines: its resource key, then its PNG bytes as uppercase
               // hex with no separators, so bytes 0A FF become "0AFF".
               hexFile.WriteLine(resourceEnumerator.Entry.Key);
               hexFile.WriteLine(BitConverter.ToString(mts.ImageToByteArray((Image)resourceEnumerator.Entry.Value)).Replace("-", ""));
            }
         }
         hexFile.Close();
         hexFile.Dispose();
         hexFile = null;
      }
      //--------------------------------------------------------------------------
      public static List<string> GetFileResourceNames(ResourceManager rm)
      {
         ResourceSet resourceSet = rm.GetResourceSet(Thread.CurrentThread.CurrentCulture, true, true);
         IDictionaryEnumerator resourceEnumerator = resourceSet.GetEnumerator();

         List<string> lstAllFonts = new List<string>();

         while (resourceEnumerator.MoveNext())
         {
            if (resourceEnumerator.Entry.Value is string)
            {
               lstAllFonts.Add(resourceEnumerator.Key.ToString());
            }
         }

         // Only keys of string-valued resources are collected, sorted with the default string
         // comparer, which follows the current culture.
         lstAllFonts.Sort();
         return lstAllFonts;
      }
      //--------------------------------------------------------------------------
      public static bool IsProcessRunning(string strProcessName)
      {
         Process[] ps = Process.GetProcessesByName(strProcessName);

         // The current process counts too, so asking for the caller's own process name gives true.
         return ps.Length>0 ? true : false;
      }
      //--------------------------------------------------------------------------
      /// <summary>
      /// Checks for equality among <paramref name="dblValue1" /> and <paramref name="dblValue2" />, 
      /// with the specified <paramref name="dblVariance" />.
      /// </summary>
      /// <param name="dblValue1">The first value.</param>
      /// <param name="dblValue2">The second value.</param>
      /// <param name="dblVariance">The variance.</param>
      public static bool Equals(double dblValue1, double dblValue2, double dblVariance)
      {
         // CurrencyDecimalSeparator
         string strDecSep = System.Globalization.NumberFormatInfo.CurrentInfo.CurrencyDecimalSeparator;

         // Round to least significant digit
         string[] strParts = (dblVariance.ToString("0.###############", System.Globalization.CultureInfo.InvariantCulture)).Split(new string[] { strDecSep, ",", "." }, StringSplitOptions.None);
         // nDigits is the number of decimals the variance is written with, capped at 15. Example:
         // variance 0.01 gives 2, so 1.004 and 1.0 differ by 0.004, which rounds to 0.00 and
         // compares equal. A whole variance such as 2 gives 0, and the difference is rounded to an
         // integer.
         var nDigits = strParts.Length > 1 ? Math.Min(strParts[1].Length, 15) : 0;
         return (Math.Round(Math.Abs(dblValue1 - dblValue2), nDigits) <= dblVariance);
      }
      //--------------------------------------------------------------------------
      /// <summary>
      /// To find the resulting angle for a given x and y angle with rotation
      /// </summary>
      public static double GetResultingAngle(double dblAngleX, double dblAngleY, double dblRotationAngle)
      {
         // Umrechnung von Degree to Rad
         dblRotationAngle = Calsaria.Support.Units.Angle.FromDegrees(dblRotationAngle).Value;

         // Funktionswert für Neigung im Ziel im Bezug auf Radlenkungswinkel
         return Math.Atan(Math.Sin(dblRotationAngle) * Math.Tan(dblAngleY) + Math.Cos(dblRotationAngle) * Math.Sin(dblAngleX) / Math.Cos(dblAngleX));
      }
      //----------------------------------------------------------------
      public static string GetHardwareManufacturerAndModel()
      {
         ManagementClass mc;
         try
         {
            // Systems without WMI throw one of the two caught types here and get an empty string.
            mc = new ManagementClass("Win32_ComputerSystem");
         }
         catch (Exception ex) when (ex is NotImplementedException || ex is PlatformNotSupportedException)
         {
            // no WMI on this system: the hardware is unknown
            return "";
         }
         ManagementObjectCollection moc = mc.GetInstances();
         if (moc.Count > 0)
         {
            // Only the first instance is read, giving "Manufacturer;Model"; with no instances the
            // result is an empty string.
            foreach (ManagementObject mo in moc.OfType<ManagementObject>())
            {
               // Einfach den ersten auslesen
               string strManufacturer = mo["Manufacturer"].ToString();
               string strModel = mo["Model"].ToString();

               return strManufacturer + ";" + strModel;
            }
            return "";
         }
         else
         {
            return "";
         }
      }
      //--------------------------------------------------------------------------
   }// End of CMts
}
