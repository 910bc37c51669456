using System;
using System.Linq;
using System.Threading;
using Autofac;
using Calretec.ExpertEstimation.Client.ViewActivators.Matrices;
using Calretec.ExpertEstimation.Client.ViewModels.Matrices;
using Calretec.ExpertEstimation.Client.ViewModels.MatrixDetail;
using Calretec.ExpertEstimation.Client.ViewModels.Resources;
using Calretec.ExpertEstimation.Client.Views;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Dtos.Matrices.Query;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Dtos.Projects.Query;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Dtos.Resources.Query;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.WebServices.CarbonProfiles;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Matrices;
using Calretec.ExpertEstimation.WebServices.Resource;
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

        /// <summary>
        /// A value typed into a matrix item's input attribute cell on Matrix Detail (opened as Go
        /// To Matrix Item opens it, the view handing the cell on by its column's attribute id) is
        /// on the server.
        /// </summary>
        [Fact]
        public void AMatrixItemsInputAttributeTypedReachesTheServer()
        {
            using var client = new ClientShell(_fixture);
            Guid matrixId = default, itemId = default;
            client.OpenNewProject(() =>
            {
                var service = IoC.Container.Resolve<IMatricesCommandService>();
                matrixId = service.AddMatrix(new AddMatrixRequest()).AddedItems.Single().Id;
                service.SaveMatrixAttributes(new SaveMatrixAttributesRequest { MatrixAttributes = new MatrixAttributeMetadataListDto
                {
                    MatrixId = matrixId,
                    MatrixAttributes = { new MatrixAttributeMetadataDto { Id = Guid.NewGuid(), MatrixId = matrixId, Name = "Height", AttributeType = MatrixAttributeType.Input } }
                } });
                itemId = service.AddMatrixItem(new AddMatrixItemRequest { MatrixId = matrixId, MatrixItemDto = new AddMatrixItemDto { Location = new MatrixItemLocation(1, 1), MatrixCostEstimateTemplateName = "Walls" } }).NewMatrixItemId;
            });
            IoC.Container.Resolve<IContextualViewActivator<MatrixDetailActivationContext>>().Activate(new MatrixDetailActivationContext(matrixId, itemId), true);
            MatrixDetailViewModel screen = null;
            Assert.True(SpinWait.SpinUntil(() => (screen = client.Shell.ActiveItem?.ActiveItem?.ChildViewModel as MatrixDetailViewModel) != null && screen.IsReady && screen.Items.Count == 1, 30000));
            var attribute = screen.Attributes.Single();
            screen.Items[0].Attributes[attribute.Id].Value = 2.5m;

            Assert.True(screen.UpdateAttribute(screen.Items[0], attribute.Id, 2.5m));

            Assert.Equal(2.5m, IoC.Container.Resolve<IMatricesQueryService>()
                .GetAllMatricesWithItems(new GetAllMatricesWithItemsRequest()).Items.Single().Items.Single().Attributes.Single().Value);
        }

        /// <summary>
        /// A resource's base rate edited in the Resource Explorer (the grid writes the row's model
        /// and its view hands the cell on) is on the server, and the calculated rate follows.
        /// </summary>
        [Fact]
        public void AResourcesBaseRateEditedInTheExplorerReachesTheServer()
        {
            using var client = new ClientShell(_fixture);
            Guid resourceId = default;
            client.OpenNewProject(() =>
            {
                IoC.Container.Resolve<ICarbonProfileCommandService>().AddProfile(new AddCarbonProfileRequest());
                resourceId = IoC.Container.Resolve<IResourceCommandService>().AddResourceWithDto(new AddResourceWithDtoRequest
                {
                    NewResource = new ResourceDto { Name = "BEAM", Unit = "m", ResourceType = ResourceType.Material, BaseQuantity = 1m, BaseRate = 80m, AppliedFactor = 1m,
                        CurrencyCode = IoC.Container.Resolve<IProjectQueryService>().GetProjectProperties(new GetProjectPropertiesRequest()).ProjectProperties.Currency.ProjectBaseCurrency,
                        ProjectId = IoC.Container.Resolve<ICurrentProject>().Id.Value }
                }).NewResource.Id;
            });
            client.Broker.PublishClientRequest(new ViewClientRequest(typeof(ResourceExplorerViewModel)));
            var screen = Assert.IsType<ResourceExplorerViewModel>(client.Shell.ActiveItem.ActiveItem.ChildViewModel);
            Assert.True(SpinWait.SpinUntil(() => screen.IsReady && screen.Items.Count == 1, 30000));
            var row = screen.Items[0];
            row.ResourceModel.BaseRate = 100m;

            Assert.True(screen.UpdateField(new[] { row }, "ResourceModel.BaseRate", 100m, 80m));

            var resource = IoC.Container.Resolve<IResourceQueryService>().GetSingleResource(new GetSingleResourceRequest { ResourceId = resourceId }).Resource;
            Assert.Equal((100m, 100m), (resource.BaseRate, resource.ResourceResult.CalculatedRate));

            // The carbon profile cell's editor sets the row's allocations; its cell change sends them on.
            var profile = IoC.Container.Resolve<ICarbonProfilesProvider>().GetAllProfiles().Single();
            var oldAllocations = row.CarbonProfileAllocations;
            row.CarbonProfileAllocations = new[] { new ResourceCarbonProfileAllocationItemModel(profile, 2m) };
            Assert.True(screen.UpdateField(new[] { row }, "CarbonProfileAllocations", row.CarbonProfileAllocations, oldAllocations));
            resource = IoC.Container.Resolve<IResourceQueryService>().GetSingleResource(new GetSingleResourceRequest { ResourceId = resourceId }).Resource;
            Assert.Equal((profile.Id, 2m), (resource.CarbonProfileAllocations.Single().CarbonProfileId, resource.CarbonProfileAllocations.Single().Multiplier));
        }
    }
}
