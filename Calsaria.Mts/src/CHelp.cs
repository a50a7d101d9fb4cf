/*
 * Locates the compiled help files in the Help folder beside the executable. The constructor points
 * a HelpProvider at the unsuffixed file. GetHelpFileName prefers a file named for the current UI
 * language and falls back to the English one.
 */
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Calsaria.Mts;

namespace Calsaria.Mts
{
	public class CHelp
	{
		HelpProvider hp;
		
		//--------------------------------------------------------------------------
		public CHelp()
		{
		}
		//--------------------------------------------------------------------------
		public CHelp(HelpProvider hp)
		{
			this.hp = hp;
			hp.HelpNamespace = Application.StartupPath + "\\Help\\calsariaSPEC.chm";
		}
		//--------------------------------------------------------------------------
		public static string GetHelpFileName()
		{
			string strPathFile = Application.StartupPath + "\\Help\\calsariaSPEC_en.chm";
			// Example: a German UI culture gives "calsariaSPEC_de.chm".
			string strPathFileLocale = Application.StartupPath + "\\Help\\calsariaSPEC_" + System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName + ".chm";
			// The language file is chosen only when it exists on disk; no other language is tried
			// between it and English.
			if (File.Exists(strPathFileLocale))
			{
				return strPathFileLocale;
			}
			else
			{
				return strPathFile;
			}
		}
		//--------------------------------------------------------------------------
		public void Dispose()
		{
		}
	}
}
