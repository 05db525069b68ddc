/*
 * Checks the static Logging helpers against real files. GenerateLog must name a log in the startup
 * folder after the current month, day and year, and delete any file already there. WriteToLog must
 * append each entry as a timestamp, a tab and the text, followed by a blank line. It must not
 * throw for a path it cannot write. The tests run one at a time because they share settings.
 */
using System;
using System.IO;
using System.Windows.Forms;
using nsLogger;
using Xunit;

// The tests share Settings.Default, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SkypeConnector.Tests
{
    public class LoggingTests
    {
        [Fact]
        public void GenerateLogNamesTodaysLogAndDeletesAnOldOne()
        {
            DateTime now = DateTime.Now;
            // Month and day are not zero-padded, so a single-digit month takes one character.
            string expected = Application.StartupPath + "\\Log_" + now.Month + "_" + now.Day + "_" + now.Year + ".log";
            File.WriteAllText(expected, "old");

            Assert.Equal(expected, Logging.GenerateLog());
            Assert.False(File.Exists(expected));
        }

        [Fact]
        public void WriteToLogAppendsTimedEntriesEachFollowedByABlankLine()
        {
            string path = Path.GetTempFileName();

            Logging.WriteToLog(path, "first");
            Logging.WriteToLog(path, "second");

            string[] lines = File.ReadAllLines(path);
            File.Delete(path);
            // A line without a tab gives IndexOf -1, so Substring(0) keeps it whole, and the blank
            // lines compare as empty.
            Assert.Equal(new[] { "first", "", "second", "" }, Array.ConvertAll(lines, l => l.Substring(l.IndexOf('\t') + 1)));
            Assert.True(DateTime.TryParse(lines[0].Split('\t')[0], out _));
            Assert.True(DateTime.TryParse(lines[2].Split('\t')[0], out _));
        }

        [Fact]
        public void WriteToLogSwallowsAPathThatCannotBeWritten()
        {
            // Passes only if no exception escapes for the empty path.
            Logging.WriteToLog("", "lost");
        }
    }
}
