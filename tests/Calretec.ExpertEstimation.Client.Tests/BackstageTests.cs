using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Media;
using System.Xml.Linq;
using Autofac;
using Autofac.Builder;
using Caliburn.Micro;
using Castle.DynamicProxy;
using Calretec.ExpertEstimation.Client.Infrastructure.Messaging;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewModels.File.Options;
using Calretec.ExpertEstimation.Client.ViewModels.File.Projects;
using Calretec.ExpertEstimation.Client.ViewModels.File.Projects.Create;
using Calretec.ExpertEstimation.Client.ViewModels.File.Projects.ProjectOperationStrategies;
using Calretec.ExpertEstimation.Client.ViewModels.ProjectProperties;
using Calretec.ExpertEstimation.Client.ViewModels.ProjectProperties.Actions;
using Calretec.ExpertEstimation.Client.ViewModels.Shell;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Converters;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Options;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.WebServiceClient;
using Calretec.ExpertEstimation.Dtos.ConnectedClients;
using Calretec.ExpertEstimation.Dtos.CostSchedules.Query;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Dtos.Projects.Query;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.FeatureToggling;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels;
using Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.DirectCostSchedule;
using Calretec.ExpertEstimation.WebServices.Project;
using Calretec.ExpertEstimation.WebServices.ProjectManagement;
using Xunit;

namespace Calretec.ExpertEstimation.Client.Tests
{
    /// <summary>
    /// The backstage pages against a server copy: the open page's folders and projects, folder
    /// creation and renaming, and a project renamed through its properties screen.
    /// </summary>
    [Collection(nameof(ServerFixture))]
    public class BackstageTests : IClassFixture<ServerFixture>, IDisposable
    {
        private static readonly ProxyGenerator Generator = new ProxyGenerator();
        private readonly ServerFixture _fixture;
        private readonly IContainer _container;
        private readonly List<IClientChannel> _subscriptionChannels = new List<IClientChannel>();
        private readonly ISecurityProvider _security = Allowing<ISecurityProvider>();
        private readonly ProjectsProvider _provider;

        public BackstageTests(ServerFixture fixture)
        {
            _fixture = fixture;
            Assert.True(fixture.Started, fixture.Server.Output);
            _container = ClientContainer.Build(fixture.Server.BaseAddress, _subscriptionChannels);
            _provider = new ProjectsProvider(Broker, _container.Resolve<IProjectManagementQueryService>(), null, null);
        }

        public void Dispose()
        {
            if (_subscriptionChannels.Count > 0)
            {
                _subscriptionChannels.ForEach(channel => channel.Abort());
                typeof(ClientMessageSubscriptionManager).GetField("_messageSubscriptionService", BindingFlags.NonPublic | BindingFlags.Instance)
                    .SetValue(_container.Resolve<IClientMessageSubscriptionManager>(), null);
            }

            _container.Dispose();
        }

        private IClientEventBroker Broker => _container.Resolve<IClientEventBroker>();

        private IProjectManagementCommandService Commands => _container.Resolve<IProjectManagementCommandService>();

        /// <summary>
        /// Says yes to every privilege; other members answer their type's default.
        /// </summary>
        private static T Allowing<T>() where T : class => Generator.CreateInterfaceProxyWithoutTarget<T>(new Answers(invocation =>
        {
            var type = invocation.Method.ReturnType;
            return type == typeof(bool) ? true : type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null;
        }));

        private ProjectsViewModel OpenPage()
        {
            var screen = new ProjectsViewModel(Broker, Allowing<IUserSettingsProvider>(), _security, new AlertsViewModel(Broker), _provider,
                data => new ProjectInfoViewModel(_security, _provider, null, data),
                Commands, null, null, _container.Resolve<IConnectedServerDetails>(), _container.Resolve<ICurrentUser>(),
                new IProjectOperationStrategy[0], null, null, null);
            screen.PopulateData();
            return screen;
        }

