using System;
using System.Linq;
using System.Threading;
using Autofac;
using Autofac.Builder;
using Castle.DynamicProxy;
using Calretec.ExpertEstimation.Client.Infrastructure.Messaging;
using Calretec.ExpertEstimation.Client.ViewModels.Resources.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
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
    /// Cells typed into on the Matrices, Matrix Detail and Resource Explorer grids and folder tree,
    /// handed on as each view hands them, reach the server; so do the Resource Explorer's Add
    /// Resource and F10.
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

        /// <summary>
        /// A folder under Labour renamed on the Resource Explorer's folder tree (as its view hands
        /// the Name cell on) has that name on the server.
        /// </summary>
        [Fact]
        public void AResourceFolderRenamedInTheExplorerReachesTheServer()
        {
            using var client = new ClientShell(_fixture);
            var service = IoC.Container.Resolve<IResourceQueryService>();
            client.OpenNewProject(() =>
            {
                // The project's own folders are those of the project it subscribed to, as opening it does.
                IoC.Container.Resolve<IClientMessageSubscriptionManager>().Subscribe();
                IoC.Container.Resolve<IResourceCommandService>().AddCategoryFolder(new AddCategoryFolderRequest
                {
                    ParentId = service.GetFolders(new GetFoldersRequest()).Folders.Single(f => f.Name == "Labour" && f.ParentId == Guid.Empty).Id
                });
            });
            client.Broker.PublishClientRequest(new ViewClientRequest(typeof(ResourceExplorerViewModel)));
            var screen = Assert.IsType<ResourceExplorerViewModel>(client.Shell.ActiveItem.ActiveItem.ChildViewModel);
            FolderItemViewModel folder = null;
            // The folders fill in the background: a read while they change is tried again.
            Assert.True(SpinWait.SpinUntil(() =>
            {
                try
                {
                    return screen.IsReady && (folder = screen.Folders.SingleOrDefault(f => f.Name == "New Folder")) != null;
                }
                catch (InvalidOperationException)
                {
                    return false;
                }
            }, 30000));
            folder.Name = "Footings";

            Assert.True(screen.UpdateFolderField(folder, "Name", "Footings", "New Folder"));

            Assert.Equal("Footings", service.GetFolders(new GetFoldersRequest()).Folders.Single(f => f.Id == folder.Id).Name);
        }

        /// <summary>
        /// F10 twice on a base resource just made by Add Resource puts it back in the state it was
        /// created with (through Confirmed).
        /// </summary>
        [Fact]
        public void F10TwiceOnANewBaseResourceLeavesItInTheStateItWasCreatedWith()
        {
            using var client = new ClientShell(_fixture);
            var screen = AddResource(client, null);
            var created = ResourceOnServer().State;

            TakeOffAndLayoutTests.Run(client, screen.LockScope, typeof(ToggleFinishResourceStateAction));
            // The screen reads its rows again after each change: the state is the focused row's.
            Assert.True(SpinWait.SpinUntil(() => screen.FocusedResource?.State == ResourceState.Confirmed, 30000));
            TakeOffAndLayoutTests.Run(client, screen.LockScope, typeof(ToggleFinishResourceStateAction));
            Assert.True(SpinWait.SpinUntil(() => screen.FocusedResource?.State is { } state && state != ResourceState.Confirmed, 30000));

            Assert.Equal(created, ResourceOnServer().State);
        }

        /// <summary>
        /// A resource made by Add Resource with a code typed in its dialog has that code on the
        /// server.
        /// </summary>
        [Fact]
        public void AResourceAddedWithACodeHasItOnTheServer()
        {
            using var client = new ClientShell(_fixture);
            AddResource(client, "BR-01");

            Assert.Equal("BR-01", ResourceOnServer().Code);
        }

        /// <summary>
        /// Resource Explorer › Add Resource (the client licensed, the project's messages followed),
        /// the user naming a material BRICK in its dialog and typing the code given: the new row.
        /// </summary>
        private static ResourceExplorerViewModel AddResource(ClientShell client, string code)
        {
            TakeOffAndLayoutTests.LicensedForPremium();
            IoC.Container.ComponentRegistry.Register(RegistrationBuilder.CreateRegistration(RegistrationBuilder.ForDelegate((_, _) =>
                new ProxyGenerator().CreateInterfaceProxyWithoutTarget<IModalDialogProvider>(new Answers(call =>
                {
                    var dialog = (AddResourceViewModel)call.Arguments[0];
                    (dialog.Name, dialog.Code) = ("BRICK", code);
                    return true;
                }))).As<IModalDialogProvider>()));
            // The project's messages and own folders, as opening it subscribes to them.
            client.OpenNewProject(() => IoC.Container.Resolve<IClientMessageSubscriptionManager>().Subscribe());
            client.Broker.PublishClientRequest(new ViewClientRequest(typeof(ResourceExplorerViewModel)));
            var screen = Assert.IsType<ResourceExplorerViewModel>(client.Shell.ActiveItem.ActiveItem.ChildViewModel);
            Assert.True(SpinWait.SpinUntil(() => screen.IsReady, 30000));
            TakeOffAndLayoutTests.Run(client, screen.LockScope, typeof(AddResourceAction));
            Assert.True(SpinWait.SpinUntil(() => screen.Items.Count == 1, 30000));
            return screen;
        }

        private static ResourceDto ResourceOnServer() =>
            IoC.Container.Resolve<IResourceQueryService>().GetResourceSchedule(new GetResourceScheduleRequest()).ResourceSchedule.Resources.Single();
    }
}
