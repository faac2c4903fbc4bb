/*
 * Runs the install utility's entry point in this process against a service table the tests write
 * themselves, and checks exit codes and captured console text. The static constructor makes a
 * temporary folder and a shell script that sleeps, and points VRS_SERVICE_TABLE at the table. Each
 * test's constructor rewrites the table, so every test starts with both services stopped. Run
 * swaps Console.Out for a buffer around the call and leaves the trimmed text in the shared Output
 * field, so each check of Output reads the latest Run.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using Xunit;

namespace InstallUtil.Tests
{
    /// <summary>
    /// Runs the install utility's own entry point on a service table, commands and XML files of
    /// the test's own.
    /// </summary>
    public class InstallUtilTests
    {
        static readonly string Folder = Path.Combine(Path.GetTempPath(), "installutil-tests-" + Guid.NewGuid().ToString("N"));
        static readonly string Table = Path.Combine(Folder, "services.txt");
        static readonly string Sleeper = Path.Combine(Folder, "sleeper.exe");

        static InstallUtilTests()
        {
            Directory.CreateDirectory(Folder);
            // The .exe ending matters: a service path without it names no executable for
            // stopsvcbyexe. exec replaces the shell with sleep, so the process started for this
            // path is sleep itself.
            File.WriteAllText(Sleeper, "#!/bin/sh\nexec sleep \"$1\"\n");
            Process.Start("chmod", "+x " + Sleeper).WaitForExit();
            Environment.SetEnvironmentVariable("VRS_SERVICE_TABLE", Table);
        }

        public InstallUtilTests()
        {
            // Fields are split by '|': name, display name, command line, start setting, state, and
            // a process id that is 0 while stopped. The second row's command has no .exe, for the
            // case checked at the end of the first test.
            File.WriteAllText(Table, "Sleeper|Sleeper Service|" + Sleeper + " 600|Manual|Stopped|0\n" +
                                     "NoExe|No Exe Service|abcdef|Manual|Stopped|0\n");
        }

        static string Output;

        /// <summary>
        /// Console.Out is process-wide, so the old writer is put back in finally even when the
        /// entry point throws. The cast expects Main to return int.
        /// </summary>
        static int Run(params string[] args)
        {
            StringWriter output = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(output);
            try
            {
                return (int)Assembly.Load("VRSInstallUtil").EntryPoint.Invoke(null, new object[] { args });
            }
            finally
            {
                Console.SetOut(console);
                Output = output.ToString().Trim();
            }
        }

        static int SleeperProcess()
        {
            string line = Array.Find(File.ReadAllLines(Table), l => l.StartsWith("Sleeper|"));
            // The process id is the field after the last '|'. For "Sleeper|...|Running|4242" the
            // parse reads 4242.
            return int.Parse(line.Substring(line.LastIndexOf('|') + 1));
        }

        [Fact]
        public void Stops_the_service_that_runs_an_executable()
        {
            Assert.Equal(0, Run("startsvc", "Sleeper"));
            // The process handle is taken before the stop, so WaitForExit can confirm that the
            // stopped process really ended.
            Process sleeper = Process.GetProcessById(SleeperProcess());
            Assert.Equal(0, Run("stopsvcbyexe", Sleeper));
            Assert.Equal("Sleeper stopped", Output);
            Assert.True(sleeper.WaitForExit(5000));
            Assert.Equal(0, Run("stopsvcbyexe", Sleeper, "-short"));
            Assert.Equal("Sleeper was already stopped", Output);
            Assert.Equal(1, Run("stopsvcbyexe", Path.Combine(Folder, "other.exe")));
            // A service path without ".exe" names no executable, not its first three characters.
            Assert.Equal(1, Run("stopsvcbyexe", "abc"));
            Assert.Equal("No service runs abc", Output);
        }

        [Fact]
        public void Starts_and_stops_a_service_by_name()
        {
            Assert.Equal(0, Run("stopsvc", "Sleeper"));
            Assert.Equal("Sleeper already stopped", Output);
            Assert.Equal(0, Run("startsvc", "Sleeper"));
            Assert.Equal("Sleeper started", Output);
            Assert.Contains("|Running|", File.ReadAllText(Table));
            Assert.Equal(0, Run("startsvc", "Sleeper"));
            Assert.Equal("Sleeper already running", Output);
            Process sleeper = Process.GetProcessById(SleeperProcess());
            Assert.Equal(0, Run("stopsvc", "Sleeper"));
            Assert.Equal("Sleeper stopped", Output);
            Assert.True(sleeper.WaitForExit(5000));
            Assert.Equal(1, Run("startsvc", "Nobody"));
        }

        [Fact]
        public void Shows_a_services_information()
        {
            Assert.Equal(0, Run("svcinfo", "Sleeper"));
            Assert.Contains("PathName=" + Sleeper + " 600", Output);
            Assert.Contains("DisplayName=Sleeper Service", Output);
            Assert.Contains("State=Stopped", Output);
            Assert.Equal(1, Run("svcinfo", "Nobody"));
        }

        [Fact]
        public void Runs_a_command_and_waits_for_it()
        {
            // The arguments are the program, the working folder and one argument string. The
            // child's exit code 3 comes back as the utility's own exit code.
            Assert.Equal(3, Run("run", "/bin/sh", Folder, "-c \"exit 3\""));
            Assert.Equal("Exit code 3", Output);
            // While sleep 5 is still running, the extra 500 makes the run give up, print Timed out
            // and return 1.
            Assert.Equal(1, Run("run", Sleeper, Folder, "5", "500"));
            Assert.Equal("Timed out", Output);
            Assert.Equal(1, Run("run", Path.Combine(Folder, "missing"), Folder, ""));
            Assert.StartsWith("Cannot run " + Path.Combine(Folder, "missing"), Output);
        }

        [Fact]
        public void Sets_an_attribute_on_an_element_path_creating_the_missing_elements()
        {
            string file = Path.Combine(Folder, "settings.xml");
            File.WriteAllText(file, "<configuration xmlns=\"urn:example\"><appSettings><add key=\"A\" value=\"1\"/></appSettings></configuration>");
            // Path steps match the namespaced elements by their local names. The second call
            // creates client and endpoint under the root in the same default namespace, which is
            // why the expected text shows no xmlns on them.
            Assert.Equal(0, Run("xmlset", file, "configuration/appSettings/add", "value", "2"));
            Assert.Equal(0, Run("xmlset", file, "configuration/client/endpoint", "address", "http://localhost:3581"));
            // The file is written with an XML declaration and two-space indents. Line endings are
            // normalised before the comparison.
            Assert.Equal("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<configuration xmlns=\"urn:example\">\n  <appSettings>\n" +
                         "    <add key=\"A\" value=\"2\" />\n  </appSettings>\n  <client>\n    <endpoint address=\"http://localhost:3581\" />\n" +
                         "  </client>\n</configuration>", File.ReadAllText(file).Replace("\r\n", "\n"));
            // A path whose first step differs from the root element fails with 1 instead of adding
            // a second root.
            Assert.Equal(1, Run("xmlset", file, "other/x", "a", "b"));
        }

        [Fact]
        public void An_unknown_operation_shows_the_usage()
        {
            // Exit code 2 sets a usage error apart from the 1 of a failed operation.
            Assert.Equal(2, Run("install"));
            Assert.StartsWith("Usage: VRSInstallUtil", Output);
        }
    }
}