        [Fact]
        public void OpenPageListsTheRootAndShowAllFoldersWithTheirProjectsAndAFolderIsCreatedAndRenamed()
        {
            var name = "Harbour " + Guid.NewGuid().ToString("N");
            Commands.CreateNewProject(new CreateNewProjectRequest { ProjectDto = new CreateProjectDto { ProjectName = name } });

            var screen = OpenPage();

            Assert.True(screen.SelectedFolder.IsShowAllProjects);
            Assert.Contains(name, screen.ProjectItems.Select(p => p.Name));
            screen.SelectedFolder = screen.Folders.Single(f => f.IsRoot);
            Assert.Contains(name, screen.ProjectItems.Select(p => p.Name));
            Assert.True(screen.CanCreateFolder);
            Assert.False(screen.CanRenameFolder);

            screen.CreateFolder();
            _provider.Load(CancellationToken.None);
            screen.PopulateData();
            var created = screen.Folders.Single(f => f.Name == "New Folder");
            screen.SelectedFolder = created;
            screen.FolderName = "Tenders " + created.Id;
            Assert.True(screen.CanRenameFolder);
            screen.RenameFolder();

            _provider.Load(CancellationToken.None);
            Assert.Equal("Tenders " + created.Id, _provider.GetFolderForId(created.Id).Name);
        }

        /// <summary>
        /// The client registers with the server when it starts (AppBootstrapper): with no project
        /// open, a folder made on the open page reaches the projects list from the server's folder
        /// message, without a refresh.
        /// </summary>
        [Fact]
        public void AFolderMadeWithNoProjectOpenShowsWithoutARefresh()
        {
            Broker.Subscribe(_provider);
            _provider.Load(CancellationToken.None);
            _container.Resolve<IClientMessageSubscriptionManager>().Connect();
            var screen = OpenPage();
            screen.SelectedFolder = screen.Folders.Single(f => f.IsRoot);
            var folders = _provider.GetFolders().Count();

            screen.CreateFolder();

            Assert.True(SpinWait.SpinUntil(() => _provider.GetFolders().Count() == folders + 1, 30000), _fixture.Server.Output);
            GC.KeepAlive(_provider);
        }

        [Fact]
        public void ProjectIsRenamedThroughItsPropertiesScreensSaveAction()
        {
            var projectId = Commands.CreateNewProject(new CreateNewProjectRequest { ProjectDto = new CreateProjectDto { ProjectName = "Quay " + Guid.NewGuid().ToString("N") } }).ProjectId;
            _container.Resolve<ICurrentProject>().Id = projectId;
            // Saving needs the client's session on the project (a project opens with it).
            var subscription = _container.Resolve<IClientMessageSubscriptionManager>();
            subscription.Connect();
            subscription.Subscribe();
            var screen = new ProjectPropertiesViewModel(Broker, _security, _container.Resolve<IProjectQueryService>());
            Broker.Subscribe(screen);
            var save = new SaveAction(Broker, _container.Resolve<IProjectCommandService>(), _security, _container.Resolve<IProjectInformationQueryService>(),
                _provider, null, Allowing<IProductEditionProvider>());
            save.SetLockScope(screen.LockScope);
            screen.PopulateData();

            screen.ProjectName = "";
            Assert.False(save.DoSave());

            screen.ProjectName = "Renamed " + projectId;
            Assert.True(save.DoSave());

            _provider.Load(CancellationToken.None);
            Assert.Equal("Renamed " + projectId, _provider.GetProjectForId(projectId).Name);
            GC.KeepAlive(screen);
        }

        /// <summary>
        /// Home › Properties open in the client (ClientShell), for a user whose licence doesn't edit
        /// (so the screen is not being edited), while another client (this class's own) saves a
        /// new project name: the open screen shows it.
        /// </summary>
        [Fact]
        public void APropertySavedByAnotherClientShowsOnTheOpenPropertiesScreen()
        {
            using var client = new ClientShell(_fixture);
            var screen = OpenPropertiesBesideAnotherClient(client);
            Assert.False(screen.IsEditing);

            var name = "Harbour " + Guid.NewGuid().ToString("N");
            SaveAsAnotherClient(properties => properties.Details.Name = name);

            Assert.True(SpinWait.SpinUntil(() => screen.ProjectName == name, 30000), screen.ProjectName);
        }

