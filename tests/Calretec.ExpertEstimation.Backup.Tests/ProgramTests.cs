/*
 * Runs the backup program's non-public static Main by reflection and checks its exit codes,
 * console output and files. The constructor swaps Console.Out for a StringWriter and Dispose
 * restores it, and each instance works in its own temporary folder, deleted with all its contents.
 * The full backup test starts the server program on a fixed port, creates two projects over
 * net.tcp, then runs the backup twice to the same file name.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.ServiceModel;
using Calretec.ExpertEstimation.WebServices;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Contracts.WebServices.Requests;
using Calretec.ExpertEstimation.WebServices.ProjectManagement;
using Calretec.ExpertEstimation.Server.Tests;
using Xunit;

namespace Calretec.ExpertEstimation.Backup.Tests
{
    /// <summary>
    /// Runs the backup program through its Main; the backup runs against a copy of the server program.
    /// </summary>
    public class ProgramTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "ee-backup-" + Guid.NewGuid().ToString("N"));
        private readonly StringWriter _output = new StringWriter();
        /// <summary>
        /// Field initializers run before the constructor's SetOut, so this holds the writer that
        /// was there before, which Dispose puts back.
        /// </summary>
        private readonly TextWriter _originalOutput = Console.Out;

        public ProgramTests()
        {
            Directory.CreateDirectory(_dir);
            Console.SetOut(_output);
        }

        public void Dispose()
        {
            Console.SetOut(_originalOutput);
            Directory.Delete(_dir, true);
        }

        [Fact]
        public void MissingHostPrintsUsageAndExitsOne()
        {
            var code = Main("-f", Path.Combine(_dir, "bk.zip"));

            // Main returns the status code cast to int.
            Assert.Equal((int)StatusCode.InvalidArgument, code);
            Assert.Contains("\"host\" argument is missing", _output.ToString());
            Assert.Contains("Usage:", _output.ToString());
        }

        [Fact]
        public void UnreachablePortFailsTheConnectionTest()
        {
            // FreePort gives a port nothing listens on, so the connection test fails before any
            // backup file is made.
            var code = Main("-h", "localhost", "-p", FreePort().ToString(), "-f", Path.Combine(_dir, "bk.zip"));

            Assert.Equal((int)StatusCode.TestConnectionFailed, code);
            Assert.False(File.Exists(Path.Combine(_dir, "bk.zip")));
        }

        /// <summary>
        /// CreateProject builds its address from this constant too, so the port must be free on the
        /// machine running the tests.
        /// </summary>
        private const int Port = 5101;

        [Fact]
        public void BackupWritesOneEntryPerProjectOfTheServerAndNeverOverwrites()
        {
            using (var server = new ServerProcess(Port, 1334))
            {
                server.Start("--script");
                // The server's output is the failure message, so a start that never prints the
                // prompt shows why.
                Assert.True(server.WaitForOutput("Press Q to exit"), server.Output);
                CreateProject("Bridge");
                CreateProject("Tunnel");
                var file = Path.Combine(_dir, "bk.zip");
                var args = new[] { "-h", "localhost", "-p", Port.ToString(), "-f", file, "-a", "yes" };

                Assert.Equal(0, Main(args));
                // The second run finds bk.zip already there and writes bk (1).zip instead, as
                // checked below, leaving the first file as it was.
                Assert.Equal(0, Main(args));

                using (var zip = ZipFile.OpenRead(file))
                {
                    // Sorted so the check does not depend on the order entries were written in.
                    Assert.Equal(new[] { "Bridge.ee4", "Tunnel.ee4" }, zip.Entries.Select(e => e.FullName).OrderBy(n => n));
                    Assert.All(zip.Entries, e => Assert.True(e.Length > 0));
                }
                Assert.True(File.Exists(Path.Combine(_dir, "bk (1).zip")));
            }
        }

        private static void CreateProject(string name)
        {
            var factory = new ChannelFactory<IProjectManagementCommandService>(BindingFactory.Create(TransferMode.Buffered),
                new EndpointAddress($"net.tcp://localhost:{Port}/ProjectManagementCommand"));
            ProtoOperationFormatting.Apply(factory.Endpoint);
            try
            {
                var response = factory.CreateChannel().CreateNewProject(new CreateNewProjectRequest { ProjectDto = new CreateProjectDto { ProjectName = name } });
                Assert.NotEqual(Guid.Empty, response.ProjectId);
            }
            finally
            {
                // Abort tears the factory and its channel down at once, whether the call passed or
                // an assertion threw.
                factory.Abort();
            }
        }

        private static int Main(params string[] args)
        {
            // Invoke wraps any exception thrown inside Main in a TargetInvocationException.
            var main = typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
            return (int)main.Invoke(null, new object[] { args });
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // Port 0 makes the system pick a free port; the listener is stopped at once, so the
            // port is free, but not reserved, when Main tries it.
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
