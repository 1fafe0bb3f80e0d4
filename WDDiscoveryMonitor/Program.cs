/*
 * Waits for the process with the given id to exit, then starts the given command in the given
 * working directory if the monitor file exists at that point. Main parses the arguments, waits on
 * the process, checks the file and launches, quoting each argument through QuoteArgument. Any
 * exception is logged to the console instead of propagating, and "exiting" is logged last.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;

namespace WDDiscoveryMonitor
{
    internal class Program
    {
        private static void Main(string[] args)
        {
            Console.CancelKeyPress += Console_CancelKeyPress;
            try
            {
                var parser = new ArgumentsParser();
                var data = parser.Parse(args);

                Log($"Running with params: {data.Pid}, {data.MonitorFilePath}, {data.StartCommand}, {string.Join(" ", data.StartCommandArgs)}");

                Process process = null;
                // GetProcessById throws ArgumentException when no process has that id, so the wait
                // is skipped and the file check runs at once.
                try
                {
                    process = Process.GetProcessById(data.Pid);
                }
                catch (ArgumentException)
                {
                }
                if (process != null)
                {
                    process.WaitForExit();
                }

                if (File.Exists(data.MonitorFilePath))
                {
                    var startArgs = string.Join(" ", data.StartCommandArgs.Select(a => QuoteArgument(a)));

                    var processInfo = new ProcessStartInfo(data.StartCommand, startArgs);
                    processInfo.WorkingDirectory = data.WorkingDir;
                    Log($"Starting {processInfo.FileName} in {processInfo.WorkingDirectory} with args {processInfo.Arguments}");

                    Process.Start(processInfo);
                }
            }
            catch (Exception ex)
            {
                Log(ex.ToString());
            }
            Log("exiting");
        }

        /// <summary>
        /// Wraps an argument in double quotes, doubling backslashes only where they come before a
        /// quote or the closing quote. For example, a"b becomes "a\"b" and C:\dir\ becomes
        /// "C:\dir\\". A null argument becomes "".
        /// </summary>
        private static string QuoteArgument(string arg)
        {
            var builder = new StringBuilder("\"");
            var backslashes = 0;
            foreach (var c in arg ?? string.Empty)
            {
                if (c == '\\')
                {
                    backslashes++;
                    continue;
                }
                if (c == '"')
                {
                    builder.Append('\\', backslashes * 2 + 1);
                }
                else
                {
                    builder.Append('\\', backslashes);
                }
                builder.Append(c);
                backslashes = 0;
            }
            builder.Append('\\', backslashes * 2);
            builder.Append('"');
            return builder.ToString();
        }

        private static void Console_CancelKeyPress(object sender, ConsoleCancelEventArgs e)
        {
            // Leaving Cancel false lets Ctrl+C end the process as usual.
            e.Cancel = false;
        }

        private static void Log(string message)
        {
            Console.WriteLine(message);
        }
    }
}