        /// <summary>
        /// The same for a user whose licence edits: the screen opens being edited (the ribbon's Edit
        /// starts it, as the user's options ask by default); another client's new tax rate leaves
        /// the edit as it is and the screen names the Tax Information section as out of date.
        /// </summary>
        [Fact]
        public void WhileThePropertiesScreenIsEditedAnotherClientsSaveNamesTheSectionsOutOfDate()
        {
            using var client = new ClientShell(_fixture);
            TakeOffAndLayoutTests.LicensedForPremium();
            var screen = OpenPropertiesBesideAnotherClient(client);
            Assert.True(SpinWait.SpinUntil(() => screen.IsEditing, 30000));
            screen.ProjectName = "Typed";

            SaveAsAnotherClient(properties => properties.TaxInfo.SalesTaxRate += 5m);

            Assert.True(SpinWait.SpinUntil(() => screen.OutOfDateSections?.Contains("Tax Information") == true, 30000), screen.OutOfDateSections);
            Assert.Equal("Typed", screen.ProjectName);
        }

        /// <summary>
        /// With a project open, another formatting profile (of those the user's settings hold)
        /// chosen on File › Options' Display page and saved recolours the project's formatting at once.
        /// </summary>
        [Fact]
        public void AFormattingProfileChosenInOptionsAndSavedRecoloursTheOpenProject()
        {
            using var client = new ClientShell(_fixture);
            var settings = IoC.Container.Resolve<IUserSettingsProvider>();
            var stored = settings.GetSetting(s => s.Options);
            var red = Color.FromArgb(0xFF, 0xFF, 0, 0);
            var options = new OptionsModel { DisplayOptions = new DisplayOptionsModel { FormattingProfiles =
            {
                new DisplayOptionsFormattingProfileModel { Name = "Plain", IsActive = true },
                new DisplayOptionsFormattingProfileModel { Name = "Red parents", FormattingElements = new[]
                    { new DisplayOptionsFormattingElementModel { ElementName = nameof(FormattingElement.CostScheduleParentHighlight), Color = red } } }
            } } };
            settings.StoreSetting(s => s.Options, options);
            try
            {
                client.OpenNewProject(() => { });
                AsAUserTheServerKnows();
                var formatting = IoC.Container.Resolve<IFormattingProvider>().FormattingModel;
                Assert.NotEqual(red, formatting.ParentHighlight);

                var screen = OpenOptions(client, OptionsSection.Display);
                var display = (DisplayViewModel)screen.SelectedViewModel;
                display.SelectedProfile = display.FormattingProfiles.Single(p => p.Name == "Red parents");
                screen.Save();

                Assert.True(SpinWait.SpinUntil(() => formatting.ParentHighlight == red, 10000), formatting.ParentHighlight.ToString());
            }
            finally
            {
                settings.StoreSetting(s => s.Options, stored);
            }
        }

        /// <summary>
        /// File › Options open in the client's workspace (ClientShell), for a Premium licence: a
        /// Workflow option and the reports' displayed decimals for rates, entered on their pages as
        /// the pages' views bind them and stored by the screen's Save, are what their readers get
        /// from the user settings: the subcontractor comparison's copy option (as
        /// CreateSubcontractorComparisonViewModel reads it) and every report's header (the
        /// reports module's ReportInformationModelFactory).
        /// </summary>
        [Fact]
        public void AWorkflowAndADisplayedDecimalsOptionSavedInOptionsAreWhatTheirReadersGet()
        {
            using var client = new ClientShell(_fixture);
            TakeOffAndLayoutTests.LicensedForPremium();
            client.OpenNewProject(() => { });
            AsAUserTheServerKnows();
            var options = OpenOptions(client, OptionsSection.Workflow);

            Enter(options.SelectedViewModel, "CopySelfPerformedCostEstimateWhenCreatingSubcontractor", true);
            options.Selection = OptionsSection.DisplayedDecimals;
            Enter(options.SelectedViewModel, "DisplayRounding.ReportRate", 3);
            options.Save();

            Assert.True(IoC.Container.Resolve<IUserSettingsProvider>().GetSetting<OptionsModel>(s => s.Options).WorkflowOptions.CopySelfPerformedCostEstimateWhenCreatingSubcontractor);
            Assert.Equal(3, IoC.Container.Resolve<IReportInformationModelFactory>().BuildModel(false, false, null, new ReportDisplayOptionsModel()).RoundingRate);
        }

