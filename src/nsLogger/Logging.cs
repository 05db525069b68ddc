/*
 * Builds a log file path named by the current month, day and year in the application's startup
 * folder, and appends timestamped messages to that file; file errors in both methods are
 * swallowed.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace nsLogger
{
    public class Logging
    {

        public static string GenerateLog()
        {
            string path = Application.StartupPath + "\\Log_" + System.DateTime.Now.Month + "_" + System.DateTime.Now.Day + "_" + System.DateTime.Now.Year + ".log";

            try
            {
                // Deleting the file makes each call start that day's log empty, even if it already
                // had entries.
                File.Delete(path);
            }
            catch
            { }
            return path;
        }

        public static void WriteToLog(string LogPath, string Message)
        {
            try
            {
                using (StreamWriter sw = File.AppendText(LogPath))
                {
                    sw.WriteLine(System.DateTime.Now + "\t" + Message);
                    // The blank line separates one entry from the next.
                    sw.WriteLine();
                }
            }
            catch (Exception)
            {

            }
        }
    }
}
