using System;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using Calretec.ExpertEstimation.InstallActions.Utils;
using Calretec.ExpertEstimation.Serialization;
using Calretec.ExpertEstimation.WebServices;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Contracts.WebServices.Requests;
using Calretec.ExpertEstimation.WebServices.Contracts.WebServices.Responses;
using Calretec.ExpertEstimation.WebServices.ProjectManagement;
using Xunit;

namespace Calretec.ExpertEstimation.Server.Tests
{
    [Collection("Server ports")]
    public class ServerTests
    {
        private const string BaseAddress = "net.tcp://localhost:5001/";

        internal static TResponse Call<TService, TResponse>(string name, Func<TService, TResponse> call)
        {
            ClientProtobufInit.Init();
            var binding = BindingFactory.Create(TransferMode.Buffered);
            binding.SendTimeout = TimeSpan.FromSeconds(30);
            var factory = new ChannelFactory<TService>(binding, new EndpointAddress(BaseAddress + name));
            ProtoOperationFormatting.Apply(factory.Endpoint);
            try
            {
                return call(factory.CreateChannel());
            }
            finally
            {
                factory.Abort();
            }
        }

        [Fact]
        public void A_project_created_through_WCF_is_found_again_after_a_restart()
        {
            using var server = new ServerProcess();
            server.Start("--script");
            Assert.True(server.WaitForOutput("Press Q to exit"), server.Output);

            var created = Call<IProjectManagementCommandService, CreateNewProjectResponse>("ProjectManagementCommand",
                s => s.CreateNewProject(new CreateNewProjectRequest
                {
                    // Guid.Empty (the default folder id) is the root folder.
                    ProjectDto = new CreateProjectDto { ProjectName = "Bridge" }
                }));
            Assert.True(created.ProjectId != Guid.Empty, string.Join(", ", created.ErrorMessages.Select(m => m.ErrorMessage)) + server.Output);
            Assert.Equal(0, server.Stop());

            server.Start("--script");
            Assert.True(server.WaitForOutput("Press Q to exit"), server.Output);
            // The root records stored at the first start are found, not added again.
            Assert.DoesNotContain("KeyDuplicate", server.Output);
            var projects = Call<IProjectManagementQueryService, GetProjectsResponse>("ProjectManagementQuery",
                s => s.GetProjects(new GetProjectsRequest()));
            Assert.Contains(projects.ProjectMetadata, p => p.Id == created.ProjectId && p.Name == "Bridge");
        }

        [Fact]
        public void The_certificate_the_install_actions_put_in_the_store_is_found_by_the_server()
        {
            var name = "ee-test-" + Guid.NewGuid().ToString("N");
            var certificate = CertificateGenerator.CreateSelfSignedCertificate(name, new[] { "localhost" });
            CertificateGenerator.InstallCertificateInWindowsStore(StoreLocation.CurrentUser, certificate);
            try
            {
                Assert.True(Infrastructure.X509CertificateUtils.Exists(StoreLocation.CurrentUser, name));
            }
            finally
            {
                CertificateGenerator.UnInstallCertificateInWindowsStore(StoreLocation.CurrentUser, certificate);
            }
        }
    }
}