        /// <summary>
        /// File › Options in the client (ClientShell): a displayed decimals value typed on its page
        /// and not saved leaves the rounding of the schedules' unit total
        /// converter (made as a view makes it) as it was, and Options opened again, its tab closed
        /// between, shows the stored value.
        /// </summary>
        [Fact]
        public void ADisplayedDecimalsValueTypedAndNotSavedChangesNoRoundingAndIsGoneWhenOptionsOpensAgain()
        {
            using var client = new ClientShell(_fixture);
            client.OpenNewProject(() => { });
            AsAUserTheServerKnows();
            var converter = new CostScheduleItemToUnitRateConverter { Key = "Total" };
            var row = Generator.CreateInterfaceProxyWithoutTarget<ClientInfrastructure.ViewModels.ICostScheduleItem>(new Answers(_ => null));
            string Shown() => (string)converter.Convert(new object[] { row, new Dictionary<string, decimal> { ["Total"] = 1.23456789m } }, typeof(string), null, null);
            var shown = Shown();
            var stored = IoC.Container.Resolve<IUserSettingsProvider>().GetSetting(s => s.Options).DisplayRoundings.CostScheduleUnitTotal;

            var options = OpenOptions(client, OptionsSection.DisplayedDecimals);
            Enter(options.SelectedViewModel, "DisplayRounding.CostScheduleUnitTotal", stored + 3);

            Assert.Equal(shown, Shown());
            CostEstimateSessionTests.CloseTab(client, options);
            options = OpenOptions(client, OptionsSection.DisplayedDecimals);
            Assert.Equal(stored, ((DisplayedDecimalsViewModel)options.SelectedViewModel).DisplayRounding.CostScheduleUnitTotal);
        }

        /// <summary>
        /// File › Options opened as a tab of the client's workspace, once its pages are loaded, on
        /// the given page.
        /// </summary>
        internal static OptionsViewModel OpenOptions(ClientShell client, OptionsSection section)
        {
            client.Broker.PublishClientRequest(new ViewClientRequest(typeof(OptionsViewModel)));
            var options = Assert.IsType<OptionsViewModel>(client.Shell.ActiveItem.ActiveItem.ChildViewModel);
            Assert.True(SpinWait.SpinUntil(() => options.IsReady, 30000));
            options.Selection = section;
            return options;
        }

        /// <summary>
        /// The user as the server knows them (Options' User Details page reads them), whose token the
        /// client's start asks for by the Windows user's SID, which Mono can't give (ClientShell).
        /// </summary>
        internal static void AsAUserTheServerKnows() =>
            IoC.Container.Resolve<ICurrentUser>().SetUserId(IoC.Container.Resolve<IConnectedUsersCommandService>().RequestUserTokenId(new RequestUserTokenIdRequest
            {
                ServerTokenId = IoC.Container.Resolve<IConnectedServerDetails>().ServerTokenId, Username = "ann", WindowsUserSddl = "S-1-5-21-1-2-3-1001"
            }).TokenId);

