/*
 * xUnit tests that run the monitor program's entry point in-process and capture its console
 * output. They check that a command is started in the given folder, with its arguments intact,
 * once a watched process ends while the monitor file exists; that nothing starts when that file is
 * missing; and that bad arguments are rejected. The tests rely on Unix tools such as sleep, true,
 * sh and touch.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace WDDiscoveryMonitor.Tests
{
    public class ProgramTests
    {
        private static string RunMain(params string[] args)
        {
            var output = new StringWriter();
            var previous = Console.Out;
            Console.SetOut(output);
            try
            {
                // The entry point is invoked by reflection with the arguments as its single
                // string[] parameter; Console.Out is restored in finally even if it throws.
                typeof(Program).Assembly.EntryPoint.Invoke(null, new object[] { args });
            }
            finally
            {
                Console.SetOut(previous);
            }
            return output.ToString();
        }

        private static string NewFolder()
        {
            var folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            return folder;
        }

        [Fact]
        public void StartsCommandWhenProcessEndsAndMonitorFileExists()
        {
            var folder = NewFolder();
            var monitorFile = Path.Combine(folder, "monitor");
            File.WriteAllText(monitorFile, "");
            var watched = Process.Start("sleep", "1");

            // Arguments are pid, monitor file, working folder, then the command and its arguments;
            // sh takes "sh" as $0, so $1 is the quoted phrase, which must reach out.txt unsplit.
            var log = RunMain(watched.Id.ToString(), monitorFile, folder,
                "sh", "-c", "printf '%s' \"$1\" > out.txt", "sh", "say \"hi there\"");

            Assert.True(watched.HasExited);
            Assert.Contains("Starting sh in " + folder, log);
            var outFile = Path.Combine(folder, "out.txt");
            // The started command runs on its own, so the test polls up to 100 times 50 ms, about
            // five seconds, until out.txt exists and is non-empty.
            for (var i = 0; i < 100 && (!File.Exists(outFile) || new FileInfo(outFile).Length == 0); i++)
            {
                Thread.Sleep(50);
            }
            Assert.Equal("say \"hi there\"", File.ReadAllText(outFile));
        }

        [Fact]
        public void StartsNothingWhenMonitorFileIsMissing()
        {
            var folder = NewFolder();
            var ended = Process.Start("true");
            ended.WaitForExit();

            var log = RunMain(ended.Id.ToString(), Path.Combine(folder, "missing"), folder, "touch", "out.txt");

            Assert.DoesNotContain("Starting", log);
            Assert.EndsWith("exiting" + Environment.NewLine, log);
        }

        [Fact]
        public void ParserRejectsTooFewArgumentsAndNonNumericPid()
        {
            var parser = new ArgumentsParser();

            // Three arguments are too few because a command is needed; a non-numeric pid fails
            // with FormatException.
            Assert.Throws<ArgumentException>(() => parser.Parse(new[] { "1", "monitor", "dir" }));
            Assert.Throws<FormatException>(() => parser.Parse(new[] { "pid", "monitor", "dir", "cmd" }));
        }
    }
}
