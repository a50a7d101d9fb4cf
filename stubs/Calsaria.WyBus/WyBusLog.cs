// Stand-in for the device bus library (Calsaria.WyBus, hardware not served): the bus log, kept
// in the file that the caller names, with at most intFileCount files of intMaxSizeKB each.
using System;
using System.IO;
using System.Text.RegularExpressions;

namespace Calsaria.WyBus
{
	internal class WyBusLog
	{
		private readonly string strFile;
		private readonly long lngMaxSize;
		private readonly int intFileCount;
		private readonly object objLock = new object();

		public WyBusLog(string strFile, int intMaxSizeKB, int intFileCount)
		{
			this.strFile = LocalPath(strFile);
			lngMaxSize = Math.Max(1, intMaxSizeKB) * 1024L;
			this.intFileCount = Math.Max(1, intFileCount);
		}

		public WyBusLogLevel Level { get; set; }

		public string FileName { get { return strFile; } }

		/// <summary>
		/// A Windows path ("c:\log\x.log") as this system takes it: on a system with '/' the drive
		/// is left out and the backslashes turn into '/'.
		/// </summary>
		public static string LocalPath(string strPath)
		{
			if (string.IsNullOrEmpty(strPath) || Path.DirectorySeparatorChar == '\\')
				return strPath;
			strPath = Regex.Replace(strPath, @"^[A-Za-z]:", "");
			return strPath.Replace('\\', '/');
		}

		public void Write(WyBusLogLevel enmLevel, string strMessage)
		{
			if (strFile == null || enmLevel < Level)
				return;
			lock (objLock)
			{
				try
				{
					Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(strFile)));
					if (File.Exists(strFile) && new FileInfo(strFile).Length >= lngMaxSize)
						Rotate();
					File.AppendAllText(strFile, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " +
						enmLevel.ToString().ToUpperInvariant() + " " + strMessage + Environment.NewLine);
				}
				catch (IOException) { }
				catch (UnauthorizedAccessException) { }
			}
		}

		// x.log -> x.log.1 -> x.log.2 ...; the oldest beyond the count is dropped
		private void Rotate()
		{
			string strOldest = strFile + "." + (intFileCount - 1);
			if (File.Exists(strOldest))
				File.Delete(strOldest);
			for (int i = intFileCount - 2; i >= 1; i--)
				if (File.Exists(strFile + "." + i))
					File.Move(strFile + "." + i, strFile + "." + (i + 1));
			if (intFileCount > 1)
				File.Move(strFile, strFile + ".1");
			else
				File.Delete(strFile);
		}

		public string Read()
		{
			lock (objLock)
			{
				try
				{
					return strFile != null && File.Exists(strFile) ? File.ReadAllText(strFile) : "";
				}
				catch (IOException) { return ""; }
				catch (UnauthorizedAccessException) { return ""; }
			}
		}
	}
}
