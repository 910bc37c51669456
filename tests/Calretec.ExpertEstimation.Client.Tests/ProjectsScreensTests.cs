/*
 * Tests for the projects screen and the move-projects popup. They run over an in-memory projects
 * provider that holds a root folder, a show-all folder and a Tenders folder under the root, plus
 * the projects each test adds. Security is a Castle proxy that grants everything except moving one
 * project, and move requests go to a recording proxy. Each test builds its view model directly, or
 * through a small Autofac container for the tab manager, and drives it through its public members.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Autofac;
using Caliburn.Micro;
using Castle.DynamicProxy;
using Calretec.ExpertEstimation.Client.Infrastructure.Docking;
using Calretec.ExpertEstimation.Client.Infrastructure.Results;
using Calretec.ExpertEstimation.Client.Modules;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewModels.File.Projects;
using Calretec.ExpertEstimation.Client.ViewModels.File.Projects.Create;
using Calretec.ExpertEstimation.Client.ViewModels.File.Projects.ProjectOperationStrategies;
using Calretec.ExpertEstimation.Client.ViewModels.Shell;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker.Interceptors;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.ClientInfrastructure.WebServiceClient;
using Calretec.ExpertEstimation.Dtos.ProjectManagement;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.ProjectList;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.ProjectManagement;
using Xunit;

namespace Calretec.ExpertEstimation.Client.Tests
{
    /// <summary>
    /// The projects (open) screen and its move popup, over the projects provider's folders and
    /// projects.
    /// </summary>
    public class ProjectsScreensTests
    {
        /// <summary>
        /// One static generator shared by every proxy these tests create.
        /// </summary>
        private static readonly ProxyGenerator Generator = new ProxyGenerator();
        /// <summary>
        /// The broker has no interceptors, so messages go straight to subscribers.
        /// </summary>
        private readonly ClientEventBroker _broker = new ClientEventBroker(new IMessageInterceptor[0]);
        /// <summary>
        /// Id given to the one project the Security interceptor will not let the user move.
        /// </summary>
        private readonly Guid _refusedMove = Guid.NewGuid();
        private readonly ProjectFolderDto _root = new ProjectFolderDto { Id = Guid.NewGuid(), Name = "Root", IsRoot = true };
        private readonly ProjectFolderDto _showAll = new ProjectFolderDto { Id = Guid.NewGuid(), Name = "All Projects", IsShowAllProjects = true };
        /// <summary>
        /// Set in the constructor because its ParentId reads _root.Id, which a field initializer
        /// cannot reference.
        /// </summary>
        private readonly ProjectFolderDto _tenders;
        private readonly FakeProjects _provider = new FakeProjects();

        public ProjectsScreensTests()
        {
            _tenders = new ProjectFolderDto { Id = Guid.NewGuid(), Name = "Tenders", ParentId = _root.Id };
            // Folders are added in the order root, show-all, Tenders, and the provider hands them
            // back in that order.
            _provider.Folders.AddRange(new[] { _root, _showAll, _tenders }.Select(f => new FolderDataModel(f)));
        }

        /// <summary>
        /// Says yes to every privilege except moving the one refused project; other members answer
        /// their type's default.
        /// </summary>
        private sealed class Security : IInterceptor
        {
            /// <summary>
            /// Project id for which HasAccessAtNode with CanMoveProjectPrivilege answers false.
            /// </summary>
            private readonly Guid _refusedMove;

            public Security(Guid refusedMove) => _refusedMove = refusedMove;

            public void Intercept(IInvocation invocation)
            {
                var method = invocation.Method;
                // Only the generic HasAccessAtNode overload is decided here; its first argument is
                // the node id compared with the refused project.
                if (method.Name == nameof(ISecurityProvider.HasAccessAtNode) && method.IsGenericMethod)
                {
                    invocation.ReturnValue = !(method.GetGenericArguments()[0] == typeof(CanMoveProjectPrivilege) && (Guid)invocation.Arguments[0] == _refusedMove);
                    return;
                }

                // Activator cannot create void, so void methods are excluded; other value types
                // get their default (false, zero, Guid.Empty), and reference types get null. This
                // lets the same interceptor act as a do-nothing user settings provider, server
                // details and current user.
                invocation.ReturnValue = method.ReturnType.IsValueType && method.ReturnType != typeof(void) ? Activator.CreateInstance(method.ReturnType) : null;
            }
        }

        /// <summary>
        /// Records the move request the popup sends.
        /// </summary>
        private sealed class Commands : IInterceptor
        {
            public UpdateProjectsUseOfFolderRequest MoveRequest { get; private set; }

            public void Intercept(IInvocation invocation)
            {
                // Every intercepted call overwrites MoveRequest; a first argument of another type
                // leaves it null.
                MoveRequest = invocation.Arguments[0] as UpdateProjectsUseOfFolderRequest;
                invocation.ReturnValue = new UpdateProjectsUseOfFolderResponse();
            }
        }

        /// <summary>
        /// Folders and projects are plain lists the tests fill. Loading does nothing and IsLoaded
        /// is always true, so screens never wait for data.
        /// </summary>
        private sealed class FakeProjects : IProjectsProvider
        {
            public List<FolderDataModel> Folders { get; } = new List<FolderDataModel>();
            public List<ProjectInfoDataModel> Projects { get; } = new List<ProjectInfoDataModel>();
            public bool IsLoaded => true;
            public void Clear() { }
            public void Load(CancellationToken cancelToken) { }
            public bool ProjectNameExists(string projectName) => Projects.Any(p => p.Name == projectName);
            public ProjectInfoDataModel GetProjectForId(Guid id) => Projects.FirstOrDefault(p => p.Id == id);
            public IEnumerable<ProjectInfoDataModel> GetProjects() => Projects;
            public FolderDataModel GetFolderForId(Guid id) => Folders.FirstOrDefault(f => f.Id == id);
            /// <summary>
            /// With the default arguments the root and show-all folders are left out; for this
            /// fixture GetFolders() yields only Tenders, and GetFolders(true, true) yields all
            /// three.
            /// </summary>
            public IEnumerable<FolderDataModel> GetFolders(bool includeRoot = false, bool includeShowAllFolders = false) =>
                Folders.Where(f => (includeRoot || !f.IsRoot) && (includeShowAllFolders || !f.IsShowAllProjects));
            public bool CheckProjectExistsOnCurrentServer(Guid projectId) => GetProjectForId(projectId) != null;
            /// <summary>
            /// No other server is ever reported to hold a project.
            /// </summary>
            public bool CheckProjectExistsOnServerWithUri(string serverUri, Guid projectId) => false;
        }

        /// <summary>
        /// Each project gets a fresh LockId; the move test checks this id is carried in the
        /// request. Passing id lets a test create the refused project under _refusedMove.
        /// </summary>
        private ProjectInfoDataModel AddProject(string name, Guid folderId, Guid? id = null)
        {
            var project = new ProjectInfoDataModel(new ProjectMetadataDto { Id = id ?? Guid.NewGuid(), Name = name, FolderId = folderId, LockId = Guid.NewGuid() });
            _provider.Projects.Add(project);
            return project;
        }

        /// <summary>
        /// A new proxy on each read, so tests keep it in a local when the screen and its project
        /// view models must share one instance.
        /// </summary>
        private ISecurityProvider SecurityProvider => Generator.CreateInterfaceProxyWithoutTarget<ISecurityProvider>(new Security(_refusedMove));

        [Fact]
        public void ProjectsScreenListsTheSelectedFoldersProjectsAndEveryProjectUnderShowAll()
        {
            AddProject("Bridge", _tenders.Id);
            AddProject("Airport", _root.Id);
            var security = SecurityProvider;
            var screen = new ProjectsViewModel(_broker, Generator.CreateInterfaceProxyWithoutTarget<IUserSettingsProvider>(new Security(_refusedMove)),
                security, new AlertsViewModel(_broker), _provider,
                data => new ProjectInfoViewModel(security, _provider, null, data),
                null, null, null,
                Generator.CreateInterfaceProxyWithoutTarget<IConnectedServerDetails>(new Security(_refusedMove)),
                Generator.CreateInterfaceProxyWithoutTarget<ICurrentUser>(new Security(_refusedMove)),
                new IProjectOperationStrategy[0], null, null, null);

            screen.PopulateData();

            // After PopulateData the screen starts on the show-all folder; Bridge was added first
            // but Airport is expected first and focused.
            Assert.True(screen.SelectedFolder.IsShowAllProjects);
            Assert.Equal(new[] { "Airport", "Bridge" }, screen.ProjectItems.Select(p => p.Name));
            Assert.Equal("Airport", screen.FocusedProject.Name);
            // No folder can be created under the show-all folder, even though the security proxy
            // grants every privilege.
            Assert.False(screen.CanCreateFolder);

            screen.SelectedFolder = screen.Folders.Single(f => f.Id == _tenders.Id);

            Assert.Equal(new[] { "Bridge" }, screen.ProjectItems.Select(p => p.Name));
            Assert.True(screen.CanOpenProject);
            // Tenders is a real folder, so its own projects show and it can be deleted.
            Assert.True(screen.CanDeleteFolder);
        }

        [Fact]
        public void OpeningAProjectClosesTheProjectsPagesTab()
        {
            AddProject("Bridge", _root.Id);
            var security = SecurityProvider;
            var builder = new ContainerBuilder();
            // ShellModule is registered only to supply the ITabManager the screen is given.
            builder.RegisterModule<ShellModule>();
            var screen = new ProjectsViewModel(_broker, Generator.CreateInterfaceProxyWithoutTarget<IUserSettingsProvider>(new Security(_refusedMove)),
                security, new AlertsViewModel(_broker), _provider,
                data => new ProjectInfoViewModel(security, _provider, null, data),
                null, null,
                Generator.CreateInterfaceProxyWithoutTarget<IProjectAccessCheck>(new Answers(_ => new AccessCheckResponseModel(true, false, null))),
                Generator.CreateInterfaceProxyWithoutTarget<IConnectedServerDetails>(new Security(_refusedMove)),
                Generator.CreateInterfaceProxyWithoutTarget<ICurrentUser>(new Security(_refusedMove)),
                new IProjectOperationStrategy[0], null, null, null,
                builder.Build().Resolve<ITabManager>());
            screen.PopulateData();
            // The workspace must be active before ActivateItem, so the tab becomes a live item
            // that the open routine can then close.
            var workspace = new WorkspaceViewModel(null, _broker, null, null, null);
            ((IActivate)workspace).Activate();
            var tab = new RibbonContainerViewModel(screen, _ => Generator.CreateInterfaceProxyWithoutTarget<IRibbonActionManager>(new Answers(_ => null)));
            workspace.ActivateItem(tab);

            // The open routine's steps: the project's opening, then the page closes.
            var steps = screen.OpenProject().GetEnumerator();
            // The first step yielded is the workspace opening for the project; the next MoveNext
            // runs the page's closing, and its return value is not checked.
            Assert.True(steps.MoveNext());
            Assert.IsType<OpenProjectWorkspace>(steps.Current);
            steps.MoveNext();

            Assert.DoesNotContain(tab, workspace.Items);
            Assert.False(screen.IsActive);
        }

        [Fact]
        public void MovingProjectsSendsOnlyThoseTheUserMayMoveAndThatAreNotAlreadyThere()
        {
            var moved = AddProject("Bridge", _root.Id);
            var already = AddProject("Tunnel", _tenders.Id);
            // Dam stays in Root but carries the refused id, so the popup marks it with an initial
            // error.
            var refused = AddProject("Dam", _root.Id, _refusedMove);
            var commands = new Commands();
            var popup = new MoveProjectsToFolderPopupViewModel(_broker, SecurityProvider, _provider,
                Generator.CreateInterfaceProxyWithoutTarget<IProjectManagementCommandService>(commands),
                new[] { moved, already, refused });

            // The current folder path joins folder names from the root down, with a backslash
            // between them.
            Assert.Equal("Root\\Tenders", popup.Items.Single(i => i.Id == already.Id).CurrentFolderPath);
            Assert.True(popup.Items.Single(i => i.Id == refused.Id).HasInitialError);
            // OK stays disabled until a destination folder is chosen.
            Assert.False(popup.CanOK);

            popup.DestinationFolderId = _tenders.Id;
            Assert.True(popup.CanOK);
            // First() runs the OK routine only as far as its first step, which is where the move
            // request is sent.
            popup.OK().First();

            Assert.Equal(_tenders.Id, commands.MoveRequest.FolderId);
            // Tunnel is left out because it is already in Tenders, and Dam is left out because
            // moving it is refused, so only Bridge is sent.
            Assert.Equal(new[] { moved.Id }, commands.MoveRequest.ProjectIds);
            Assert.Equal(moved.LockId, commands.MoveRequest.ProjectLockIds[moved.Id]);
            Assert.True(popup.CompletedSuccessfully);
        }
    }
}
