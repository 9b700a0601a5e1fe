using System.Diagnostics;
using System.Security.Principal;
using System.Threading;
using System;
using Qframework.Common.Properties;

namespace Qframework.Common
{
    /// <summary>
    /// Used to track what's going on with the host.
    /// </summary>
    internal class WindowsTracer : ITracer
    {
        public event HostTraceEventHandler HostTrace;

        //Variables for host Trace
        TraceLevel _traceLevel = TraceLevel.Exceptions;
        int _cleaner;
        System.IO.StreamWriter _logStream;
        string _fileName;
        bool _windowsLog = true;
        string _machineName;
        string _appDomainName;
        bool _isInitialized = false;

        public WindowsTracer()
        {
            //Get machine name and application domain name
            try
            {
                // The machine and domain names are read once at construction, and a placeholder is
                // stored if reading fails, so exception reports always have a value.
                _machineName = System.Environment.MachineName;
            }
            catch
            {
                _machineName = Resources.UnableToAccess;
            }
            try
            {
                _appDomainName = AppDomain.CurrentDomain.FriendlyName;
            }
            catch
            {
                _appDomainName = Resources.UnableToAccess;
            }
        }

        /// <summary>
        /// Event to fire hostTrace Events
        /// </summary>
        /// <param name="e">HostTrace Event Args</param>
        void OnHostTrace(HostTraceEventArgs e)
        {
            // The handler is null when nothing has subscribed, so the check keeps tracing from
            // throwing in that case.
            if (HostTrace != null)
                HostTrace(this, e);
        }


        /// <summary>
        /// Start Host Trace
        /// </summary>
        /// <param name="fileName">File name and path to the log</param>
        /// <param name="level">Log Trace Level</param>
        /// <param name="windowsLog">Enable Windows Logging</param>
        public void StartHostTrace(string fileName, TraceLevel level, bool windowsLog)
        {
            // The level and the event log flag are set first, so the banner reports the same level
            // that the filter uses.
            StartHostTrace(level, windowsLog);
            _fileName = fileName;
            // The file is opened in append mode, so earlier traces are kept. Calling this overload
            // again replaces the writer without closing the previous one.
            _logStream = new System.IO.StreamWriter(fileName, true);
            //Write empty Line as space
            _logStream.WriteLine();
            _logStream.WriteLine("***************************************************************************************");
            _logStream.WriteLine("TRACE INITIALIZED: " + TimestampFactory.Instance.Now + " - Trace level: " + level);
            _logStream.WriteLine("***************************************************************************************");
            // The banner is flushed straight away so it is in the file even if the process ends
            // before the next message.
            _logStream.Flush();
        }


        /// <summary>
        /// Start Host Trace
        /// </summary>
        /// <param name="level">Log Trace Level</param>
        /// <param name="windowsLog">Enable Windows Logging</param>
        public void StartHostTrace(TraceLevel level, bool windowsLog)
        {
            _traceLevel = level;
            _windowsLog = windowsLog;
            //Subscribe to domain exceptions
            if (!_isInitialized)
            {
                _isInitialized = true;
                System.AppDomain.CurrentDomain.UnhandledException += this.CurrentDomain_UnhandledException;
            }
        }


        /// <summary>
        /// Stop Host Trace
        /// </summary>
        public void StopHostTrace()
        {
            // The writer exists only if the file overload was used, so the check on the file name
            // keeps the level-only start from reaching a null writer.
            if (!String.IsNullOrEmpty(_fileName))
            {
                _logStream.Flush();
                _logStream.Close();
            }
            _traceLevel = TraceLevel.None;
            _fileName = null;
            _logStream = null;
            _windowsLog = false;
        }


