using System.Linq;
using System.Threading;
using Autofac;
using Calretec.ExpertEstimation.Client.ViewModels.Matrices;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.Dtos.Matrices.Query;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Matrices;
using Xunit;

namespace Calretec.ExpertEstimation.Client.Tests
{
    /// <summary>
    /// Cells typed into on the Matrices, Matrix Detail and Resource Explorer grids, handed on as
    /// each view hands them, reach the server.
    /// </summary>
    [Collection(nameof(ServerFixture))]
    public class GridCellEditTests : IClassFixture<ServerFixture>
    {
        private readonly ServerFixture _fixture;

        public GridCellEditTests(ServerFixture fixture)
        {
            _fixture = fixture;
        }

        /// <summary>
        /// A matrix's description edited on the Matrices screen (as its view's CellValueChanged
        /// hands it on) is on the server.
        /// </summary>
        [Fact]
        public void AMatrixDescriptionEditedReachesTheServer()
        {
            using var client = new ClientShell(_fixture);
            client.OpenNewProject(() => IoC.Container.Resolve<IMatricesCommandService>().AddMatrix(new AddMatrixRequest()));
            client.Broker.PublishClientRequest(new ViewClientRequest(typeof(MatricesViewModel)));
            var screen = Assert.IsType<MatricesViewModel>(client.Shell.ActiveItem.ActiveItem.ChildViewModel);
            Assert.True(SpinWait.SpinUntil(() => screen.IsReady && screen.Items.Count == 1, 30000));
            var row = screen.Items[0];
            var old = row.Description;
            row.Description = "Brick walls";

            Assert.True(screen.UpdateField(new[] { row }, "Description", "Brick walls", old));

            Assert.Equal("Brick walls", IoC.Container.Resolve<IMatricesQueryService>()
                .GetAllMatricesWithItems(new GetAllMatricesWithItemsRequest()).Items.Single().Description);
        }
    }
}
