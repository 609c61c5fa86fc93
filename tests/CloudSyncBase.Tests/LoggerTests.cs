/*
 * Writes messages at several logging levels through Logger and reads its files back from
 * LocalApplicationData to see which ones arrived. Detailed debug output is switched off, on and
 * off again around its messages, and a per-run ID keeps text from older runs from satisfying the
 * checks.
 */
using System;
using System.IO;
using System.Linq;
using CloudSyncBase;
using Xunit;

namespace CloudSyncBase.Tests
{
    public class LoggerTests
    {
        private static string ReadLog(string sLoggerName)
        {
            string sFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\" + DefineString.AppName + DefineString.EventFilePath;
            // Every file starting with the logger name is read and joined, so text split across
            // several log files still counts.
            return string.Concat(Directory.GetFiles(sFolder, sLoggerName + "*").Select(f =>
            {
                // ReadWrite sharing lets the file be read while the logger may still hold it open
                // for writing.
                using (var reader = new StreamReader(new FileStream(f, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                    return reader.ReadToEnd();
            }));
        }

        [Fact]
        public void EveryLevelSpellingReachesTheLogFile_DetailedDebugOnlyWhileEnabled()
        {
            // A logger name of its own keeps these files apart from those of other tests.
            Logger.Initialize("LoggerTests");
            string sId = Guid.NewGuid().ToString("N");
            Logger.Log(LoggingLevel.Critical, "T", "critical " + sId);
            Logger.Log(LoggingLevel.ERROR, "T", "error " + sId, new InvalidOperationException("boom"));
            Logger.EnabledDetailedDebug = false;
            Logger.Log(LoggingLevel.DetailedDebug, "T", "hidden " + sId);
            Logger.EnabledDetailedDebug = true;
            // Logged while detailed debug is on, so it must appear; it is switched off again
            // afterwards so later logging is unaffected.
            Logger.Log(LoggingLevel.Verbose, "T", "shown " + sId);
            Logger.EnabledDetailedDebug = false;

            string sLog = ReadLog("LoggerTests");
            Assert.Contains("critical " + sId, sLog);
            Assert.Contains("error " + sId, sLog);
            // The exception passed with the error must reach the file too.
            Assert.Contains("boom", sLog);
            Assert.Contains("shown " + sId, sLog);
            Assert.DoesNotContain("hidden " + sId, sLog);
        }
    }
}
