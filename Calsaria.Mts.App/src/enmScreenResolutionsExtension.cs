/*
 * Provides two extension methods on enmScreenResolutions, and neither reads the value it is called
 * on. IsXGA returns a constant. GetResolution asks Windows Forms for the primary monitor's bounds
 * and converts an exact pixel size into an enumeration member. Callers can therefore call
 * GetResolution on any member, for example default(enmScreenResolutions), and still get the
 * current display. Nothing is cached. Each call reads the screen again, so a resolution change
 * made while the program runs shows up on the next call.
 */
using System;
using System.Windows.Forms;

namespace Calsaria.Mts.App
{
    /// <summary>
    /// GetResolution compares Screen.PrimaryScreen.Bounds to 27 fixed rectangles, each placed at
    /// origin (0,0). Rectangle.Equals matches only when X, Y, Width and Height are all equal. No
    /// two branches use the same width and height, so the order of the checks never changes the
    /// result. The first match returns. For example, a 1920 by 1080 primary screen gives
    /// Screen_1920_1080_HD. The same panel turned to portrait reports 1080 by 1920, which matches
    /// no branch. A size missing from the list, such as 3840 by 2160, also matches nothing. Both of
    /// these cases fall through to Screen_unknown.
    /// </summary>
    public static class enmScreenResolutionsExtension
    {
        /// <summary>
        /// Ist der zugewiesene Wert XGA?
        /// </summary>
        /// <param name="screenResolution">enmScreenResolutions</param>
        /// <returns>True or false</returns>
        public static bool IsXGA(this enmScreenResolutions screenResolution)
        {
            // This returns false for every input, Screen_1024_768_XGA and Screen_1152_864_XGA_plus
            // included, because no comparison is made. Code that branches on IsXGA therefore
            // always takes its non-XGA path. To tell whether the current display is XGA, callers
            // have to compare the result of GetResolution themselves. Changing this body to test
            // the receiver would change behaviour for every existing caller at once, so check each
            // caller's non-XGA branch before making such a change.
            return false;
        }

        /// <summary>
        /// Bildschirmauflösung feststellen
        /// </summary>
        /// <param name="screenResolution">enmScreenResolutions</param>
        /// <returns>Auflösung in enmScreenResolutions</returns>
        public static enmScreenResolutions GetResolution(this enmScreenResolutions screenResolution)
        {
            //Automatisch über den PC ablesen
            if (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Equals(new System.Drawing.Rectangle(0, 0, 1024, 768)))
                return enmScreenResolutions.Screen_1024_768_XGA;
            else if (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Equals(new System.Drawing.Rectangle(0, 0, 1152, 864)))
                return enmScreenResolutions.Screen_1152_864_XGA_plus;
            else if (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Equals(new System.Drawing.Rectangle(0, 0, 1280, 720)))
                return enmScreenResolutions.Screen_1280_720_HD;
            else if (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Equals(new System.Drawing.Rectangle(0, 0, 1280, 768)))
                return enmScreenResolutions.Screen_1280_768_WXGA;
            else if (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Equals(new System.Drawing.Rectangle(0, 0, 1200, 800)))
                return enmScreenResolutions.Screen_1200_800_DSVGA;
            else if (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Equals(new System.Drawing.Rectangle(0, 0, 1200, 900)))
                return enmScreenResolutions.Screen_1200_900_OLPC;
            else if (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Equals(new System.Drawing.Rectangle(0, 0, 1280, 1024)))
                return enmScreenResolutions.Screen_1280_1024_SXGA;
            else if (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Equals(new System.Drawing.Rectangle(0, 0, 1360, 768)))
                return enmScreenResolutions.Screen_1360_768_WXGA;
            else if (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Equals(new System.Drawing.Rectangle(0, 0, 1366, 768)))
                return enmScreenResolutions.Screen_1366_768_WXGA;
            else if (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Equals(new System.Drawing.Rectangle(0, 0, 1376, 768)))
                return enmScreenResolutions.Screen_1376_768_WXGA;
            else if (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Equals(new System.Drawing.Rectangle(0, 0, 1400, 900)))
                return enmScreenResolutions.Screen_1400_900_WXGA_plus;
            else if (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Equals(new System.Drawing.Rectangle(0, 0, 1440, 900)))
                return enmScreenResolutions.Screen_1440_900_WXGA_plus;
            else if (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Equals(new System.Drawing.Rectangle(0, 0, 1600, 768)))
                return enmScreenResolutions.Screen_1600_768_UWXGA;
            else if (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Equals(new System.Drawing.Rectangle(0, 0, 1600, 900)))
                return enmScreenResolutions.Screen_1600_900_WSXGA;
            else if (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Equals(new System.Drawing.Rectangle(0, 0, 1600, 1024)))
                return enmScreenResolutions.Screen_1600_1024_WSXGA;
            else if (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Equals(new System.Drawing.Rectangle(0, 0, 1600, 1200)))
                return enmScreenResolutions.Screen_1600_1200_UXGA;
            else if (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Equals(new System.Drawing.Rectangle(0, 0, 1680, 1050)))
                return enmScreenResolutions.Screen_1680_1050_WSXGA_plus;
            else if (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Equals(new System.Drawing.Rectangle(0, 0, 1920, 1080)))
                return enmScreenResolutions.Screen_1920_1080_HD;
            else if (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Equals(new System.Drawing.Rectangle(0, 0, 1920, 1200)))
                return enmScreenResolutions.Screen_1920_1200_WUXGA;
            else if (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Equals(new System.Drawing.Rectangle(0, 0, 2048, 1152)))
                return enmScreenResolutions.Screen_2048_1152_QWXGA;
            else if (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Equals(new System.Drawing.Rectangle(0, 0, 1920, 1400)))
                return enmScreenResolutions.Screen_1920_1400_TXGA;
            else if (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Equals(new System.Drawing.Rectangle(0, 0, 2048, 1536)))
                return enmScreenResolutions.Screen_2048_1536_QXGA;
            else if (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Equals(new System.Drawing.Rectangle(0, 0, 2560, 1080)))
                return enmScreenResolutions.Screen_2560_1080_UWUXGA;
            else if (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Equals(new System.Drawing.Rectangle(0, 0, 2560, 1440)))
                return enmScreenResolutions.Screen_2560_1440_WQHD;
            else if (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Equals(new System.Drawing.Rectangle(0, 0, 2560, 1600)))
                return enmScreenResolutions.Screen_2560_1600_WQXGA;
            else if (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Equals(new System.Drawing.Rectangle(0, 0, 2560, 2048)))
                return enmScreenResolutions.Screen_2560_2048_QSXGA;
            else if (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Equals(new System.Drawing.Rectangle(0, 0, 3200, 1800)))
                return enmScreenResolutions.Screen_3200_1800_QHD_plus;
            else
                return enmScreenResolutions.Screen_unknown;
        }
    }
}
