/*
 * Static logger that, only when SysDef.isDebug is set, writes messages either to the Unity console
 * by severity or to a timestamped file in the working directory, chosen by SysDef.logToFile. Start
 * opens the file up front, and Log opens it lazily if it is missing. Shutdown writes an end marker
 * and closes the writer and the stream. Each public Log method prefixes its text with its kind
 * before passing it to the shared Log path.
 */
using System;
using System.IO;

namespace DorvaRo
{
    class Logger
    {
        // stream handle
        private static StreamWriter writer = null;
        /// <summary>
        /// Wrapped by writer; both are closed and reset together in Shutdown.
        /// </summary>
        private static FileStream outStream = null;

        public Logger()
        {
        }

        // start logger
        public static void Start()
        {
            // Start and Shutdown check only logToFile, not isDebug.
            if (!SysDef.logToFile)
                return;

            CreateOutLog();
        }

        // shut down logger
        public static void Shutdown()
        {
            if (!SysDef.logToFile)
                return;

            // close stream
            if (writer != null)
                writer.Write("end log ---------------------------\n");
            // The writer is closed before the stream it wraps; nulling it lets a later Log open a
            // new file.
            if (writer != null)
            {
                writer.Close();
                writer = null;
            }

            if (outStream != null)
            {
                outStream.Close();
                outStream = null;
            }
        }

        /// <summary>
        /// Chooses which Debug method Console uses; the file output ignores it.
        /// </summary>
        public enum log_type
        {
            ty_normal = 0,
            ty_warning,
            ty_error,
            ty_exception
        };

        // log message
        public static void LogMsg(string msg)
        {
            Log("msg:\n" + msg, log_type.ty_normal);
        }

        // log warning
        public static void LogWarning(string warning)
        {
            Log("warning:\n" + warning, log_type.ty_warning);
        }

        // log error
        public static void LogError(string error)
        {
            Log("error:\n" + error, log_type.ty_error);
        }

        // log exception
        public static void LogException(Exception ex)
        {
            LogException(ex, null);
        }

        public static void LogException(Exception ex, string msg)
        {
            // If msg is null, the detail line is left empty.
            String exceptStr = "exception:\n"
                            + "type: " + ex.GetType() + "\n"
                            + "msg: " + ex.Message + "\n"
                            + "target: " + (ex.TargetSite != null ? ex.TargetSite.Name : null) + "\n"
                            + "source: " + ex.Source + "\n"
                            + "stack:\n" + ex.StackTrace + "\n"
                            + "detail info: " + msg + "\n";
            Exception innerEx = ex.InnerException;
            // Follows the InnerException chain to its end, adding one section for each nested
            // exception.
            while (innerEx != null)
            {
                exceptStr += "\ninner exception:\n"
                            + "type: " + "\n"
                            + "msg: " + innerEx.Message + "\n"
                            + "target: " + (innerEx.TargetSite != null ? innerEx.TargetSite.Name : null) + "\n"
                            + "source: " + innerEx.Source + "\n"
                            + "stack:\n" + innerEx.StackTrace + "\n";

                innerEx = innerEx.InnerException;
            }
            Log("except begin------\n" + exceptStr + "except end------\n", log_type.ty_exception);
        }

        // 打印
        private static void Log(string msg, log_type ty)
        {
            // When isDebug is off, nothing is logged, neither to the file nor to the console.
            if (!SysDef.isDebug)
                return;

            if (!SysDef.logToFile)
            {
                Console(msg, ty);
                return;
            }

            // Opens the file on demand, so file logging also works when Start was never called.
            if (writer == null)
                CreateOutLog();

            if (writer != null)
            {//free to write log to file
                writer.Write(msg + "\n");
                // Flushing after each message puts it in the file even if Shutdown never runs.
                writer.Flush();
            }
            else
            {//stream cannot work, write log to console
                // Reached only if the file could not be set up, so the message still shows in the
                // console.
                Console(msg, ty);
            }
        }

        private static void Console(string msg, log_type ty)
        {
            switch (ty)
            {
                case log_type.ty_normal:
                    UnityEngine.Debug.Log(msg);
                    break;
                case log_type.ty_warning:
                    UnityEngine.Debug.LogWarning(msg);
                    break;
                case log_type.ty_error:
                    UnityEngine.Debug.LogError(msg);
                    break;
                // Exceptions are reported at error level, like errors.
                case log_type.ty_exception:
                    UnityEngine.Debug.LogError(msg);
                    break;
                default:
                    UnityEngine.Debug.Log(msg);
                    break;
            }
        }

        private static void CreateOutLog()
        {
            DateTime now = DateTime.Now;
            // Parts are not zero-padded, so 9:05:07 yields "-9-5-7", and the path is relative to
            // the working directory.
            string path = "abyss-" + now.Year + "-" + now.Month + "-" + now.Day + "-"
                               + now.Hour + "-" + now.Minute + "-" + now.Second + ".log";
            // FileMode.Create overwrites an existing file, so two logs opened within the same
            // second share one file name.
            outStream = new FileStream(path, FileMode.Create);
            writer = new StreamWriter(outStream);
            writer.Write("begin log ---------------------------\n");
        }
    }
}
