/*
 * Keeps named settings in a plain text file, one "name", separator, "value" entry per line, with
 * blank lines and lines starting with "#" ignored on read. SetCfgFile must run first: until a path
 * is stored, every read returns null or an empty array and every write does nothing. Lookups scan
 * the file from the top and match names trimmed and case-insensitively. SetValue rewrites the
 * whole file through a temporary copy, and AddVariable and SetValue call each other to decide
 * between updating a line and appending one. Every I/O error is swallowed.
 */
using System;
using System.Collections.Generic;
using System.IO;  

namespace DiskTool {
    public static class Settings {
        /// <summary>
        /// Shared by all methods; null means no file is set, which turns every operation into a
        /// no-op.
        /// </summary>
        private static string _cfgFile = null;
        /// <summary>
        /// Lines are split with whatever separator is current, so changing it does not convert
        /// entries already written with another one.
        /// </summary>
        private static char _splitter = '=';

        public struct Variable {
            public string Name;
            public string Value;
        }

        /// <summary>
        /// The path is stored even if creating the file throws, so later calls still try to use it.
        /// </summary>
        public static void SetCfgFile(string Nomefile) {
            try {
                _cfgFile = Nomefile;
                if (!File.Exists(_cfgFile)) { FileStream fs = File.Create(_cfgFile); fs.Close(); }
            } catch { }
            
        }
        
        public static void SetValueSeparator(char valueSeparator) {
            _splitter = valueSeparator;
        }

        /// <summary>
        /// With find false the lookup is skipped and a line is appended directly; SetValue uses
        /// this after its own scan found no match.
        /// </summary>
        private static void AddVariable(string variableName, string value = "", bool find=true) {

            if (_cfgFile != null) {
                try {
                    if (!File.Exists(_cfgFile)) { FileStream fs2 = File.Create(_cfgFile); fs2.Close(); }
                    // An existing name is replaced in place, so a second add does not leave a
                    // duplicate line.
                    if (find && (GetValue(variableName) != null)) SetValue(variableName, value);
                    else {
                        StreamWriter sw = File.AppendText(_cfgFile);
                        sw.WriteLine(variableName + _splitter + value);
                        sw.Close();
                    }
                } catch { }
            }        

        }

        public static void AddVariable(string variableName, string value = "") {
            AddVariable(variableName, value, true);
        }

        public static string GetValue(string variableName) {
            string returnValue = null;
            if (_cfgFile != null) {
                StreamReader sr = null;
                try {
                    bool find = false;
                    sr = new StreamReader(_cfgFile);
                    string str = "";
                    // The first match wins; the condition reads one more line before it sees find,
                    // which is discarded.
                    while ((str = sr.ReadLine()) != null && !find) {
                        if (!str.Trim().Equals("") && !str.StartsWith("#")) {
                            string[] vars = str.Split(_splitter);
                            // Both names are trimmed and upper-cased, so " path " matches
                            // "PATH=x", and only the second piece is returned, so "a=b=c" yields
                            // "b".
                            if (vars.Length >= 2 && variableName.Trim().ToUpper().Equals(vars[0].Trim().ToUpper())) {
                                returnValue = vars[1].Trim();
                                find = true;
                            }
                        }
                    }
                    sr.Close();
                } catch {
                    if (sr != null) sr.Close();
                }
            }
            return returnValue;
        }

        public static Variable[] GetList() {
            List<Variable> listVariables = new List<Variable>();
            if (_cfgFile != null) {
                try {
                    StreamReader sr = new StreamReader(_cfgFile);
                    string str = "";
                    while ((str = sr.ReadLine()) != null) {
                        if (!str.Trim().Equals("") && !str.StartsWith("#")) {
                            string[] vars = str.Split(_splitter);
                            Variable var = new Variable();
                            // A line such as "a=b=c" fits neither branch and is still added, with
                            // Name and Value left null.
                            if ((vars.Length == 1) && (vars[0] != null)) {
                                var.Name = vars[0].Trim();
                                var.Value = "";
                            }
                            if ((vars.Length == 2) && (vars[0] != null) && (vars[1] != null)) {
                                var.Name = vars[0].Trim();
                                var.Value = vars[1].Trim();
                            }
                            listVariables.Add(var);
                        }
                    }
                    sr.Close();
                } catch { }
            }
            return listVariables.ToArray();
        }

        public static void SetValue(string variableName, string value) {

            if (_cfgFile != null) {
                StreamReader sr = null;
                StreamWriter sw = null;
                try {
                    bool find = false;
                    sr = new StreamReader(_cfgFile);
                    // Every line is copied to a file named after the config path plus ".app",
                    // which then replaces the original.
                    sw = new StreamWriter(_cfgFile + ".app");
                    string str = "";
                    while ((str = sr.ReadLine()) != null) {
                        if (!find && !str.Trim().Equals("") && !str.StartsWith("#")) {
                            string[] vars = str.Split(_splitter);
                            // Unlike GetValue there is no length check, so a bare "key" line is
                            // also replaced; the new line uses variableName as passed, untrimmed,
                            // and later duplicates are copied unchanged.
                            if (variableName.Trim().ToUpper().Equals(vars[0].Trim().ToUpper())) {
                                sw.WriteLine(variableName + _splitter + value);
                                find = true;
                            }
                            else sw.WriteLine(str);
                        }
                        else sw.WriteLine(str);
                    }
                    sr.Close();
                    sw.Close();
                    // The original is deleted first because File.Move throws when the destination
                    // already exists.
                    File.Delete(_cfgFile);
                    File.Move(_cfgFile + ".app", _cfgFile);
                    // The scan has already shown the name is absent, so appending with find false
                    // avoids a second scan.
                    if (!find)
                        AddVariable(variableName, value, false);
                } catch {
                    // On failure the reader and writer are closed and the temporary file is
                    // removed; the original stays unless the failure came after its deletion.
                    if (sr != null) sr.Close();
                    if (sw != null) sw.Close();
                    try { File.Delete(_cfgFile + ".app"); } catch { }
                }
            }
        }
    }
}