        /// <summary>
        /// Used to track what's going on with the program and print to output.
        /// </summary>
        /// <param name="traceMessage">The message that should be printed to output.</param>
        /// <param name="level">Trace level of the message.</param>
        public void Trace(string traceMessage, TraceLevel level)
        {
            if (!string.IsNullOrEmpty(traceMessage))
            {
                if (traceMessage.Length > 10000)
                {
                    // Messages longer than 10000 characters are cut to their first 9999
                    // characters, so a 12000-character message is stored as 9999 characters.
                    traceMessage = traceMessage.Substring(0, 9999);
                }
                // The level filter passes only levels above None and no higher than the configured
                // level. After StopHostTrace sets the level to None, nothing passes, including
                // unhandled exceptions.
                if (level > TraceLevel.None && level <= this._traceLevel)
                {
                    if (_windowsLog == true)
                    {
                        EventLogEntryType eventtype = EventLogEntryType.Warning;
                        switch (level)
                        {
                            case TraceLevel.Info:
                                eventtype = EventLogEntryType.Information;
                                break;
                            case TraceLevel.Exceptions:
                                eventtype = EventLogEntryType.Error;
                                break;
                            case TraceLevel.Verbose:
                                eventtype = EventLogEntryType.Information;
                                break;
                        }
                        // Every level that passes the filter and has no case of its own in the
                        // switch goes to the event log as a Warning.
                        EventLog.LogEvent(traceMessage, eventtype);
                    }
                    OnHostTrace(new HostTraceEventArgs(traceMessage));
                    if (_logStream != null)
                    {
                        _logStream.WriteLine(traceMessage);
                        _logStream.Flush();
                    }
                    //Buffer Cleaning
                    this._cleaner++;
                    // After every 51 traced messages the counter is reset to zero. Nothing else is
                    // flushed at that point.
                    if (this._cleaner > 50)
                    {
                        this.ClearBuffer();
                    }
                }
            }
        }

        /// <summary>
        /// Used to trace the exception.
        /// </summary>
        /// <param name="exception">The exception that should be traced.</param>
        public void Trace(Exception exception)
        {
            this.Trace(null, exception);
        }

        /// <summary>
        /// Used to track the exception and print the statement to Output.
        /// </summary>
        /// <param name="exception">The exception that should be traced.</param>
        /// <param name="traceMessage">The message that should be printed to Output.</param>
        public void Trace(string traceMessage, Exception exception)
        {
            string userName;
            string domain = string.Empty;
            try
            {
                // The thread principal's name and the process's Windows identity can differ, so
                // both are recorded. A failure to read either one is replaced by a placeholder
                // rather than thrown.
                userName = Thread.CurrentPrincipal.Identity.Name;
            }
            catch
            {
                userName = Resources.UnableToAccess;
            }
            try
            {
                WindowsIdentity windowsIdentity = WindowsIdentity.GetCurrent();
                if (windowsIdentity != null)
                {
                    domain = windowsIdentity.Name;
                }
            }
            catch
            {
                domain = Resources.UnableToAccess;
            }
            // A null message becomes an empty string here, so traces with only an exception still
            // carry text. A null exception fails in this line, before anything is logged.
            string outputTemplate = traceMessage + "\n\n" +
                                    string.Format(Resources.ExceptionMessage, exception.Message) + "\n\n" +
                                    string.Format(Resources.ExceptionContext, exception.GetType().Name, TimestampFactory.Instance.Now, _machineName, _appDomainName, userName, domain) + "\n\n" + Resources.ExceptionExtraInfo + "\n" +
                                    exception;
            Trace(outputTemplate, TraceLevel.Exceptions);
        }

        /// <summary>
        /// Used to clear the _cleaner buffer for log
        /// </summary>
        private void ClearBuffer()
        {
            lock (this)
            {
                this._cleaner = 0;
            }
        }

        /// <summary>
        /// Generic Exception Handler subscription to a unhandled exceptions in the app Domain
        /// </summary>
        /// <param name="sender"> The object Source that raised the Event</param>
        /// <param name="e">Event to handle</param>
        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // The exception object is cast to Exception, so a thrown object of any other type
            // fails here instead of being traced.
            this.Trace(Resources.UnhandledException, (Exception)e.ExceptionObject);
        }

    }
}
