/*
 * Appends timestamped lines to an information log and an error log, both kept in a log folder
 * under the key location. Each call rebuilds the folder and file names from the current time with
 * the same format, so a new folder and file start whenever the formatted time changes. Two
 * separate writer locks serialize information writes and error writes inside this process. Failing
 * to create the folder or open the file throws to the caller. A failure while writing an
 * information line goes to the error log instead of to the caller.
 */
using Taldelor.Key.Utilities;
using System;
using System.IO;
using System.Threading;

namespace KeyUtilities
{
    public static class LogService
    {
        /// <summary>
        /// Guards the information file. rwlError guards the error file, so LogInformation can call
        /// LogError while it still holds this lock without waiting on itself.
        /// </summary>
        private static ReaderWriterLock rwlLog = new ReaderWriterLock();
        private static ReaderWriterLock rwlError = new ReaderWriterLock();

        private static string LogComputerName
        {
            get { return CommonConfig.GetKeyLocation(); }
        }

        private static string LogFolderName
        {
            // The folder is the LOG prefix plus the current time in LOG_INF_FORMAT, placed under
            // the key location with a backslash.
            get { return LogComputerName + @"\" + Constants.LOG + DateTime.Now.ToString(Constants.LOG_INF_FORMAT); }
        }

        private static string ErrorFileName
        {
            // Like the folder, the file name embeds the current time, so it changes together with
            // the folder name.
            get { return Constants.ERRORLOG + DateTime.Now.ToString(Constants.LOG_INF_FORMAT) + Constants.LOG_EXTENSION; }
        }

        private static string ErrorLogFileName
        {
            get { return LogFolderName + @"\" + ErrorFileName; }
        }

        private static string InformationFileName
        {
            get { return Constants.INFORMATIONLOG + DateTime.Now.ToString(Constants.LOG_INF_FORMAT) + Constants.LOG_EXTENSION; }
        }

        private static string InformationLogFileName
        {
            get { return LogFolderName + @"\" + InformationFileName; }
        }

        public static void LogInformation(string log)
        {
            // A timeout of -1 waits without limit until no other thread in this process holds the
            // lock.
            rwlLog.AcquireWriterLock(-1);

            StreamWriter logStream;
            try
            {
                Directory.CreateDirectory(LogFolderName);
                // The second argument true opens the file in append mode and creates it if it is
                // absent.
                logStream = new StreamWriter(InformationLogFileName, true);
            }
            catch
            {
                // A failure to create the folder or open the file throws to the caller, after the
                // lock is released.
                rwlLog.ReleaseLock();
                throw;
            }

            try
            {
                // The current time and the message are arguments 0 and 1 of the STRING_LOG format.
                string logToWrite = string.Format(Constants.STRING_LOG, DateTime.Now, log);

                logStream.WriteLine(logToWrite);
            }
            catch (Exception ex)
            {
                // A write failure is logged as an error rather than rethrown, so the caller sees
                // no exception once the file has opened.
                LogError(ex.Message, ex.StackTrace);
            }
            finally
            {
                rwlLog.ReleaseLock();

                logStream.Close();
            }
        }

        public static void LogError(string errorLog, string exceptionMessage)
        {
            rwlError.AcquireWriterLock(-1);

            StreamWriter errorStream;
            try
            {
                Directory.CreateDirectory(LogFolderName);
                errorStream = new StreamWriter(ErrorLogFileName, true);
            }
            catch
            {
                rwlError.ReleaseLock();
                throw;
            }

            // Unlike LogInformation, a write failure here is swallowed without a trace, so an
            // error logged after the file has opened never throws.
            try
            {
                // The time, errorLog and exceptionMessage fill arguments 0, 1 and 2 of the
                // LOG_ERROR format.
                string error = string.Format(Constants.LOG_ERROR, DateTime.Now, errorLog, exceptionMessage);
                
                errorStream.WriteLine(error);
            }
            catch (Exception)
            {

            }
            finally
            {
                rwlError.ReleaseLock();

                errorStream.Close();
            }
        }
    }
}
