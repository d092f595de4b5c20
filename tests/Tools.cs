/*
 * Starts a helper executable from the test output directory under the mono runtime, with stdout
 * and stderr redirected, MONO_IOMAP set to all, and any extra environment variables the caller
 * passes. Run waits for exit and returns cleaned stdout, and TempDir makes a fresh, uniquely named
 * scratch directory.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace DraneVel.Tests
{
    /// <summary>Runs a built helper (beside the tests) under Mono with MONO_IOMAP=all, as the README says.</summary>
    static class Tools
    {
        public static Process Start(string exe, string arguments, IDictionary<string, string> environment = null)
        {
            // Only the executable path is quoted, so a base directory with spaces stays one
            // argument; arguments are appended as given, so the caller must quote them.
            var info = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, exe) + "\" " + arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            // Caller entries are applied after MONO_IOMAP, so a MONO_IOMAP key here overrides it.
            if (environment != null)
                foreach (var pair in environment) info.EnvironmentVariables[pair.Key] = pair.Value;
            return Process.Start(info);
        }

        /// <summary>Output without the byte order mark that Mono writes for Console.OutputEncoding = UTF8.</summary>
        public static string Clean(string output)
        {
            // Every U+FEFF is removed, not just a leading one, and Trim then drops the trailing
            // newline.
            return output.Replace("\uFEFF", "").Trim();
        }

        public static string Run(string exe, string arguments, IDictionary<string, string> environment = null)
        {
            using (Process p = Start(exe, arguments, environment))
            {
                // Stdout is read to the end before WaitForExit so a full pipe cannot block the
                // child while we wait.
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return Clean(output);
            }
        }

        public static string TempDir()
        {
            // The "N" format gives 32 hex digits with no hyphens.
            string dir = Path.Combine(Path.GetTempPath(), "dv-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }
    }
}
