using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using System.Xml.Linq;
using Autofac;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Infrastructure.Messaging;
using Calretec.ExpertEstimation.Client.Infrastructure.Results;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewModels.File.Options;
using Calretec.ExpertEstimation.Client.ViewModels.File.Projects.Create;
using Calretec.ExpertEstimation.Client.ViewModels.Note;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Note;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.WebServiceClient;
using Calretec.ExpertEstimation.Dtos.ProjectInformation.Query;
using Calretec.ExpertEstimation.Dtos.Projects.Query;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Project;
using DevExpress.Xpf.Ribbon;
using Xunit;

namespace Calretec.ExpertEstimation.Client.Tests
{
    /// <summary>
    /// The main window's title, and the open screens when the server goes away and comes back.
    /// </summary>
    [Collection(nameof(ServerFixture))]
    public class ShellTitleAndReconnectTests : IClassFixture<ServerFixture>
    {
        private readonly ServerFixture _fixture;

        public ShellTitleAndReconnectTests(ServerFixture fixture)
        {
            _fixture = fixture;
        }

        /// <summary>
        /// After a project opens (as the Open page opens one) the title names it; a title format
        /// saved in File › Options › Display applies at once. The window shows the title.
        /// </summary>
        [Fact]
        public void TheWindowTitleNamesTheOpenProjectAndFollowsTheFormatSavedInOptions()
        {
            using var client = new ClientShell(_fixture);
            var name = OpenAsTheOpenPageDoes(client);
            Assert.Contains("(" + name + ")", client.Shell.DisplayName);

            // File › Options, shown as a tab.
            var options = BackstageTests.OpenOptions(client, OptionsSection.Display);
            ((DisplayViewModel)options.SelectedViewModel).FormattedApplicationText = "{ProjectName} - {Application}";
            var shown = client.Shell.DisplayName;
            options.Save();

            // The shell makes the title again on the broker's background thread (OptionsUpdatedClientMessage).
            SpinWait.SpinUntil(() => client.Shell.DisplayName != shown, 30000);
            Assert.Equal(name + " - Expert Estimation", client.Shell.DisplayName);
            var view = XDocument.Load(OverheadScheduleEditingTests.InRepository("Calretec.ExpertEstimation.Client", "src", "Views", "Shell", "ShellView.xaml"));
            Assert.Equal("{Binding DisplayName}", (string)view.Root.Attribute("Title"));
        }

        /// <summary>
        /// The Project Note being edited while the server stops and starts again: the client's
        /// subscription finds both by itself, the note is offline meanwhile, then it is locked again
        /// on the server and its warning reaches the alerts.
        /// </summary>
        [Fact]
        public void TheEditedProjectNoteIsLockedAgainAndWarnsWhenTheServerComesBack()
        {
            using var client = new ClientShell(_fixture);
            TakeOffAndLayoutTests.LicensedForPremium();
            client.OpenNewProject(() => { });
            IoC.Container.Resolve<IClientMessageSubscriptionManager>().Subscribe();
            var alerts = new Alerts();
            client.Broker.Subscribe(alerts);
            client.Broker.PublishClientRequest(new ViewClientRequest(typeof(ProjectNoteViewModel)));
            var note = (ProjectNoteViewModel)client.Shell.ActiveItem.ActiveItem.ChildViewModel;
            // The ribbon's Edit starts editing once the note is shown, as the user's options ask by default.
            Assert.True(SpinWait.SpinUntil(() => note.IsEditing, 30000));
            bool Locked() => IoC.Container.Resolve<IProjectInformationQueryService>().GetCurrentLocks(new GetCurrentLocksRequest()).Locks
                .Any(l => l.RecordId == note.LockRecordId && l.LockScope == note.LockScope);
            Assert.True(Locked());

            Assert.Equal(0, _fixture.Server.Stop());
            var wentOffline = SpinWait.SpinUntil(() => note.IsOffline, 90000);
            // Mono's WCF can't close the dead duplex channel (Close waits out its timeout, see ClientShell).
            client.AbortSubscriptionChannel();
            _fixture.Server.Start("--script");
            Assert.True(_fixture.Server.WaitForOutput("Press Q to exit"), _fixture.Server.Output);
            Assert.True(wentOffline);

            Assert.True(SpinWait.SpinUntil(() => !alerts.Seen.IsEmpty, 180000));
            Assert.Equal(new[] { "Project notes: Project Note may have changed." }, alerts.Seen);
            Assert.False(note.IsOffline);
            Assert.True(note.IsEditing);
            Assert.True(Locked());
        }

        /// <summary>
        /// The Project Note shown but not being edited when the server connection comes back: the
        /// note is read again and shown.
        /// </summary>
        [Fact]
        public void TheProjectNoteNotBeingEditedIsShownAgainWhenTheServerComesBack()
        {
            using var client = new ClientShell(_fixture);
            TakeOffAndLayoutTests.LicensedForPremium();
            client.OpenNewProject(() => { });
            client.Broker.PublishClientRequest(new ViewClientRequest(typeof(ProjectNoteViewModel)));
            var note = (ProjectNoteViewModel)client.Shell.ActiveItem.ActiveItem.ChildViewModel;
            Assert.True(SpinWait.SpinUntil(() => note.IsEditing, 30000));
            client.Broker.PublishClientRequest(new ChangeIsEditingClientRequest(note.LockScope, ChangeIsEditingReason.CancelEdit));
            var shown = new NotesShown(note.LockScope);
            client.Broker.Subscribe(shown);

            client.Broker.PublishClientMessage(new OnlineClientMessage());

            Assert.True(SpinWait.SpinUntil(() => shown.Count > 0, 30000));
        }

