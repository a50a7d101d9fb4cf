/*
 * Lists screen resolutions by width, height and display standard, with Screen_unknown as the zero
 * value for any resolution that matches none of the others.
 */
namespace Calsaria.Mts.App
{
    /// <summary>
    /// Screen resolutions the menus lay themselves out for, named width_height_standard.
    /// </summary>
    public enum enmScreenResolutions
    {
        Screen_unknown = 0,
        Screen_1024_768_XGA = 1,
        Screen_1152_864_XGA_plus = 2,
        Screen_1200_800_DSVGA = 3,
        Screen_1200_900_OLPC = 4,
        Screen_1280_1024_SXGA = 5,
        /// <summary>
        /// Shares value 5 with Screen_1280_1024_SXGA, so a switch cannot give these two names their
        /// own cases, and ToString on 5 may return either name.
        /// </summary>
        Screen_1280_1024_XGA = Screen_1280_1024_SXGA,
        Screen_1280_720_HD = 7,
        /// <summary>
        /// Shares value 7 with Screen_1280_720_HD in the same way, which leaves the values 6 and 8
        /// without a name.
        /// </summary>
        Screen_1280_720_WXGA = Screen_1280_720_HD,
        Screen_1280_768_WXGA = 9,
        Screen_1280_800_WXGA = 10,
        Screen_1280_960_XGA = 11,
        Screen_1360_768_WXGA = 12,
        Screen_1366_768_WXGA = 13,
        Screen_1376_768_WXGA = 14,
        Screen_1400_900_WXGA_plus = 15,
        Screen_1440_900_WXGA_plus = 16,
        Screen_1600_1024_WSXGA = 17,
        Screen_1600_1200_UXGA = 18,
        Screen_1600_768_UWXGA = 19,
        Screen_1600_900_WSXGA = 20,
        Screen_1680_1050_WSXGA_plus = 21,
        Screen_1920_1080_HD = 22,
        Screen_1920_1200_WUXGA = 23,
        Screen_1920_1400_TXGA = 24,
        Screen_2048_1152_QWXGA = 25,
        Screen_2048_1536_QXGA = 26,
        Screen_2560_1080_UWUXGA = 27,
        Screen_2560_1440_WQHD = 28,
        Screen_2560_1600_WQXGA = 29,
        Screen_2560_2048_QSXGA = 30,
        Screen_3200_1800_QHD_plus = 31
    }
}
