/*
 * Checks the static Settings helper against temporary config files. Each test points it at a fresh
 * file, calls it, and compares the file's lines or the returned values with the expected
 * name=value behaviour. The separator test puts '=' back so the later tests see the default.
 */
using System;
using System.IO;
using Xunit;

namespace DiskTool.Tests {
    // Settings keeps its path in a static field, so all its tests stay in this one class.
    public class SettingsTests {
        /// <summary>
        /// The path is unique, and with no lines the file is not created, so the first test can
        /// check that SetCfgFile creates it.
        /// </summary>
        private static string NewFile(params string[] lines) {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".cfg");
            if (lines.Length > 0) File.WriteAllLines(path, lines);
            return path;
        }

        [Fact]
        public void SetCfgFileCreatesTheFileAndSeparatorIsUsed() {
            string path = NewFile();
            Settings.SetCfgFile(path);
            Assert.Equal("", File.ReadAllText(path));
            Settings.SetValueSeparator(':');
            try {
                Settings.AddVariable("port", "80");
                Assert.Equal(new[] { "port:80" }, File.ReadAllLines(path));
                Assert.Equal("80", Settings.GetValue("port"));
            } finally {
                // This runs even when an assertion fails, since the separator is shared by every
                // later test.
                Settings.SetValueSeparator('=');
            }
        }

        [Fact]
        public void GetValueMatchesTrimmedNamesIgnoringCaseAndTakesTheFirstLine() {
            Settings.SetCfgFile(NewFile(" Name = first ", "name=second", "multi=b=c"));
            // ' Name = first ' matches 'NAME ' once both are trimmed and case is ignored, and it
            // wins over the later 'name=second'; 'multi=b=c' yields only 'b'.
            Assert.Equal("first", Settings.GetValue("NAME "));
            Assert.Equal("b", Settings.GetValue("multi"));
            Assert.Null(Settings.GetValue("absent"));
        }

        [Fact]
        public void GetListSkipsBlankAndCommentLines() {
            Settings.SetCfgFile(NewFile("# note=1", "", "a = 1", "bare", "x=y=z"));
            Settings.Variable[] list = Settings.GetList();
            Assert.Equal(3, list.Length);
            Assert.Equal(("a", "1"), (list[0].Name, list[0].Value));
            Assert.Equal(("bare", ""), (list[1].Name, list[1].Value));
            // 'x=y=z' still counts as an entry, but with a null name and value, unlike GetValue,
            // which returned 'b' for 'multi=b=c'.
            Assert.Equal((null, null), (list[2].Name, list[2].Value));
        }

        [Fact]
        public void SetValueReplacesOnlyTheFirstMatchOrAppends() {
            string path = NewFile("# key=comment", "Key=old", "other=1", "key=dup");
            Settings.SetCfgFile(path);
            Settings.SetValue("KEY", "new");
            Settings.SetValue("added", "2");
            // Only 'Key=old' is rewritten, using the name as passed; the comment and the later
            // 'key=dup' stay, and the unknown name is appended.
            Assert.Equal(new[] { "# key=comment", "KEY=new", "other=1", "key=dup", "added=2" }, File.ReadAllLines(path));
        }

        [Fact]
        public void AddVariableChangesAPresentNameInsteadOfAddingALine() {
            string path = NewFile("a=1");
            Settings.SetCfgFile(path);
            Settings.AddVariable("A", "2");
            Settings.AddVariable("b");
            Assert.Equal(new[] { "A=2", "b=" }, File.ReadAllLines(path));
        }

        [Fact]
        public void EveryCallDoesNothingWithNoPathSet() {
            string path = NewFile("a=1");
            Settings.SetCfgFile(path);
            Settings.SetCfgFile(null);
            Assert.Null(Settings.GetValue("a"));
            Assert.Empty(Settings.GetList());
            Settings.SetValue("a", "2");
            Settings.AddVariable("b", "3");
            Assert.Equal(new[] { "a=1" }, File.ReadAllLines(path));
        }
    }
}
