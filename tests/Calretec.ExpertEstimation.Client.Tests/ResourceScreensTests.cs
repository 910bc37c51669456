using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using System.Xml.Linq;
using Autofac;
using Caliburn.Micro;
using Castle.DynamicProxy;
using DevExpress.Xpf.Grid;
using Calretec.ExpertEstimation.Client.Extensions;
using Calretec.ExpertEstimation.Client.Infrastructure.Results;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.Providers.CostSchedule;
using Calretec.ExpertEstimation.Client.Providers.ResourceCalculationSheet;
using Calretec.ExpertEstimation.Client.ViewModels.File.Projects.Create;
using Calretec.ExpertEstimation.Client.ViewModels.Loading;
using Calretec.ExpertEstimation.Client.ViewModels.ResourceCalculationSheetPenaltyRates;
using Calretec.ExpertEstimation.Client.ViewModels.Resources;
using Calretec.ExpertEstimation.Client.ViewModels.Shell;
using Calretec.ExpertEstimation.Client.Views.Resources;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker.Interceptors;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.ClientInfrastructure.WebServiceClient;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Dtos.Projects.Query;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.WebServices.CarbonProfiles;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Project;
using Calretec.ExpertEstimation.WebServices.ProjectManagement;
using Calretec.ExpertEstimation.WebServices.Resource;
using Calretec.ExpertEstimation.WebServices.ResourceCalculationTemplate;
using Xunit;

namespace Calretec.ExpertEstimation.Client.Tests
{
    public class ResourceScreensTests
    {
        private static readonly ProxyGenerator Generator = new ProxyGenerator();

        private static T Proxy<T>(Func<IInvocation, object> answer) where T : class =>
            Generator.CreateInterfaceProxyWithoutTarget<T>(new Answers(answer));

        /// <summary>
        /// The resources job: the folders hang under the "All Resources" root, a folder shows the
        /// resources of it and its subfolders, and the focused folder reaches the ribbon actions.
        /// </summary>
        [Fact]
        public void ResourceExplorerShowsTheFocusedFolderWithItsSubfoldersAndPublishesTheFolder()
        {
            var projectId = Guid.NewGuid();
            var labour = new FolderModel(Guid.NewGuid(), Guid.Empty, "Labour", projectId, projectId, true);
            var trades = new FolderModel(Guid.NewGuid(), labour.Id, "Trades", projectId, projectId);
            var plant = new FolderModel(Guid.NewGuid(), Guid.Empty, "Plant", projectId, projectId, true);
            var resources = new[]
            {
                new ResourceModel { Name = "CARPENTER", FolderId = trades.Id },
                new ResourceModel { Name = "FOREMAN", FolderId = labour.Id },
                new ResourceModel { Name = "CRANE", FolderId = plant.Id }
            };
            var provider = Proxy<IResourceProvider>(i => i.Method.Name switch
            {
                nameof(IResourceProvider.GetLocalCategoryFolders) => new[] { labour, trades, plant },
                nameof(IResourceProvider.GetLocalResources) => resources,
                _ => i.Method.ReturnType.IsValueType ? Activator.CreateInstance(i.Method.ReturnType) : null
            });
            var broker = new ClientEventBroker(new IMessageInterceptor[0]);
            var screen = new ResourceExplorerViewModel(broker, null, provider);
            broker.Subscribe(screen);
            var labourPublished = new System.Threading.ManualResetEventSlim();
            var listener = new FolderListener(f =>
            {
                if (f?.Id == labour.Id)
                {
                    labourPublished.Set();
                }
            }, screen.LockScope);
            broker.Subscribe(listener);

            screen.PopulateData();
            Assert.Equal(3, screen.Items.Count);
            Assert.True(screen.Folders[0].IsRootElement());

            screen.FocusedFolder = screen.Folders.Single(f => f.Id == labour.Id);
            var folders = new GetLineItemsClientRequest<FolderItemViewModel>(screen.LockScope);
            broker.PublishClientRequest(folders, false);

            Assert.Equal(new[] { "CARPENTER", "FOREMAN" }, screen.Items.Select(r => r.Name).ToArray());
            Assert.Same(screen.Folders, folders.Items);
            // The broker hands messages over on another thread, so a later publish (the root's) may
            // come after the focused folder's.
            Assert.True(labourPublished.Wait(TimeSpan.FromSeconds(10)));
            GC.KeepAlive(listener);
        }

