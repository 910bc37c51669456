using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.ServiceModel;
using System.Text;
using Calretec.ExpertEstimation.Backup.Infrastructure;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Dtos.Projects.Query;
using Calretec.ExpertEstimation.WebServices.Contracts.WebServices.Requests;
using Calretec.ExpertEstimation.WebServices.Contracts.WebServices.Responses;
using Calretec.ExpertEstimation.WebServices.ProjectManagement;
using ProtoBuf.ServiceModel;
using Xunit;

namespace Calretec.ExpertEstimation.Backup.Tests
{
    /// <summary>
    /// Runs the backup program through its Main, against a fake server on a free localhost port
    /// where one is needed.
    /// </summary>
    public class ProgramTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "ee-backup-" + Guid.NewGuid().ToString("N"));
        private readonly StringWriter _output = new StringWriter();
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

            Assert.Equal((int)StatusCode.InvalidArgument, code);
            Assert.Contains("\"host\" argument is missing", _output.ToString());
            Assert.Contains("Usage:", _output.ToString());
        }

        [Fact]
        public void UnreachablePortFailsTheConnectionTest()
        {
            var code = Main("-h", "localhost", "-p", FreePort().ToString(), "-f", Path.Combine(_dir, "bk.zip"));

            Assert.Equal((int)StatusCode.TestConnectionFailed, code);
            Assert.False(File.Exists(Path.Combine(_dir, "bk.zip")));
        }

        [Fact]
        public void BackupWritesOneEntryPerProjectAndNeverOverwrites()
        {
            var port = FreePort();
            var server = new FakeServer();
            // Mono opens one socket per listen address, so the three endpoints share one listener.
            var root = new Uri($"net.tcp://localhost:{port}/");
            var host = new ServiceHost(server);
            var binding = BindingFactory.Create();
            host.AddServiceEndpoint(typeof(IFakeManagementQuery), binding, new Uri(root, "ProjectManagementQuery"), root);
            host.AddServiceEndpoint(typeof(IFakeProjectQuery), binding, new Uri(root, "ProjectQuery"), root);
            host.AddServiceEndpoint(typeof(IFakeManagementCommand), binding, new Uri(root, "ProjectManagementCommand"), root);
            foreach (var endpoint in host.Description.Endpoints)
            {
                Calretec.ExpertEstimation.WebServices.ProtoOperationFormatting.Apply(endpoint);
            }
            host.Open();
            try
            {
                var file = Path.Combine(_dir, "bk.zip");
                var args = new[] { "-h", "localhost", "-p", port.ToString(), "-f", file, "-a", "yes" };

                Assert.Equal(0, Main(args));
                Assert.Equal(0, Main(args));

                using (var zip = ZipFile.OpenRead(file))
                {
                    var entries = zip.Entries.ToDictionary(e => e.FullName, e => new StreamReader(e.Open()).ReadToEnd());
                    Assert.Equal(new Dictionary<string, string> { ["Bridge.ee4"] = "Bridge-data", ["Tunnel.ee4"] = "Tunnel-data" }, entries);
                }
                Assert.True(File.Exists(Path.Combine(_dir, "bk (1).zip")));
                Assert.All(server.Exports, r => Assert.True(r.ExportId && r.WithAttachments));
            }
            finally
            {
                host.Close();
            }
        }

        private static int Main(params string[] args)
        {
            var main = typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
            return (int)main.Invoke(null, new object[] { args });
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        // The server's three contracts on the wire (same contract names), cut to the operations the backup calls.
        [ServiceContract(Name = "ProjectManagementQuery")]
        public interface IFakeManagementQuery
        {
            [OperationContract, ProtoBehavior]
            GetEnvironmentResponse GetEnvironment(GetEnvironmentRequest request);
        }

        [ServiceContract(Name = "ProjectQueryService")]
        public interface IFakeProjectQuery
        {
            [OperationContract, ProtoBehavior]
            GetProjectNamesByIdResponse GetProjectNamesById(GetProjectNamesByIdRequest request);
        }

        [ServiceContract(Name = "ProjectManagementCommand")]
        public interface IFakeManagementCommand
        {
            [OperationContract, ProtoBehavior]
            ExportProjectResponse ExportProject(ExportProjectRequest request);
        }

        [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
        public class FakeServer : IFakeManagementQuery, IFakeProjectQuery, IFakeManagementCommand
        {
            private readonly Dictionary<Guid, string> _projects = new Dictionary<Guid, string>
            {
                [Guid.NewGuid()] = "Bridge",
                [Guid.NewGuid()] = "Tunnel"
            };

            public List<ExportProjectRequest> Exports { get; } = new List<ExportProjectRequest>();

            public GetEnvironmentResponse GetEnvironment(GetEnvironmentRequest request) => new GetEnvironmentResponse();

            public GetProjectNamesByIdResponse GetProjectNamesById(GetProjectNamesByIdRequest request) =>
                new GetProjectNamesByIdResponse { ProjectNamesAndIds = new ProjectNamesAndIdDto { ProjectNamesByProjectId = _projects } };

            public ExportProjectResponse ExportProject(ExportProjectRequest request)
            {
                lock (Exports) Exports.Add(request);
                var name = _projects[request.Id];
                var data = Encoding.ASCII.GetBytes(name + "-data");
                return new ExportProjectResponse { ProjectName = name, Data = new[] { data.Take(3).ToArray(), data.Skip(3).ToArray() } };
            }
        }
    }
}
