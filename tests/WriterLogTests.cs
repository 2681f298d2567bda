/*
 * Checks the static WriterLog helper on fresh temporary log paths. Setting a path creates an empty
 * file, each Write appends one line, GetLastMessage returns the last line, and ResetMessages
 * empties the file. A null path turns every call into a no-op.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace DiskTool.Tests {
    // WriterLog keeps its path in a static field, so all its tests stay in this one class.
    public class WriterLogTests {
        private static string NewFile() {
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".log");
        }

        [Fact]
        public void WriteAppendsOneTimestampedLineACall() {
            string path = NewFile();
            WriterLog.SetLogFile(path);
            Assert.Equal("", File.ReadAllText(path));
            WriterLog.Write("one");
            WriterLog.Write("two");
            string[] lines = File.ReadAllLines(path);
            Assert.Equal(2, lines.Length);
            // The second line must start with today's short date and two spaces and end with ' -
            // two'; the text in between is left unchecked.
            Assert.Matches("^" + Regex.Escape(DateTime.Now.Date.ToShortDateString()) + "  .+ - two$", lines[1]);
        }

        [Fact]
        public void GetLastMessageReturnsTheLastLine() {
            WriterLog.SetLogFile(NewFile());
            // A log with no entries yet yields an empty string, not null.
            Assert.Equal("", WriterLog.GetLastMessage());
            WriterLog.Write("one");
            WriterLog.Write("two");
            Assert.EndsWith(" - two", WriterLog.GetLastMessage());
        }

        [Fact]
        public void ResetMessagesEmptiesTheLog() {
            string path = NewFile();
            WriterLog.SetLogFile(path);
            WriterLog.Write("one");
            WriterLog.ResetMessages();
            Assert.Equal("", File.ReadAllText(path));
        }

        [Fact]
        public void EveryCallDoesNothingWithNoPathSet() {
            string path = NewFile();
            WriterLog.SetLogFile(path);
            WriterLog.Write("kept");
            WriterLog.SetLogFile(null);
            Assert.Equal("", WriterLog.GetLastMessage());
            WriterLog.Write("lost");
            WriterLog.ResetMessages();
            // Only the 'kept' line remains, showing that 'lost' was never written and the reset
            // left the file alone.
            Assert.Single(File.ReadAllLines(path));
        }
    }
}