        /// <summary>
        /// Penalty rates are saved only with unique, non-empty names, as the sheet's list.
        /// </summary>
        [Fact]
        public void PenaltyRateClassificationsRefuseDuplicateNamesAndSaveTheSheetsList()
        {
            var sheetId = Guid.NewGuid();
            var provider = Proxy<IResourceCalculationTemplatesProvider>(i =>
                i.Method.Name == nameof(IResourceCalculationTemplatesProvider.GetPenaltyRateClassifications)
                    ? new BindableCollectionEx<PenaltyRateClassificationViewModel>(new[]
                    {
                        new PenaltyRateClassificationViewModel(Guid.Empty) { Name = "Ordinary", Factor = 1m },
                        new PenaltyRateClassificationViewModel(Guid.Empty) { Name = "Overtime", Factor = 1.5m }
                    }, false)
                    : null);
            var screen = new PenaltyRateClassificationsViewModel(new ClientEventBroker(new IMessageInterceptor[0]), null, provider, null, sheetId);
            screen.PopulateData();

            screen.PenaltyRateClassifications[1].Name = " ordinary ";
            var duplicate = new CanSaveClientRequest(screen.LockScope);
            screen.Handle(duplicate);
            screen.PenaltyRateClassifications[1].Name = "Double time";
            var unique = new CanSaveClientRequest(screen.LockScope);
            screen.Handle(unique);
            var data = new DataToSaveClientRequest<PenaltyRateClassificationMetadataListDto>(screen.LockScope);
            screen.Handle(data);

            Assert.False(duplicate.CanSave);
            Assert.True(unique.CanSave);
            Assert.Equal(sheetId, data.Data.CalculationSheetId);
            Assert.Equal(new[] { "Ordinary", "Double time" }, data.Data.PenaltyRateClassifications.Select(c => c.Name).ToArray());
        }

        private sealed class FolderListener : Caliburn.Micro.IHandle<SelectionChangedClientMessage<FolderItemViewModel>>, IHaveLockScope
        {
            private readonly Action<FolderItemViewModel> _onFolder;

            public FolderListener(Action<FolderItemViewModel> onFolder, Guid lockScope)
            {
                _onFolder = onFolder;
                LockScope = lockScope;
            }

            public Guid LockScope { get; private set; }

            public void SetLockScope(Guid lockScope) => LockScope = lockScope;

            public void Handle(SelectionChangedClientMessage<FolderItemViewModel> message) => _onFolder(message.FocusedItem);
        }
    }

    /// <summary>
    /// The Resource Explorer as the client opens it: the client's own container (as AppBootstrapper
    /// builds it, against a server copy), a project opened as the Open page opens one, the screen
    /// opened on the shell's workspace. The client runs as the read-only edition, so the project's
    /// data is given through the server's services (the base's connected client).
    /// </summary>
    [Collection(nameof(ServerFixture))]
    public class ResourceExplorerColumnsTests : ScheduleServerTestsBase
    {
        public ResourceExplorerColumnsTests(ServerFixture fixture) : base(fixture)
        {
        }

