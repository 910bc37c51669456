/*
 * Checks BackupEngine with its three web services replaced by Castle DynamicProxy interface
 * proxies, each call answered by a test lambda. The project query service returns two project ids
 * and the management query service answers every call with null. The export command succeeds for
 * one project and fails for the other. The engine writes to a temporary zip, and the test checks
 * both its status code and the zip's entries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Castle.DynamicProxy;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Dtos.Projects.Query;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.ProjectManagement;
using Xunit;

namespace Calretec.ExpertEstimation.Backup.Tests
{
    /// <summary>
    /// Runs the backup engine against services that answer as the server does.
    /// </summary>
    public class BackupEngineTests : IDisposable
    {
        /// <summary>
        /// A fresh GUID per instance keeps tests from sharing a file; xUnit makes one instance per
        /// test, so Dispose removes only this test's zip, and File.Delete does not throw if the
        /// file was never written.
        /// </summary>
        private readonly string _file = Path.Combine(Path.GetTempPath(), "ee-backup-" + Guid.NewGuid().ToString("N") + ".zip");

        public void Dispose()
        {
            File.Delete(_file);
        }

        [Fact]
        public void AProjectTheServerFailsToExportFailsTheBackupAndTheOthersAreBackedUp()
        {
            var bridge = Guid.NewGuid();
            var tunnel = Guid.NewGuid();
            var projects = new GetProjectNamesByIdResponse
            {
                ProjectNamesAndIds = new ProjectNamesAndIdDto { ProjectNamesByProjectId = new Dictionary<Guid, string> { { bridge, "Bridge" }, { tunnel, "Tunnel" } } }
            };
            // The server answers a failed export with its error message and no data.
            var engine = new BackupEngine(
                Service<IProjectQueryService>(call => projects),
                Service<IProjectManagementQueryService>(call => null),
                Service<IProjectManagementCommandService>(call => ((ExportProjectRequest)call.Arguments[0]).Id == bridge
                    ? new ExportProjectResponse { ProjectName = "Bridge", Data = new[] { new byte[] { 1, 2, 3 } } }
                    : new ExportProjectResponse { ProjectName = "Project Export Error", ErrorMessages = { new ResponseMessage { ErrorMessage = "An error occurred exporting the project." } } }),
                new FileStreamFactory());

            engine.Run(_file, false);

            // One failed export is enough for ExportFailed, even though Bridge's export succeeded.
            Assert.Equal(StatusCode.ExportFailed, engine.StatusCode);
            using (var zip = ZipFile.OpenRead(_file))
            {
                // Only Bridge's entry, named from the export's project name plus .ee4; the failed
                // export adds no entry, not even under its "Project Export Error" name.
                Assert.Equal(new[] { "Bridge.ee4" }, zip.Entries.Select(e => e.FullName));
            }
        }

        /// <summary>
        /// A proxy without target has no implementation behind it, so every member of TService,
        /// whatever its signature, is answered by the given lambda.
        /// </summary>
        private static TService Service<TService>(Func<IInvocation, object> answer) where TService : class
        {
            return new ProxyGenerator().CreateInterfaceProxyWithoutTarget<TService>(new Answer(answer));
        }

        private sealed class Answer : IInterceptor
        {
            private readonly Func<IInvocation, object> _answer;

            public Answer(Func<IInvocation, object> answer)
            {
                _answer = answer;
            }

            public void Intercept(IInvocation invocation)
            {
                // The lambda's result goes back to the caller as is; the lambda can read the
                // call's arguments through the invocation, as the export answer does with
                // Arguments[0].
                invocation.ReturnValue = _answer(invocation);
            }
        }
    }
}