        /// <summary>
        /// What the user's entry does in the control of the page's view that binds the path (by a
        /// {Binding}, or by its x:Name as the conventions bind it): the control is shown and
        /// editable as its own and its sections' Visibility and IsReadOnly bindings read, and the
        /// value goes to the path on the page.
        /// </summary>
        internal static void Enter(object page, string path, object value)
        {
            XNamespace x = "http://schemas.microsoft.com/winfx/2006/xaml";
            var view = XDocument.Load(System.IO.Directory.GetFiles(OverheadScheduleEditingTests.InRepository("Calretec.ExpertEstimation.Client", "src", "Views", "File"),
                page.GetType().Name.Replace("ViewModel", "View") + ".xaml", System.IO.SearchOption.AllDirectories).Single());
            var control = view.Descendants().Single(e => (string)e.Attribute(x + "Name") == path || e.Attributes().Any(a => a.Value == "{Binding " + path + "}"));
            bool Reads(XElement element, string property) => (bool)page.GetType().GetProperty(Regex.Match((string)element.Attribute(property), @"^\{Binding (\w+)").Groups[1].Value).GetValue(page);
            Assert.All(control.AncestorsAndSelf().Where(e => e.Attribute("Visibility") != null), e => Assert.True(Reads(e, "Visibility"), path + " is hidden"));
            Assert.All(control.AncestorsAndSelf().Where(e => e.Attribute("IsReadOnly") != null), e => Assert.False(Reads(e, "IsReadOnly"), path + " is read only"));
            var members = path.Split('.');
            var target = members.Take(members.Length - 1).Aggregate(page, (holder, member) => holder.GetType().GetProperty(member).GetValue(holder));
            target.GetType().GetProperty(members.Last()).SetValue(target, value);
        }

        /// <summary>
        /// File › New's Based On page in the client (ClientShell), with a project holding a
        /// schedule line open: its lookup starts on the open project, a name is typed and a folder
        /// under the root chosen, and Create copies the project on the server under that name, in
        /// that folder, and opens it.
        /// </summary>
        [Fact]
        public void CreateOnTheBasedOnPageCopiesTheOpenProjectUnderTheTypedName()
        {
            using var client = new ClientShell(_fixture);
            var folder = Guid.Empty;
            client.OpenNewProject(() =>
            {
                folder = IoC.Container.Resolve<IProjectManagementCommandService>().CreateNewFolder(new CreateNewFolderRequest { FolderName = "Bids" }).ProjectFolderId;
                var schedule = IoC.Container.Resolve<IDirectCostScheduleCommandService>();
                var line = schedule.AddScheduleItems(new AddDirectScheduleItemsRequest { NumberToAdd = 1, CostEstimateCalculationMode = CostEstimateCalculationMode.Quantity }).NewItemIds.Single();
                schedule.UpdateQuantity(new UpdateDirectCostScheduleQuantityRequest { UpdateQuantityRequests = { new WebServices.Shared.UpdateQuantityRequestDto(line, null, 7m, false) } });
            });
            var based = IoC.Container.Resolve<ICurrentProject>().Id;
            client.Broker.PublishClientRequest(new ViewClientRequest(typeof(NewProjectViewModel)));
            var screen = Assert.IsType<NewProjectViewModel>(client.Shell.ActiveItem.ActiveItem.ChildViewModel);
            Assert.True(SpinWait.SpinUntil(() => screen.IsReady, 30000), "File › New not ready");
            screen.ViewSelection = NewProjectViewSelection.CreateExpertEstimationBasedOn;
            var page = Assert.IsType<CreateProjectFromProjectViewModel>(screen.SelectedViewModel);
            var name = "Copy " + Guid.NewGuid().ToString("N");
            page.ProjectName = name;
            page.SelectedFolder = page.Folders.Single(f => f.Id == folder);

            Assert.True(SpinWait.SpinUntil(() => page.CanCreate, 10000), "Based on: " + page.SelectedProject?.Name);
            Assert.Equal(based, page.SelectedProject.Id);
            ResultCompletionEventArgs created = null;
            Coroutine.BeginExecute(page.Create().Select(step => IoC.Container.InjectProperties(step)).GetEnumerator(), null, (_, e) => created = e);

            Assert.True(SpinWait.SpinUntil(() => created != null, 120000) && created.Error == null, created?.Error + _fixture.Server.Output);
            var copy = IoC.Container.Resolve<IProjectsProvider>().GetProjects().Single(p => p.Name == name);
            Assert.Equal(folder, copy.FolderId);
            Assert.Equal(copy.Id, IoC.Container.Resolve<ICurrentProject>().Id);
            Assert.Equal(7m, IoC.Container.Resolve<IDirectCostScheduleQueryService>().GetDirectCostSchedule(new GetDirectCostScheduleRequest())
                .DirectCostScheduleAggregate.Items.Single().Quantity);
        }

