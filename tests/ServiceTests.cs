/*
 * Runs FgService in console mode on a thread of its own and checks its start and stop. With a work
 * dir and a short timer it sends a file to its own name and receives it back. A stop requested
 * before the run still ends it, and a missing -workdir makes it print a notice and return.
 */
namespace VELRALIX.Tests
{
    using System;
    using System.IO;
    using System.Threading;
    using Obmemex.Fg.Service;
    using Xunit;

    [Collection("static settings")]
    public class ServiceTests
    {
        [Fact]
        public void RunsWithWorkdirUntilStopped()
        {
            string name = TestEnv.NewName();
            string dir = TestEnv.NewWorkDir(name, ("TimerInterval", "1"));
            TestEnv.WriteFile(dir, "out/" + name + "/report.txt", "to myself");
            Directory.SetCurrentDirectory(Path.GetTempPath());

            var service = new FgService(new string[0]);
            var thread = new Thread(() => service.RunConsole(new[] { "-workdir=" + dir }));
            thread.Start();
            string received = Path.Combine(dir, "in", name, "report.txt");
            // Sender and receiver share one name, so a single work dir both sends and receives;
            // WaitFor keeps checking until the received file appears.
            Assert.True(TestEnv.WaitFor(() => File.Exists(received), false));
            service.StopConsole();
            Assert.True(thread.Join(10000));

            Assert.Equal("to myself", File.ReadAllText(received));
            Assert.True(File.Exists(Path.Combine(dir, "sent", name, "report.txt")));
            string log = File.ReadAllText(Directory.GetFiles(Path.Combine(dir, "log"))[0]);
            Assert.Contains("Configuration loaded.", log);
            Assert.Contains("Finish work", log);
        }

        [Fact]
        public void StopBeforeTheWorkBeginsEndsTheRun()
        {
            string dir = TestEnv.NewWorkDir(TestEnv.NewName());
            var service = new FgService(new string[0]);
            // StopConsole comes before RunConsole starts, yet the run must still end; the thread
            // is background so a hang cannot keep the test host alive.
            service.StopConsole();
            var thread = new Thread(() => service.RunConsole(new[] { "-workdir=" + dir })) { IsBackground = true };
            thread.Start();
            Assert.True(thread.Join(10000));
        }

        [Fact]
        public void EndsWithoutWorkdir()
        {
            var output = new StringWriter();
            var console = Console.Out;
            Console.SetOut(output);
            try
            {
                new FgService(new string[0]).RunConsole(new string[0]);
            }
            finally
            {
                // Console output is restored even if RunConsole throws.
                Console.SetOut(console);
            }
            Assert.Contains("No '-workdir' parameter found", output.ToString());
        }
    }
}