        /// <summary>
        /// File › Close Project on the project the Open page opened, the user answering Yes: the
        /// title no longer names it.
        /// </summary>
        [Fact]
        public void AfterCloseProjectTheWindowTitleNoLongerNamesTheProject()
        {
            using var client = new ClientShell(_fixture);
            var name = OpenAsTheOpenPageDoes(client);
            Assert.Contains(name, client.Shell.DisplayName);

            CloseProject(client);

            Assert.DoesNotContain(name, client.Shell.DisplayName);
        }

        /// <summary>
        /// After File › Close Project a second client renames the closed project: its change reaches
        /// the client no more (the client left the project's messages), so neither the project
        /// information nor the title takes the new name.
        /// </summary>
        [Fact]
        public void AfterCloseProjectAnotherClientsChangeToTheClosedProjectReachesTheClientNoMore()
        {
            using var client = new ClientShell(_fixture);
            OpenAsTheOpenPageDoes(client);
            var projectId = IoC.Container.Resolve<ICurrentProject>().Id;
            CloseProject(client);

            var name = "Renamed " + Guid.NewGuid().ToString("N");
            Assert.Empty(CostEstimateSessionTests.AsASecondClient(_fixture, projectId, other =>
            {
                var properties = other.Resolve<IProjectQueryService>().GetProjectProperties(new GetProjectPropertiesRequest()).ProjectProperties;
                properties.Details.Name = name;
                return other.Resolve<IProjectCommandService>().UpdateProjectDetails(new UpdateProjectDetailsRequest { ProjectProperties = properties }).Messages;
            }));

            var information = IoC.Container.Resolve<ICurrentProjectInformationProvider>();
            Assert.False(SpinWait.SpinUntil(() => client.Shell.DisplayName.Contains(name) || information.ProjectName != null, 10000),
                information.ProjectName + " / " + client.Shell.DisplayName);
        }

        /// <summary>
        /// Clicks File › Close Project (the user answering Yes) and waits for the title that names no
        /// project: the title is remade by background steps after the project id clears.
        /// </summary>
        private static void CloseProject(ClientShell client)
        {
            // Caliburn builds up each step of a coroutine through the bootstrapper's BuildUp, as AppBootstrapper.Initialize hands it over.
            var buildUpHook = typeof(Coroutine).Assembly.GetType("Caliburn.Micro.Services").GetField("BuildUp");
            var noBuildUp = buildUpHook.GetValue(null);
            buildUpHook.SetValue(null, Delegate.CreateDelegate(typeof(Action<object>), FormatterServices.GetUninitializedObject(typeof(AppBootstrapper)),
                typeof(AppBootstrapper).GetMethod("BuildUp", BindingFlags.NonPublic | BindingFlags.Instance)));
            try
            {
                client.Shell.FileMenuItems.OfType<BackstageButtonItem>().Single(item => (string)item.Content == "Close Project").Command.Execute(null);

                Assert.True(SpinWait.SpinUntil(() => IoC.Container.Resolve<ICurrentProject>().Id == null && client.Shell.DisplayName.Contains("No Project Opened"), 30000),
                    client.Shell.DisplayName);
            }
            finally
            {
                buildUpHook.SetValue(null, noBuildUp);
            }
        }

        /// <summary>
        /// A new project opened as the Open page opens one, each step built up as the bootstrapper
        /// does, once the title names it (the title is made on background steps after the project
        /// workspace is loaded); gives the project's name.
        /// </summary>
        private static string OpenAsTheOpenPageDoes(ClientShell client)
        {
            client.OpenNewProject(() => { });
            var container = IoC.Container;
            BackstageTests.AsAUserTheServerKnows();
            var projectId = container.Resolve<ICurrentProject>().Id.Value;
            var name = container.Resolve<IProjectInformationQueryService>().GetProjectInformation(new GetProjectInformationRequest()).ProjectInformation.ProjectName;
            ResultCompletionEventArgs opened = null;
            Coroutine.BeginExecute(Workspace.OpenExistingProjectWorkspace(projectId, container.Resolve<IProjectsProvider>(), container.Resolve<IModalDialogProvider>(),
                    container.Resolve<IConnectedServerDetails>(), container.Resolve<IProjectAccessCheck>()).Select(step => container.InjectProperties(step)).GetEnumerator(),
                null, (_, e) => opened = e);
            Assert.True(SpinWait.SpinUntil(() => opened != null, 120000));
            Assert.True(SpinWait.SpinUntil(() => client.Shell.DisplayName.Contains(name), 30000), client.Shell.DisplayName);
            return name;
        }

        /// <summary>The note view's part: the notes shown in its screen's scope.</summary>
        private sealed class NotesShown : IHandle<NoteLoadedViewClientMessage>, IHaveLockScope
        {
            public NotesShown(Guid lockScope) => LockScope = lockScope;

            public Guid LockScope { get; private set; }

            public int Count;

            public void SetLockScope(Guid lockScope) => LockScope = lockScope;

            public void Handle(NoteLoadedViewClientMessage message) => Interlocked.Increment(ref Count);
        }

        private sealed class Alerts : IHandle<DisplayAlertClientMessage>
        {
            public ConcurrentQueue<string> Seen { get; } = new ConcurrentQueue<string>();

            public void Handle(DisplayAlertClientMessage message) => Seen.Enqueue(message.Alert.Title + ": " + message.Alert.Message);
        }
    }
}
