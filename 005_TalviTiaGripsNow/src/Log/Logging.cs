/*
 * Builds log entries, including exception details, in a StringBuilder and hands them to a log4net
 * logger at the chosen level; it also configures log4net from a file. Every public LogMessage
 * overload assembles its text through the private helpers and ends in WriteMessageToLogfile.
 * Failures in most steps are rethrown wrapped in a plain Exception whose message names the failing
 * method. InitLogger is called per type, here from the static field initializers of
 * HighPerformanceCounter and PrinterPoperties, and configures log4net only when the requested
 * logger has no level enabled.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using log4net;
using log4net.Config;
using TalviTia.GripsNow.localization;
using TalviTia.GripsNow.UserDefinedExceptions;

namespace TalviTia.GripsNow.Log
{
    public class Logging
    {
        #region Enums

        /// <summary>
        ///  All Log level available with the logger
        /// </summary>
        public enum LogClass
        {
            /// <summary>
            /// These values only pick the logger method in WriteMessageToLogfile; a number outside
            /// them, cast into the enum, is written nowhere.
            /// </summary>
            Debug = 0,
            Info = 1,
            Warn = 2,
            Error = 3,
            Fatal = 4,
        }
        #endregion

        public static void LogMessage(ILog logger, LogClass logClass, string message)
        {
            try
            {
                // The plain text goes out unchanged, with no value, error code or stack trace
                // added.
                WriteMessageToLogfile(logger, logClass, new StringBuilder(message));
            }
            catch (Exception exc)
            {
                throw new Exception("Logging.LogMessage: ", exc);
            }
        }

        public static void LogMessage(ILog logger, LogClass logClass, string message, object value)
        {
            try
            {
                StringBuilder totalMessage = new StringBuilder();

                // Layout: the message line, then a blank line and the value line, since
                // GetValueBody starts with a newline and AppendLine ends it.
                totalMessage.AppendLine(message);
                totalMessage.AppendLine(GetValueBody(value));

                WriteMessageToLogfile(logger, logClass, totalMessage);
            }
            catch (Exception exc)
            {
                throw new Exception("Logging.LogMessage: ", exc);
            }
        }

        #region Private Func

        #region GetValueBody
        private static string GetValueBody(object value)
        {
            // A null value still produces a value line, filled with the invalid-value text in
            // place of the value.
            if (!object.Equals(value, null))
            {
                return Environment.NewLine + string.Format(Locals.MsgValueBody, value);
            }
            else
            {
                return Environment.NewLine + string.Format(Locals.MsgValueBody, Locals.MsgGivenValueInvalid);
            }
        }
        #endregion

        private static void AppendErrorcode(StringBuilder messageLog, Exception ex)
        {
            // The as cast gives null for null or for any exception that is not a
            // GripsNowException, and the overload below then appends nothing.
            AppendErrorcode(messageLog, ex as GripsNowException);
        }

        private static void AppendErrorcode(StringBuilder messageLog, GripsNowException error)
        {
            try
            {
                if (!object.Equals(null, error))
                {
                    // The format string receives the error code twice: argument 0 is its numeric
                    // value, argument 1 its enum name.
                    messageLog.AppendFormat(Locals.MsgErrorCodeBody, (int)error.ErrorCode, error.ErrorCode);
                    messageLog.AppendLine();
                }
            }
            catch (Exception exc)
            {
                throw new Exception("Logging.AppendErrorcode: ", exc);
            }
        }

        #endregion

        #region LogMessage

        /// <summary>
        /// Unlike the overload without a value, this one adds no error code and no leading blank
        /// line; the value line follows the exception text directly.
        /// </summary>
        public static void LogMessage(ILog logger, LogClass logClass, Exception ex, object value)
        {
            try
            {
                StringBuilder message = new StringBuilder(GetMessageBody(ex));
                message.AppendLine(GetValueBody(value));
                LogInnerExceptions(ex, message);
                LogStacktrace(ex, message);

                WriteMessageToLogfile(logger, logClass, message);
            }
            catch (Exception exc)
            {
                throw new Exception("Logging.LogMessage: ", exc);
            }
        }

        #region LogInnerExceptions

        /// <summary>
        /// The outer exception itself is not listed; numbering starts at 1 with its first inner
        /// exception. Example: ex wrapping A, which wraps B, appends entry 1 with A's message and
        /// entry 2 with B's.
        /// </summary>
        private static void LogInnerExceptions(Exception ex, StringBuilder message)
        {
            Exception inner = ex;
            int count = 1;
            try
            {
                if (!object.Equals(inner, null))
                {
                    // The assignment inside the condition steps one level down before each test,
                    // so the loop stops at the first null InnerException.
                    while (!object.Equals(inner = inner.InnerException, null))
                    {
                        message.AppendLine(string.Format(Locals.MsgInnerExceptionBody, count, inner.Message));
                        ++count;
                    }
                }
                else
                {
                    message.AppendLine(string.Format(Locals.MsgInnerExceptionBody, count, Locals.MsgInnerExceptionInvalid));
                }
            }
            catch (Exception exc)
            {
                // A failure while listing inner exceptions is swallowed here, so the entry is
                // still written without the rest of that list; this is the only helper that does
                // not rethrow.
                exc.ToString();
            }
        }
        #endregion

        private static string GetMessageBody(Exception ex)
        {
            try
            {
                StringBuilder message = new StringBuilder();

                // A null ex fails here, and the wrapped exception propagates out of the calling
                // LogMessage.
                message.AppendLine(ex.Message);
                message.AppendLine(ex.GetType().FullName);
                message.AppendLine(string.Format(Locals.MsgExceptionBody, ex.Message));

                return message.ToString();
            }
            catch (Exception exc)
            {
                throw new Exception("Logging.GetMessageBody: ", exc);
            }
        }

        public static void LogMessage(ILog logger, LogClass logClass, Exception ex)
        {
            try
            {
                StringBuilder message = new StringBuilder();
                message.AppendLine();
                // A blank line and the optional error code come before the exception text, so a
                // GripsNowException's code heads the entry.
                AppendErrorcode(message, ex);
                message.AppendLine(GetMessageBody(ex));

                LogInnerExceptions(ex, message);
                LogStacktrace(ex, message);

                WriteMessageToLogfile(logger, logClass, message);
            }
            catch (Exception exc)
            {
                throw new Exception("Logging.LogMessage: ", exc);
            }
        }

        private static void LogStacktrace(Exception ex, StringBuilder message)
        {
            try
            {
                // StackTrace is null for an exception that was created but never thrown, so a
                // placeholder text is logged instead.
                if (ex.StackTrace != null)
                {
                    message.AppendLine(string.Format(Locals.MsgStacktraceBody, ex.StackTrace));
                }
                else
                {
                    message.AppendLine(string.Format(Locals.MsgStacktraceBody, Locals.MsgIStackTraceInvalid));
                }
            }
            catch (Exception exc)
            {
                throw new Exception("Logging.LogStacktrace: ", exc);
            }
        }

        private static void WriteMessageToLogfile(ILog logger, LogClass logClass, StringBuilder message)
        {
            try
            {
                switch (logClass)
                {
                    // The StringBuilder itself is passed as the message object and log4net renders
                    // it to text. A null logger makes every level a silent no-op, not an error.
                    case LogClass.Debug: if (!object.Equals(logger, null)) logger.Debug(message); break;
                    case LogClass.Info: if (!object.Equals(logger, null)) logger.Info(message); break;
                    case LogClass.Warn: if (!object.Equals(logger, null)) logger.Warn(message); break;
                    case LogClass.Error: if (!object.Equals(logger, null)) logger.Error(message); break;
                    case LogClass.Fatal: if (!object.Equals(logger, null)) logger.Fatal(message); break;
                    default: break;
                }
            }
            catch (Exception exc)
            {
                throw new Exception("Logging.WriteMessageToLogfile: ", exc);
            }
        }

        #endregion

        /// <summary>
        /// Message Box
        /// </summary>
        public static void MessageBox(string message, string caption)
        {
            // Fully qualified because inside this class the simple name MessageBox would bind to
            // this method. The box is modal with only an OK button.
            System.Windows.Forms.MessageBox.Show(message, caption, MessageBoxButtons.OK);
        }

        /// <summary>
        /// Log4net
        /// </summary>
        public static ILog InitLogger(Type type)
        {
            try
            {
                // log4net returns a logger for the type whether or not configuration has been
                // loaded.
                ILog logger = LogManager.GetLogger(type);

                //Check if the Logger has allready been initilized
                if (logger.IsDebugEnabled == true ||
                    logger.IsErrorEnabled == true ||
                    logger.IsFatalEnabled == true ||
                    logger.IsInfoEnabled == true ||
                    logger.IsWarnEnabled == true)
                {
                    // Any enabled level is taken to mean configuration already happened, so the
                    // file is not loaded again.
                    return logger;
                }

                // Initialize Logger
                FileInfo fileInfo = new FileInfo(GripsNowProperties.DllConfigFolder + GripsNowProperties.DllConfigName);
                // The path is a plain concatenation of folder and file name, so the folder value
                // must already end with a path separator. If the file leaves every level of this
                // logger disabled, each later InitLogger call configures again.
                XmlConfigurator.Configure(fileInfo); // log4net.config
                // get logger again
                logger = LogManager.GetLogger(type);
                // The success line goes through the newly configured logger at Info level.
                LogMessage(logger, LogClass.Info, Locals.MsgLoggerSuccessfullyInitalized);

                return logger;
            }
            catch (Exception exc)
            {
                throw new Exception("Logging.InitLogger: ", exc);
            }
        }
    }
}
