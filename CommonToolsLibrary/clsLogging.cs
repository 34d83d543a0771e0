using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;


namespace CommonToolsLibrary
{
    /// <summary>
    /// Class to use when logging messages to a textfile.
    /// 
    /// When the Path property is set the logging folder is created when it does not exist.
    /// The path can be relative to the current executing folder
    /// </summary>
    public class clsLogging
    {
        #region variables
        string _path = "";
        int _days = 0;
        string _extention = ".log";
        string _prefix = "";
        TimeSpan _logfiletime = new TimeSpan(0, 0, 60, 0);
        string _timeFormat = "HH:mm:ss";

        /// <summary>
        /// Guards logMessageList and the file writes. Every Add overload and the retry thread take
        /// it before calling processLogList.
        /// </summary>
        object _loggingLock = new object();

        bool _threadActive = false;

        /// <summary>
        /// While processLogList writes, FileName returns the file that is open instead of working
        /// the name out again.
        /// </summary>
        private bool addBusy = false;
        private string addFileName = "";

        private List<logMessage> logMessageList = new List<logMessage>();

        /// <summary>
        /// Records how far the last write attempt got: 1 to 3 opening the file, 4 to 6 creating the
        /// writer, 7 to 9 writing a line.
        /// </summary>
        int iStepnr = 99;
        #endregion 

        #region constructors
        /// <summary>
        /// Empty constructor
        /// </summary>
        public clsLogging()
        {

        }

        /// <summary>
        /// Specific constructor
        /// </summary>
        /// <param name="path">Logging path folder</param>
        /// <param name="extention">Logging extention</param>
        public clsLogging(string path, string extention)
        {
            Path = path;
            Extention = extention;
        }
        #endregion

        #region static
        /// <summary>
        /// Gets the current application path
        /// </summary>
        public static string ApplicationPath
        {
            get { return System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase).Substring(6); }
        }
        #endregion

        #region properties

        /// <summary>
        /// the logging folder where the logging files are saved
        /// </summary>
        public String Path
        {
            get { return _path; }
            set
            {
                string strRobotPath = value;
                if (string.IsNullOrEmpty(strRobotPath))
                    strRobotPath = ApplicationPath; // default

                // A value without ':' is taken as relative to ApplicationPath, so "logs\robot"
                // becomes ApplicationPath + "\logs\robot\".
                if (strRobotPath.IndexOf(":") < 0)
                    strRobotPath = ApplicationPath + "\\" + strRobotPath;

                // The trailing backslash lets getFileName append the file name directly.
                if (!strRobotPath.EndsWith("\\")) strRobotPath += "\\";
                try
                {
                    if (!Directory.Exists(strRobotPath))
                    {
                        // Creates each missing folder from the drive root down, by checking every
                        // prefix of the split path in turn.
                        string[] f = strRobotPath.Split('\\');
                        for (int i = 0; i < f.Length; i++)
                        {
                            string folderName = "";

                            for(int j = 0; j <= i; j++)
                            {
                                folderName += f[j] + "\\";
                                if (!Directory.Exists(folderName))
                                    Directory.CreateDirectory(folderName);
                            }
                        }
                    }
                    
                }
                catch (Exception ex)
                {
                    // Any failure to create the folder falls back to the application folder.
                    strRobotPath = ApplicationPath + "\\";  // use default because a error has occured
                }
                _path = strRobotPath;
            }
        }

        /// <summary>
        /// Time of the log file
        /// Default value is 60 minutes
        /// </summary>
        public TimeSpan LogFileTime
        {
            get { return _logfiletime; }
            set
            {
                _logfiletime = value;
                // The one-minute minimum keeps the slice divisions in GetFileTimes and getFileName
                // away from zero.
                TimeSpan minValue = new TimeSpan(0, 0, 1, 0);
                if (_logfiletime < minValue)
                    _logfiletime = new TimeSpan(0, 0, 1, 0);
            }
        }

        /// <summary>
        /// Time format of the log lines
        /// Default "HH:mm:ss"
        /// </summary>
        public string TimeFormat
        {
            get { return _timeFormat; }
            set
            {
                _timeFormat = value;
            }
        }

