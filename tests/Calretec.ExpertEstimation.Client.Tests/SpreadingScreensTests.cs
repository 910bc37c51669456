/*
 * Checks the spread groups screen against a running server copy. A client container built for the
 * server's base address creates a project, makes it the current one and adds a spread group
 * through the command service. The screen then populates itself from the query service. The
 * current project id is set before the add and before the screen reads, because neither request
 * names a project.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Autofac;
using Calretec.ExpertEstimation.Client.ViewModels.Spreading.SpreadGroup;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.ProjectManagement;
using Calretec.ExpertEstimation.WebServices.SpreadGroup;
using Xunit;

namespace Calretec.ExpertEstimation.Client.Tests
{
    public class SpreadingScreensTests : IClassFixture<ServerFixture>
    {
        private readonly ServerFixture _fixture;

        public SpreadingScreensTests(ServerFixture fixture)
        {
            _fixture = fixture;
            // The constructor fails each test at once if the fixture's server did not start, with
            // the server's output as the message.
            Assert.True(fixture.Started, fixture.Server.Output);
        }

        /// <summary>
        /// The spread groups screen shows the spread group added to a new project on a server copy,
        /// read through the client's spread group query service.
        /// </summary>
        [Fact]
        public void SpreadGroupsScreenShowsTheProjectsSpreadGroupFromTheServer()
        {
            using (var container = ClientContainer.Build(_fixture.Server.BaseAddress, new List<IClientChannel>()))
            {
                container.Resolve<ICurrentProject>().Id = container.Resolve<IProjectManagementCommandService>()
                    .CreateNewProject(new CreateNewProjectRequest { ProjectDto = new CreateProjectDto { ProjectName = "Viaduct" } }).ProjectId;
                Assert.True(container.Resolve<ISpreadGroupCommandService>().AddSpreadGroup(new AddSpreadGroupRequest()).Success, _fixture.Server.Output);
                // The screen is built directly rather than through the broker, with the
                // container's query service, so PopulateData reads from the server copy.
                var screen = new SpreadGroupViewModel(container.Resolve<IClientEventBroker>(), null, container.Resolve<ISpreadGroupQueryService>());

                screen.PopulateData();

                // A fresh project with one spread group added gives exactly one item, and
                // PopulateData makes that item the focused one.
                Assert.Single(screen.Items);
                Assert.Same(screen.Items[0], screen.FocusedItem);
            }
        }
    }
}
