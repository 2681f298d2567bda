/*
 * Runs the settings and log helpers on files in the folder given as the first argument. It points
 * each helper at its file, writes entries and reads them back to the console, then empties the
 * log. Each helper's path is set first, because the tests show their other calls do nothing
 * without one.
 */
using System;
using System.IO;

namespace DiskTool.Example {
    /// <summary>
    /// Uses both helpers in the folder given as the first argument.
    /// </summary>
    public static class Program {
        public static void Main(string[] args) {
            Settings.SetCfgFile(Path.Combine(args[0], "example.cfg"));
            Settings.AddVariable("host", "localhost");
            Settings.AddVariable("port", "8080");
            Settings.AddVariable("user", "admin");
            // This rewrites the port line added as 8080, so the next line prints 9090.
            Settings.SetValue("port", "9090");
            Console.WriteLine("port = " + Settings.GetValue("port"));
            foreach (Settings.Variable var in Settings.GetList()) Console.WriteLine(var.Name + ": " + var.Value);

            WriterLog.SetLogFile(Path.Combine(args[0], "example.log"));
            WriterLog.Write("first entry");
            WriterLog.Write("second entry");
            Console.WriteLine("last log entry: " + WriterLog.GetLastMessage());
            WriterLog.ResetMessages();
        }
    }
}