        /// <summary>
        /// The number of days of logging files.
        /// If the days are set leave then the Cleanfiles method leaves all files 
        /// The range is from 0 to 200
        /// 
        /// Default value is 0. If the Days variable is set to 0 then the Cleanfiles method will not have any effect on the logging files
        /// </summary>
        public int Days
        {
            get { return _days; }
            set
            {
                // Clamped to 0..200. A value of 0 makes CleanFiles do nothing.
                _days = value;
                if (_days < 0) _days = 0;
                if (_days > 200) _days = 200;
            }
        }

        /// <summary>
        ///  the prefix of the logging file
        ///  
        ///  the file name by default is
        ///     [Prefix]yyMMdd_HHhmmm_HHhmmm
        ///     for example
        ///     N_120213_09h00m_10h00m.log,   120213 is the Year,month and day
        ///                                   09h00m is the start time of the file
        ///                                   10h00m is the end time of the file
        /// </summary>
        public string Prefix
        {
            get { return _prefix; }
            set
            {
                _prefix = value.Trim();
            }
        }

        /// <summary>
        /// the file extention of the log file
        /// </summary>
        public string Extention
        {
            get { return _extention; }
            set
            {
                string a = value.Trim();
                // "" or "." becomes ".log", and "txt" becomes ".txt".
                if (a.Length == 0 || a.Equals(".")) a = ".log";
                if (a.Substring(0, 1) != ".") a = "." + a;
                _extention = a;
            }
        }

        /// <summary>
        /// Set to true when it is needed to handle New Line characters
        /// 
        /// </summary>
        public bool HandleNewLine { get; set; }