        /// <summary>
        /// A resource with a user column value and two carbon profile allocations (one with a
        /// multiplier): the user column the view generates reads the value from the row through its
        /// binding, and the carbon profile column (the view's, read from its XAML) shows the row's
        /// allocations through the view's display text handler as "name, multiplier" joined by ";"
        /// (an allocation without a multiplier is shown with 1, as the allocation item stores it).
        /// </summary>
        [Fact]
        public void The_explorers_user_and_carbon_profile_columns_show_the_resources_value_and_allocations()
        {
            var projectId = CreateProject();
            Open(_container, projectId);
            var properties = _container.Resolve<IProjectQueryService>().GetProjectProperties(new GetProjectPropertiesRequest()).ProjectProperties;
            var column = new ResourceUserColumnDto(Guid.NewGuid(), "Mill", null, "M");
            properties.Resources.ResourceUserColumns.Add(column);
            _container.Resolve<IProjectCommandService>().UpdateProjectDetails(new UpdateProjectDetailsRequest { ProjectProperties = properties });
            var steel = _container.Resolve<ICarbonProfileCommandService>().AddProfile(new AddCarbonProfileRequest()).Items.Single();
            var timber = _container.Resolve<ICarbonProfileCommandService>().AddProfile(new AddCarbonProfileRequest()).Items.Single();
            var resources = _container.Resolve<IResourceCommandService>();
            var beam = resources.AddResourceWithDto(new AddResourceWithDtoRequest
            {
                NewResource = new ResourceDto { Name = "BEAM", Unit = "m", ResourceType = ResourceType.Material, BaseQuantity = 1m, BaseRate = 80m,
                    AppliedFactor = 1m, TaxImpost = 0m, CurrencyCode = properties.Currency.ProjectBaseCurrency, ProjectId = projectId }
            }).NewResource;
            resources.Update(new UpdateRequest { Requests = { new UpdateResourceRequest
            {
                Id = beam.Id, Fields = ResourceFields.UserColumnValues | ResourceFields.CarbonProfileAllocations,
                UserColumnValues = { [column.Id] = "Port Talbot" },
                CarbonProfileAllocations = new[] { new CarbonProfileAllocationDto(steel.Id, 1.5m), new CarbonProfileAllocationDto(timber.Id, null) }
            } } });

            using var clientShell = new ClientShell(_fixture);
            var client = IoC.Container;
            // Here no thread is the UI thread (no dispatcher): the loading screen's tab, closed by a background step once
            // the project is ready, is gone before the screen is asked for, as a user's request waits for the UI thread.
            var loadingClosed = new ManualResetEventSlim();
            clientShell.Shell.ActiveItem.Items.CollectionChanged += (_, e) =>
            {
                if (e.OldItems?.Cast<RibbonContainerViewModel>().Any(t => t.ChildViewModel is LoadingViewModel) == true) loadingClosed.Set();
            };
            // The project opens as the Open page opens one, each step built up as the bootstrapper does.
            ResultCompletionEventArgs opened = null;
            Coroutine.BeginExecute(Workspace.OpenExistingProjectWorkspace(projectId, client.Resolve<IProjectsProvider>(), client.Resolve<IModalDialogProvider>(),
                    client.Resolve<IConnectedServerDetails>(), client.Resolve<IProjectAccessCheck>()).Select(step => client.InjectProperties(step)).GetEnumerator(),
                null, (_, e) => opened = e);
            Assert.True(SpinWait.SpinUntil(() => opened != null, 120000));
            Assert.True(opened.Error == null && !opened.WasCancelled, opened.Error + _fixture.Server.Output);
            Assert.True(loadingClosed.Wait(30000));
            client.Resolve<IClientEventBroker>().PublishClientRequest(new ViewClientRequest(typeof(ResourceExplorerViewModel)));
            var screen = (ResourceExplorerViewModel)clientShell.Shell.ActiveItem.ActiveItem.ChildViewModel;
            // The screen reads its rows again as the project's messages come in: the row is the one it focuses once loaded.
            ResourceItemViewModel row = null;
            Assert.True(SpinWait.SpinUntil(() => screen.IsReady && screen.Items.Count == 1 && (row = screen.FocusedResource) != null, 30000));

            var userColumns = new Dictionary<Guid, GridColumn>();
            new GridControl().GenerateUserColumns(client.Resolve<IUserColumnsProvider>().ResourceUserColumns, userColumns, null);
            var binding = typeof(GridColumn).GetProperty("Binding").GetValue(userColumns[column.Id]);
            Assert.Equal("Port Talbot", OverheadScheduleEditingTests.Read(row, (string)binding.GetType().GetProperty("Path").GetValue(binding)));

            var field = (string)XDocument.Load(OverheadScheduleEditingTests.InRepository("Calretec.ExpertEstimation.Client", "src", "Views", "Resources", "ResourceExplorerView.xaml"))
                .Descendants().Single(e => (string)e.Attribute(XName.Get("Name", "http://schemas.microsoft.com/winfx/2006/xaml")) == "CarbonProfileAllocations").Attribute("FieldName");
            // The view's handler, on the view's own column (WPF can't build the view here).
            var view = FormatterServices.GetUninitializedObject(typeof(ResourceExplorerView));
            var columnField = typeof(ResourceExplorerView).GetField("CarbonProfileAllocations", BindingFlags.NonPublic | BindingFlags.Instance);
            var carbonColumn = (GridColumn)Activator.CreateInstance(columnField.FieldType);
            columnField.SetValue(view, carbonColumn);
            var text = new CustomColumnDisplayTextEventArgs(carbonColumn, 0, row, OverheadScheduleEditingTests.Read(row, "RowData.Row." + field));
            typeof(ResourceExplorerView).GetMethod("ProjectResourcesOnCustomColumnDisplayText", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(view, new object[] { null, text });
            Assert.Equal($"{steel.Name}, 1.5;{timber.Name}, 1", text.DisplayText);
        }
    }
}
