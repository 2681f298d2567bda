/*
 * Appends time-stamped text lines to a log file whose path SetLogFile stores; every method is a
 * no-op while no path is set. Each call opens and closes the file itself, recreates it if it has
 * gone missing, and swallows all I/O errors.
 */
using System;
using System.IO;

namespace DiskTool {
    public static class WriterLog {
        private static string _nomeFile = null;

        public static void SetLogFile(string Nomefile) {
            try {
                _nomeFile = Nomefile;
                if (!File.Exists(_nomeFile)) { FileStream fs = File.Create(_nomeFile); fs.Close(); }
            } catch { }
        }

        public static string GetLastMessage() {
            string returnString = "";
            if (_nomeFile != null) {
                try {
                    if (!File.Exists(_nomeFile)) { FileStream fs = File.Create(_nomeFile); fs.Close(); }
                    StreamReader sr = new StreamReader(_nomeFile);
                    string str = "";
                    while ((str = sr.ReadLine()) != null) returnString = str;
                    sr.Close();
                } catch { }
            }
            return returnString;
        }

        public static void Write(string Message) {
            if (_nomeFile != null) {
                try {
                    if (!File.Exists(_nomeFile)) { FileStream fs = File.Create(_nomeFile); fs.Close(); }
                    StreamWriter sw = File.AppendText(_nomeFile);
                    // The line is the short date, two spaces, the long time, " - " and the
                    // message, all in the current culture's formats.
                    sw.WriteLine(DateTime.Now.Date.ToShortDateString() + "  " +
                               DateTime.Now.ToLongTimeString() + " - " +
                               Message);
                    sw.Close();
                } catch { }
            }
        }

        public static void ResetMessages() {
            if (_nomeFile != null) {
                try {
                    if (!File.Exists(_nomeFile)) { FileStream fs = File.Create(_nomeFile); fs.Close(); }
                    // Without append mode this truncates the file, so writing an empty string
                    // leaves it empty.
                    StreamWriter sw = new StreamWriter(_nomeFile);
                    sw.Write("");
                    sw.Close();
                } catch { }
            }
        }
    }
}
