using System;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using System.Threading;

namespace Calsaria.Mts.Database
{
    /// <summary>
    /// Processes adhoc sql update files from the public Documents\companyname\appname\AdHoc\ directory
    /// and directory is automatically created on start up
    /// </summary>
    public class CAdHocFileProcessor
    {
        /// <summary>
        /// Directory to watch for sql updates
        /// </summary>
        private string strAdHocDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonDocuments) + @"\" + Application.CompanyName + @"\" + Application.ProductName + @"\AdHoc\";
        /// <summary>
        /// File system watcher that watches the adhoc folder
        /// </summary>
        System.IO.FileSystemWatcher fsw = new FileSystemWatcher();

        /// <summary>
        /// Constructor
        /// </summary>
        public CAdHocFileProcessor()
        {
            if (!Directory.Exists(strAdHocDirectory))
            {
                Directory.CreateDirectory(strAdHocDirectory);
            }
        }

        /// <summary>
        /// Start watching the folder for sql updates
        /// </summary>
        public void StartWatching()
        {
            fsw.Path = strAdHocDirectory;
            fsw.Created += new FileSystemEventHandler(fsw_Created);
            fsw.EnableRaisingEvents = true;
        }

        /// <summary>
        /// Stop watching the folder for sql updates
        /// </summary>
        public void StopWatching()
        {
            fsw.EnableRaisingEvents = false;
        }

        /// <summary>
        /// Releases the file system watcher
        /// </summary>
        public void Dispose()
        {
            fsw.Dispose();
            fsw = null;
        }

        /// <summary>
        /// Processes the adhoc script contained in the file
        /// </summary>
        /// <param name="strFullPath"></param>
        public void ProcessFile(string strFullPath)
        {
            try
            {
                string strSourceFilename = System.IO.Path.GetFileNameWithoutExtension(strFullPath);
                Thread.Sleep(1000);
                // if it is something we are interested in
                if (strSourceFilename.StartsWith("sql_update"))
                {
                    string strScript = null;
                    while (strScript == null)
                    {
                        try
                        {
                            strScript = System.IO.File.ReadAllText(strFullPath);
                        }
                        catch (System.IO.IOException) when (System.IO.File.Exists(strFullPath))
                        {
                            // the file is still being written, wait and try again
                            Thread.Sleep(1000);
                        }
                    }
                    CUpdateScriptProcessor cusp = new CUpdateScriptProcessor();
                    cusp.ProcessScript(strScript);
                    cusp.Dispose();

                    System.IO.File.Delete(strFullPath);
                }
            }
            catch (System.Exception ex)
            {
                ErrorEventArguments er = new ErrorEventArguments(System.Reflection.MethodInfo.GetCurrentMethod(), ex);
                CTrace.TraceException(this, er);
            }
        }

        /// <summary>
        /// What do we do when a new file is created in the directory
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void fsw_Created(object sender, System.IO.FileSystemEventArgs e)
        {
            ProcessFile(e.FullPath);
        }
    }
}