        /// <summary>
        /// Gets the log file name
        /// </summary>
        public string FileName
        {
            get {
                if (addBusy)
                {
                    return addFileName;
                }
                // new DateTime() has year 1, so getFileName falls back to the current time of day.
                return getFileName(new DateTime()); 
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Return the begin and end times of the current time depending 
        /// the logfiletime property
        /// </summary>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        public void GetFileTimes(DateTime timeStamp, out DateTime startTime, out DateTime endTime)
        {
            DateTime n = DateTime.Now;

            TimeSpan ts = n.TimeOfDay;
            // A timestamp is used only if its year is after 2000. Both results then fall on its
            // date, else on today's.
            if (timeStamp.Year > 2000)
                ts = timeStamp.TimeOfDay;

            // The slice index comes from integer division. With 60 minutes, 09:37 gives i = 9,
            // start 09:00 and end 10:00.
            int i = Convert.ToInt32(ts.Ticks / LogFileTime.Ticks);
            TimeSpan ts1 = TimeSpan.FromTicks(LogFileTime.Ticks * i);
            TimeSpan ts2 = ts1.Add(LogFileTime);
            n = timeStamp.Year > 2000 ? timeStamp : DateTime.Now;
            n = n.Date;
            startTime = n.AddTicks(ts1.Ticks);
            n = timeStamp.Year > 2000 ? timeStamp : DateTime.Now;
            n = n.Date;
            endTime = n.AddTicks(ts2.Ticks);
        }

        /// <summary>
        /// Adds a log line into the log file with the current date and time
        /// </summary>
        /// <param name="message">log message</param>
        public void Add(string message)
        {
            Add(message, true);
        }

        /// <summary>
        /// Adds log messages with the time stamp to be used. For exampel when add date times that are in the past
        /// then the timestamp property can be used to make sure that the log message is saved in the logging file with
        /// date and time in the past instead of the current date and time
        /// </summary>
        /// <param name="timestamp"></param>
        /// <param name="message"></param>
        public void Add(DateTime timestamp, string message)
        {
            lock (_loggingLock)
            {
                // The message is queued first and then written by processLogList. Anything that
                // cannot be written stays queued.
                internal_Add(timestamp, message, true);
                processLogList();
            }
        }

        /// <summary>
        /// Adds a log line into the log file, the current date amd time can be given in the AddDateTime paramter
        /// </summary>
        public void Add(string message, bool AddDateTime)
        {
            lock (_loggingLock)
            {
                // add lines to the logMessageList so it can be writen to the log file
                internal_Add(DateTime.Now, message, AddDateTime);
                processLogList();
            }
        }

        /// <summary>
        /// Add a list of log messages into the logging list
        /// </summary>
        /// <param name="messages">list of log message </param>
        /// <param name="AddDateTime"></param>
        public void Add(List<string> messages, bool AddDateTime)
        {
            lock (_loggingLock)
            {
                foreach (string msg in messages)
                    internal_Add(DateTime.Now, msg, AddDateTime);

                processLogList();
            }
        }

        /// <summary>
        /// Removes LogFiles where the days are older then the given parameter days
        /// </summary>
        /// <param name="days">Files are older then days are deleted</param>
        public void CleanFiles(int days)
        {
            Days = days;
            CleanFiles();
        }

        /// <summary>
        /// Removes Logfiles where the days are old then the Days parameter
        /// Before this function is called the Days must be set to the correct days
        /// </summary>
        public void CleanFiles()
        {
            DateTime minTime;

            // minTime is now minus Days whole days. With Days = 7 it is exactly 7 × 24 hours
            // before now.
            minTime = new DateTime((DateTime.Now - new TimeSpan(Days, 0, 0, 0)).Ticks);

            if (Days <= 0) return;              // delete no files
            if (string.IsNullOrEmpty(Path)) return;

            // Get a list of all files at the logging path folder
            string[] fls = Directory.GetFiles(Path, "*" + Extention);

            foreach (string fl in fls)
            {
                // A file created before minTime is deleted. A delete error is ignored, and the
                // file is tried again on the next call.
                DateTime f = File.GetCreationTime(fl);
                if (f < minTime)
                {
                    try
                    {
                        File.Delete(fl);
                    }
                    catch (Exception e)
                    {
                    }
                }
                else
                {
                    string[] f1 = fl.Split('\\');
                    if (f1.Length > 0)
                    {
                        string f2 = f1.Last();
                        // Otherwise the six characters after Prefix are read as yyMMdd. A name
                        // must start with the current Prefix for its date to be found. Names that
                        // do not parse, or that give an invalid date, are kept.
                        if (f2.Length > Prefix.Length + 6)
                        {
                            string f3 = f2.Substring(_prefix.Length, 6);

                            int year = 0;
                            int month = 0;
                            int day = 0;

                            if (!int.TryParse(f3.Substring(0, 2), out year))
                                continue;

                            if (!int.TryParse(f3.Substring(2, 2), out month))
                                continue;

                            if (!int.TryParse(f3.Substring(4, 2), out day))
                                continue;

                            try
                            {
                                // The year is taken as 2000 + yy. Midnight of that day is compared
                                // against minTime.
                                DateTime fileDate = new DateTime(year + 2000, month, day, 0, 0, 0, 0);
                                if (fileDate < minTime)
                                    File.Delete(fl);
                            }
                            catch
                            {

                            }
                        }
                    }
                }
            }
        }

        private string getFileName(DateTime timeStamp)
        {
            TimeSpan n = DateTime.Now.TimeOfDay;

            if (timeStamp.Year > 2000)
                n = timeStamp.TimeOfDay;

            // Same slice arithmetic as GetFileTimes. The last slice of the day ends as "00h00m",
            // since 24 hours has Hours = 0.
            int i = Convert.ToInt32(n.Ticks / LogFileTime.Ticks);
            TimeSpan n1 = TimeSpan.FromTicks(LogFileTime.Ticks * i);
            TimeSpan n2 = n1.Add(LogFileTime);

            if (string.IsNullOrEmpty(Path)) Path = ApplicationPath;

            // The date part and the slice times follow timeStamp, or DateTime.Now when it has no
            // year after 2000. The result is Path + Prefix + yyMMdd + "_09h00m_10h00m" + Extention.
            string fileName = Path +
                _prefix +
                (timeStamp.Year > 2000 ? timeStamp : DateTime.Now).ToString("yyMMdd") + "_" +
                n1.Hours.ToString().PadLeft(2, '0') + "h" + n1.Minutes.ToString().PadLeft(2, '0') + "m_" +
                n2.Hours.ToString().PadLeft(2, '0') + "h" + n2.Minutes.ToString().PadLeft(2, '0') + "m" +
                Extention;

            return fileName;
        }

        private void internal_Add(DateTime timestamp, string message, bool AddDateTime)
        {

            // Without HandleNewLine the message is queued as one entry, with its line breaks
            // included.
            if (!HandleNewLine)
            {
                if (AddDateTime)
                    message = timestamp.ToString(_timeFormat) + "  " + message;

                logMessageList.Add(new logMessage(timestamp, message));
                // Raised while _loggingLock is held and before the line reaches the file, with the
                // text as it will be written, minus the line end.
                OnNewLogMessage?.Invoke(message);
            }
            else
            {
                // Each non-empty line becomes its own entry with the same timestamp prefix. '\r'
                // is removed, so "a\r\nb" gives the lines "a" and "b". Blank lines are dropped.
                string[] temp = message.Split('\n');
                string m = "";
                for (int i = 0; i < temp.Length; i++)
                {
                    if (!string.IsNullOrEmpty(temp[i]))
                    {
                        if (AddDateTime)
                        {
                            m = string.Format("{0}  {1}", timestamp.ToString(_timeFormat), temp[i].Replace("\r", "").Replace("\n", ""));
                        }
                        else
                        {
                            m = string.Format("{0}", temp[i].Replace("\r", "").Replace("\n", ""));
                        }
                        logMessageList.Add(new logMessage(timestamp, m));
                        OnNewLogMessage?.Invoke(m);
                    }
                }
            }


        }

        /// <summary>
        /// Must run under _loggingLock. Writes queued entries in order and opens a file only when
        /// the slice file name changes. Stops at the first failure.
        /// </summary>
        private void processLogList()
        {
            FileStream fs = null;
            BinaryWriter bwr = null;
            string fileName = "";
            bool error = false;
            int processCount = 0;


            for (int i = 0; i < logMessageList.Count; i++)
            {
                if (error)
                {
                    break;
                }
                addBusy = true;
                addFileName = getFileName(logMessageList[i].timestamp);
                if (addFileName != fileName)
                {
                    if (bwr != null) bwr.Close();
                    if (fs != null) fs.Close();

                    iStepnr = 1;
                    try
                    {
                        iStepnr = 2;
                        fs = new FileStream(addFileName, System.IO.FileMode.Append);
                    }
                    catch (Exception e)
                    {
                        iStepnr = 3;
                        error = true;
                        break;
                    }

                    iStepnr = 4;
                    try
                    {
                        iStepnr = 5;
                        bwr = new BinaryWriter(fs);
                    }
                    catch (Exception e)
                    {
                        iStepnr = 6;
                        error = true;
                        break;
                    }
                }

                iStepnr = 7;
                try
                {
                    iStepnr = 8;
                    // Each entry is written as UTF-8 bytes with no byte order mark, ended by CRLF.
                    bwr.Write(Encoding.UTF8.GetBytes(logMessageList[i].message + "\r\n"));
                    processCount++;

                }
                catch (Exception e)
                {
                    iStepnr = 9;
                    error = true;
                    break;
                }
            }

            // Only the written entries are removed from the head. A failed entry and everything
            // after it keep their order for the next try.
            if (processCount > 0)
                logMessageList.RemoveRange(0, processCount);

            // A single retry thread is started when entries are left over. It ends once the queue
            // is empty.
            if (logMessageList.Count > 0 && !_threadActive)
            {
                System.Threading.Thread th = new System.Threading.Thread(new System.Threading.ThreadStart(ProcessLogListByThread));
                th.Name = "processLogListThread";
                th.Start();
                _threadActive = true;
            }




            if (bwr != null) bwr.Close();
            if (fs != null) fs.Close();
            addBusy = false;
        }

        private void ProcessLogListByThread()
        {
            while (logMessageList.Count > 0)
            {
                // Tries again every 200 ms, taking the lock for each attempt so callers' Add calls
                // can interleave with it.
                System.Threading.Thread.Sleep(200);
                lock (_loggingLock)
                {
                    processLogList();
                }
            }
            _threadActive = false;
        }
        #endregion

        #region subclasses

        private class logMessage
        {
            public DateTime timestamp;
            public string message;
            public logMessage(DateTime timestamp, string message)
            {
                this.timestamp = timestamp;
                this.message = message;
            }
        }

        #endregion


        /// <summary>
        /// Invoked when a new log line is added to the Logfile
        /// </summary>
        public delegate void delegateOnNewLogMessage(string logMessage);
        /// <summary>
        /// Plain delegate field. Assigning replaces any earlier handler, while += adds one.
        /// </summary>
        public delegateOnNewLogMessage OnNewLogMessage;
    }
}