        /// <summary>
        /// File › New's Blank page in the client (ClientShell): a name typed and a type other than
        /// Standard chosen in the page's boxes (as its view binds them), and Create makes a project
        /// of that type on the server.
        /// </summary>
        [Fact]
        public void CreateOnTheBlankPageMakesAProjectOfTheTypeChosenOnIt()
        {
            using var client = new ClientShell(_fixture);
            client.OpenNewProject(() => { });
            client.Broker.PublishClientRequest(new ViewClientRequest(typeof(NewProjectViewModel)));
            var screen = Assert.IsType<NewProjectViewModel>(client.Shell.ActiveItem.ActiveItem.ChildViewModel);
            Assert.True(SpinWait.SpinUntil(() => screen.IsReady, 30000), "File › New not ready");
            var page = Assert.IsType<CreateProjectFromTypeViewModel>(screen.SelectedViewModel);
            var name = "Library " + Guid.NewGuid().ToString("N");
            Enter(page, "ProjectName", name);
            Enter(page, "ProjectType", ProjectType.Library);

            Assert.True(SpinWait.SpinUntil(() => page.CanCreate, 10000), "Blank: no folder to create in");
            ResultCompletionEventArgs created = null;
            Coroutine.BeginExecute(page.Create().Select(step => IoC.Container.InjectProperties(step)).GetEnumerator(), null, (_, e) => created = e);

            Assert.True(SpinWait.SpinUntil(() => created != null, 120000) && created.Error == null, created?.Error + _fixture.Server.Output);
            Assert.Equal(ProjectType.Library, IoC.Container.Resolve<IProjectsProvider>().GetProjects().Single(p => p.Name == name).ProjectType);
        }

        /// <summary>
        /// A new project open in the client, subscribed to its messages and its information loaded
        /// as opening a project does, with Home › Properties open; this class's own client is on
        /// the same project.
        /// </summary>
        private ProjectPropertiesViewModel OpenPropertiesBesideAnotherClient(ClientShell client)
        {
            client.OpenNewProject(() => { });
            IoC.Container.Resolve<IClientMessageSubscriptionManager>().Subscribe();
            IoC.Container.Resolve<ICurrentProjectInformationProvider>();
            client.Broker.PublishClientRequest(new ViewClientRequest(typeof(ProjectPropertiesViewModel)));
            var screen = (ProjectPropertiesViewModel)client.Shell.ActiveItem.ActiveItem.ChildViewModel;
            Assert.True(SpinWait.SpinUntil(() => screen.IsReady && screen.ProjectName != null, 30000));
            _container.Resolve<ICurrentProject>().Id = IoC.Container.Resolve<ICurrentProject>().Id;
            var subscription = _container.Resolve<IClientMessageSubscriptionManager>();
            subscription.Connect();
            subscription.Subscribe();
            return screen;
        }

        private void SaveAsAnotherClient(Action<ProjectPropertiesDto> change)
        {
            var properties = _container.Resolve<IProjectQueryService>().GetProjectProperties(new GetProjectPropertiesRequest()).ProjectProperties;
            change(properties);
            Assert.Empty(_container.Resolve<IProjectCommandService>().UpdateProjectDetails(new UpdateProjectDetailsRequest { ProjectProperties = properties }).Messages);
        }
    }
}
