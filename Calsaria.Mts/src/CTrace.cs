/*
 * Writes a timestamped, tagged text log under the common documents folder, one file per start day.
 * The static constructor reads the level and the method-trace switches from Config.Trace, so the
 * first use of CTrace also loads the configuration; it then opens the file in append mode. Each
 * trace method checks its event type through a SourceSwitch, builds one line and writes it under
 * objFileLock. Enter and leave lines pair up through htProcessingTime to report how long a method
 * took. Every trace method swallows its own exceptions, so a failed log write never reaches the
 * caller.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using System.Diagnostics;
using System.Reflection;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;


namespace Calsaria.Mts
{
    public static class CTrace
    {
        static string strLogDirectory;
        static StreamWriter sw;

        /// <summary>
        /// Diese Hashtable wird benutzt um das TraceEndMethod zu realiseren.
        /// Mit ihr wird die Ausführungszeit einer Methode berechnet.
        /// Reihenfolge: string=Methodename, DateTime=Startzeit.
        /// </summary>
        static Hashtable htProcessingTime;

        static SourceLevels sourceLevel;
        static SourceSwitch objSourceSwitch;

        static bool blnTraceStartMethod;
        static bool blnTraceEndMethod;

        /// <summary>
        /// Empty lists apply no filtering; IsFiltered shows how entries are matched.
        /// </summary>
        static List<string> IncludeFilter;
        static List<string> ExcludeFilter;

        /// <summary>
        /// Serializes writes to sw across threads, since a StreamWriter is not thread-safe on its
        /// own.
        /// </summary>
        static object objFileLock;

        //------------------------------------------------------------------------
        static CTrace()
        {
            // The folder is built from the common documents folder and the application's company
            // and product names.
            strLogDirectory = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments) + @"\" + Application.CompanyName+ @"\" + Application.ProductName + @"\log\";
            sw = null;
            htProcessingTime = new Hashtable();
            sourceLevel = Config.Trace.TraceLevel;
            objSourceSwitch = new SourceSwitch("");
            IncludeFilter = new List<string>();
            ExcludeFilter = new List<string>();
            blnTraceStartMethod = Config.Trace.TraceStartMethod;
            blnTraceEndMethod = Config.Trace.TraceEndMethod;

            // Setzt den Switch auf den gewünschten Traceauslöserlevel
            objSourceSwitch.Level = sourceLevel;

            objFileLock = new object();

            // If the folder or the file cannot be created, sw stays null, and every later write
            // throws inside its method's try block and is dropped.
            OpenTraceFile();
        }

        //------------------------------------------------------------------------
        private static void OpenTraceFile()
        {
            try
            {
                if (!Directory.Exists(strLogDirectory))
                {
                    Directory.CreateDirectory(strLogDirectory);
                }

                // The date is fixed when the file opens, so a run past midnight keeps writing to
                // the first day's file. FileShare.ReadWrite lets other processes read or append
                // while it is open, and AutoFlush puts each line on disk at once.
                sw = new StreamWriter(new FileStream(strLogDirectory+ Application.ProductName +"_"+ DateTime.Now.ToString("yyyyMMdd") + ".log", FileMode.Append, FileAccess.Write, FileShare.ReadWrite));
                sw.AutoFlush = true;
            }
            catch
            {
            }
        }
        //------------------------------------------------------------------------
        private static void CloseTraceFile()
        {
            if (sw == null)
            {
                return;
            }

            sw.Close();
            sw.Dispose();
            sw = null;
        }
        //------------------------------------------------------------------------
        public static void TraceStartMethod(params object[] objParameters)
        {
            try
            {
                if (sourceLevel == SourceLevels.Off)
                {
                    return;
                }

                if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
                {
                    return;
                }

                // Frame 1 is the method that called TraceStartMethod, so the log names the caller.
                // The key is only the class and method name, so overloads share one key.
                MethodBase meth = new StackFrame(1).GetMethod();
                string strMethodName = meth.DeclaringType.Name + "." + meth.Name;

                if (blnTraceEndMethod)
                {
                    lock (htProcessingTime)
                    {
                        // The start time is stored before the level checks below, so durations are
                        // measured even when enter lines are not written. A nested or concurrent
                        // call of the same method keeps the first stored time.
                        if (htProcessingTime[strMethodName] == null)
                        {
                            // bei der ersten TraceStartMethod wird in die Hash der aktuelle Zeitstempel abgespeichert
                            // es wird dabei darauf geachtet, dass keine doppelten Einträge vorkommen
                            htProcessingTime.Add(strMethodName, DateTime.Now);
                        }
                    }
                }

                // Start and Stop belong to the ActivityTracing flags, so with the default
                // Information level neither enter nor leave lines are written.
                if (!objSourceSwitch.ShouldTrace(TraceEventType.Start))
                {
                    return;
                }

                if (!blnTraceStartMethod)
                {
                    return;
                }

                string strLine = DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss.fff ");

                // TraceEvent
                strLine += @"[enter   ]";

                // Add method name
                strLine += strMethodName+"(";

                // Add parameters
                var parameters = meth.GetParameters();
               foreach (var parameter in parameters)
               {
                  // Example: for Foo(int a, string b) called with TraceStartMethod(5, "x"), the
                  // line ends in "Cls.Foo(a={0} b={1} )" and the write fills it to "a=5 b=x ". Too
                  // few arguments make the format fail and the line is dropped; no arguments at
                  // all writes the placeholders as they are.
                  strLine += parameter.Name + "={" + parameter.Position.ToString() + "} ";
               }

               strLine +=")";

               WriteToTraceFile(strLine, objParameters);
            }
            catch
            {
            }
        }
        //------------------------------------------------------------------------
        public static void TraceEndMethod()
        {
            try
            {
                if (sourceLevel == SourceLevels.Off)
                {
                    return;
                }

                if (!objSourceSwitch.ShouldTrace(TraceEventType.Stop))
                {
                    return;
                }

                if (!blnTraceEndMethod)
                {
                    return;
                }

                MethodBase meth = new StackFrame(1).GetMethod();
                string strMethodName = meth.DeclaringType.Name + "." + meth.Name;
                int intHashCode = meth.GetHashCode();
                DateTime dt;


                lock (htProcessingTime)
                {
                    // Without a stored start time the duration is zero.
                    if (htProcessingTime[strMethodName] == null)
                    {
                        dt = DateTime.Now;
                    }
                    else
                    {
                        dt = Convert.ToDateTime(htProcessingTime[strMethodName]);
                    }
                }


                // The tick difference is formatted as a time of day, so 1.5 s prints as
                // 00:00:01.500, and whole days of a longer duration are not shown.
                DateTime dtProcessTime = new DateTime(DateTime.Now.Ticks - dt.Ticks);


                string strLine = DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss.fff ");

                // Show Event
                strLine +="[leave   ]";

                //ProcessingTime
                strLine +="["+dtProcessTime.ToString("HH:mm:ss.fff") + "] ";

                //Method Name
                strLine += meth.DeclaringType.Name + "." + meth.Name + "() ";

                WriteToTraceFile(strLine);
                lock (htProcessingTime)
                {
                    // Removing the entry lets the next TraceStartMethod of this method store a
                    // fresh start time.
                    htProcessingTime.Remove(strMethodName);
                }
            }
            catch
            {
            }
        }
        //------------------------------------------------------------------------
        public static void TraceException(Exception error)
        {
            try
            {
                if (sourceLevel == SourceLevels.Off)
                {
                    return;
                }

                if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
                {
                    return;
                }

                if (!objSourceSwitch.ShouldTrace(TraceEventType.Error))
                {
                    return;
                }

                // This names the caller of TraceException, not the method that threw; the thrower
                // appears only in the stack trace.
                MethodBase meth = new StackFrame(1).GetMethod();

                string strLine = DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss.fff ");

                // Event
                strLine +="[error   ]";

                // Method Name
                strLine += meth.DeclaringType.Name + "." + meth.Name + "() ";

                // Error Message
                strLine+= "Error:" + error.Message;

                strLine += "Stacktrace: "+error.StackTrace;

                // A fixed note is appended whenever the message or the stack trace mentions this
                // assembly file.
                if (strLine.Contains(@"Calsaria.Mts.Devices.dll"))
                {
                    strLine += " We can currently ignore this message. Meltazo files loaded correctly.";
                }

                WriteToTraceFile(strLine);
            }
            catch
            {
            }
        }
        //------------------------------------------------------------------------
        public static void TraceException(object sender, ErrorEventArguments args)
        {
            try
            {
                if (sourceLevel == SourceLevels.Off)
                {
                    return;
                }

                if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
                {
                    return;
                }

                if (!objSourceSwitch.ShouldTrace(TraceEventType.Error))
                {
                    return;
                }

                // The location comes from args rather than from the call stack.
                string strLine = DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss.fff ");

                // Event
                strLine +="[error   ]";

                // Error Message
                strLine +="Exception:" + args.objException.Message+";";

                strLine+="Module:" + args.strModule + ";";
                strLine += "Class:" + args.strClass + ";";
                strLine += "Function:" + args.strFunction + ";";
                strLine += "Stacktrace:" + args.stackTrace + ";";

                // Written as plain text, not as a format string.
                WriteToTraceFile(strLine);
            }
            catch
            {
            }
        }
        //------------------------------------------------------------------------
        public static void TraceInformation(string strEvent, params object[] objParameters)
        {
            try
            {
                if (sourceLevel == SourceLevels.Off)
                {
                    return;
                }

                if (!objSourceSwitch.ShouldTrace(TraceEventType.Information))
                {
                    return;
                }

                string strLine = DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss.fff");

                // Event
                strLine +=@" [info    ]";
                strLine += strEvent;

                // Parameters are appended with ToString and no separator, so ("Port=", "COM3")
                // ends the line in "[info    ]Port=COM3". A null parameter throws and the line is
                // dropped.
                foreach (object parameter in objParameters)
                {
                    strLine += parameter.ToString();
                }

                // Writes under the lock, without the include and exclude filters.
                lock (objFileLock)
                {
                    sw.WriteLine(strLine);
                }
            }
            catch
            {
            }
        }
        //------------------------------------------------------------------------
        public static void TraceInformationVerbose(string strEvent, params object[] objParameters)
        {
            try
            {
                if (sourceLevel == SourceLevels.Off)
                {
                    return;
                }

                if (!objSourceSwitch.ShouldTrace(TraceEventType.Verbose))
                {
                    return;
                }

                string strLine = DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss.fff");

                // Event
                strLine +=@" [info    ]";
                // Uses the same line format and tag as TraceInformation; only the Verbose level
                // check differs.
                strLine += strEvent;

                foreach (object parameter in objParameters)
                {
                    strLine += parameter.ToString();
                }

                lock (objFileLock)
                {
                    sw.WriteLine(strLine);
                }
            }
            catch
            {
            }
        }
        //------------------------------------------------------------------------
        public static void TraceWarning(string strWarning,params object[] objParameters)
        {
            try
            {

                if (sourceLevel == SourceLevels.Off)
                {
                    return;
                }

                if (!objSourceSwitch.ShouldTrace(TraceEventType.Warning))
                {
                    return;
                }

                // Four fraction digits and no space before the tag, unlike the other line formats;
                // the parameters are format arguments here, as in WriteToTraceFile.
                string strLine = DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss.ffff");

                // Event
                strLine +=@"[warning ]";
                strLine += strWarning;

                WriteToTraceFile(strLine, objParameters);
            }
            catch
            {
            }

        }
        //------------------------------------------------------------------------
        static void WriteToTraceFile(string strTraceData, params object[] objParameters)
        {
            lock (objFileLock)
            {
                // A true result from IsFiltered means the line is written.
                if (IsFiltered(strTraceData))
                {
                    // Without parameters the plain WriteLine is used, so braces in the text are
                    // not parsed as format items.
                    if (objParameters.Length > 0)
                    {
                        sw.WriteLine(strTraceData, objParameters);
                    }
                    else
                    {
                        sw.WriteLine(strTraceData);
                    }
                }
            }
        }
        //------------------------------------------------------------------------
        static bool IsFiltered(string strTraceData)
        {
            // Returns true to write. If there are include entries, the line must contain at least
            // one of them, and any exclude entry found in it then blocks it. Example: include
            // {"CMts"} with exclude {"Equals"} writes "CMts.Clone" lines but not "CMts.Equals"
            // ones. IndexOf does a culture-sensitive substring search.
            bool blnIsFiltered = true;
            if (IncludeFilter.Count > 0)
            {
                blnIsFiltered = false;
                foreach (string strIncludeData in IncludeFilter)
                {
                    if (strTraceData.IndexOf(strIncludeData) >= 0)
                    {
                        blnIsFiltered = true;
                        break;
                    }
                }
            }

            if (ExcludeFilter.Count > 0)
            {
                foreach (string strExcludeData in ExcludeFilter)
                {
                    if (strTraceData.IndexOf(strExcludeData) >= 0)
                    {
                        blnIsFiltered = false;
                        break;
                    }
                }
            }

            return blnIsFiltered;

        }
        //------------------------------------------------------------------------
        public static void Dispose()
        {
            // After this sw is null, so later trace calls fail inside their try blocks and write
            // nothing.
            CloseTraceFile();
        }
        //------------------------------------------------------------------------
    }// End of CTrace
}
