/*
 * Exercises three support screens against a ClientEventBroker, with small broker handlers that
 * capture what the screens publish. The reports list test builds an Autofac container holding the
 * reports module's ribbon actions, each with the metadata the module computes for it, plus the
 * shell's ribbon. It then checks the listed reports, and that choosing one raises an alert while
 * the security proxy refuses and sends a view request once it grants. The common phrase test has a
 * scoped handler answer the popup's context request. The locks test shows lock holders resolved
 * through the connected clients and reloaded on a locks-changed message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Autofac.Features.ResolveAnything;
using Castle.DynamicProxy;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.Client.Features.Multiuser;
using Calretec.ExpertEstimation.Client.ViewModels.CommonPhrases;
using Calretec.ExpertEstimation.Client.ViewModels.Debug;
using Calretec.ExpertEstimation.Client.ViewModels.Reports;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CommonPhrases;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker.Interceptors;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Options;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Dtos.Locks;
using Calretec.ExpertEstimation.Dtos.MessageSubscription;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Interfaces;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions.Shell.Reports;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.ProjectAnalysis;
using Autofac;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Architecture;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Modules;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Services;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.FeatureToggling;
using Calretec.ExpertEstimation.Modules.Reports;
using Calretec.ExpertEstimation.Security;
using Calretec.InterApp.UsageReporting;
using Xunit;

namespace Calretec.ExpertEstimation.Client.Tests
{
    /// <summary>
    /// Screens that support the others: the reports list, the common phrase popup and the current
    /// locks debug screen.
    /// </summary>
    public class SupportScreensTests
    {
        /// <summary>
        /// The generator is shared by all tests; the broker belongs to each test instance and has
        /// no interceptors.
        /// </summary>
        private static readonly ProxyGenerator Generator = new ProxyGenerator();
        private readonly ClientEventBroker _broker = new ClientEventBroker(new IMessageInterceptor[0]);

        /// <summary>
        /// Answers every member read with the given value (the one member the screen reads).
        /// </summary>
        private sealed class Returns : IInterceptor
        {
            /// <summary>
            /// The same object comes back for every call, whatever the member or arguments, so it
            /// suits only interfaces that the screen reads through one member.
            /// </summary>
            private readonly object _value;

            public Returns(object value) => _value = value;

            public void Intercept(IInvocation invocation) => invocation.ReturnValue = _value;
        }

        /// <summary>
        /// A cost estimate screen of the given scope saying its phrases are the direct cost estimate's.
        /// </summary>
        private sealed class DirectEstimateScreen : Caliburn.Micro.IHandle<CommonPhrasesContextClientRequest>
        {
            private readonly Guid _scope;

            public DirectEstimateScreen(Guid scope) => _scope = scope;

            public void Handle(CommonPhrasesContextClientRequest message)
            {
                // Requests from other scopes are left unhandled, so only a screen asking in this
                // scope gets the context.
                if (message.ScopeId != _scope) return;
                message.SectionContext = UserMacroSectionContext.DirectCostEstimate;
                // Setting IsHandled tells the publisher that an answer was given.
                message.IsHandled = true;
            }
        }

        private sealed class ViewRequests : Caliburn.Micro.IHandle<ViewClientRequest>
        {
            public ViewClientRequest Last { get; private set; }

            public void Handle(ViewClientRequest message)
            {
                // Marking the request handled and keeping it lets a test see whether a view was
                // asked for, and which one.
                message.IsHandled = true;
                Last = message;
            }
        }

        private sealed class Alerts : Caliburn.Micro.IHandle<DisplayAlertClientMessage>
        {
            /// <summary>
            /// Set when an alert arrives, so a test can wait for an alert that comes after the
            /// triggering call returns.
            /// </summary>
            public ManualResetEventSlim Shown { get; } = new ManualResetEventSlim();

            public string Last { get; private set; }

            public void Handle(DisplayAlertClientMessage message)
            {
                // Joins title and message with a colon and a space, and the reports test matches
                // the title by this prefix.
                Last = message.Alert.Title + ": " + message.Alert.Message;
                Shown.Set();
            }
        }

        /// <summary>
        /// Stands for the shell (Mono can't load ShellViewModel's WPF members), by the shell's view id.
        /// </summary>
        [ViewId(ViewIdReference.ShellViewModelViewId)]
        private sealed class ShellOwner : IAmAViewModel
        {
            public bool IsReadOnly => false;

            /// <summary>
            /// Returns the same id as the ViewId attribute, so the ribbon manager built for it acts
            /// as the shell's.
            /// </summary>
            public Guid? GetViewId() => new Guid(ViewIdReference.ShellViewModelViewId);
        }

        [Fact]
        public void ReportsListListsTheReportActionsInTheirSubMenuOrderAndChoosingOneRunsItsActionOnTheShellsRibbon()
        {
            // The report module's ribbon actions as ReportsModule registers them, with the metadata it
            // reads from their attributes (scanning the whole module needs its WPF views, which Mono
            // cannot load); the parent menu opens no report, and the notes screen's own Project Notes
            // button is not listed again. The shell's ribbon is built from them as the client builds it.
            var granted = false;
            // Unlike the field broker, this one carries a ScopedMessageInterceptor and is the
            // broker registered in the container.
            var broker = new ClientEventBroker(new IMessageInterceptor[] { new ScopedMessageInterceptor() });
            var builder = new ContainerBuilder();
            builder.RegisterSource(new InterfaceMetadataRegistrationSource());
            // Lets Autofac build any concrete type from the ribbon service assembly that is not
            // registered explicitly, so those dependencies resolve without listing them.
            builder.RegisterSource(new AnyConcreteTypeNotAlreadyRegisteredSource(t => t.Assembly == typeof(RibbonBuilderService).Assembly));
            var module = new ReportsModule();
            // The module's private GetMetaDataForRibbonAction, called by reflection for each
            // action type to get the metadata registered with that action.
            var metadata = typeof(ReportsModule).GetMethod("GetMetaDataForRibbonAction", BindingFlags.NonPublic | BindingFlags.Instance);
            // Five actions are registered but only three reports are expected, because the parent
            // menu and the notes screen's own Project Notes action are not listed.
            foreach (var action in new[] { typeof(ViewProjectAnalysisReportAction), typeof(ViewProjectReportsParentAction), typeof(ViewProjectNotesReportAction), typeof(ViewProjectSummaryReportAction), typeof(ViewModels.Note.Actions.ViewProjectNotesReportAction) })
            {
                builder.RegisterType(action).As<IRibbonAction>()
                    .WithMetadata((IEnumerable<KeyValuePair<string, object>>)metadata.Invoke(module, new object[] { action }));
            }

            builder.RegisterType<RibbonBuilderService>().As<IRibbonBuilderService>();
            builder.RegisterType<RibbonActionStateContextBuilder>().As<IRibbonActionStateContextBuilder>();
            builder.RegisterType<RibbonActionManager>().As<IRibbonActionManager>();
            builder.RegisterInstance(broker).As<IClientEventBroker>();
            // Dependencies the ribbon needs but the test does not inspect answer null to every
            // call.
            builder.Register(_ => Generator.CreateInterfaceProxyWithoutTarget<IUsageLog>(new Answers(_ => null)));
            builder.Register(_ => Generator.CreateInterfaceProxyWithoutTarget<ICurrentProject>(new Answers(_ => null)));
            builder.Register(_ => Generator.CreateInterfaceProxyWithoutTarget<ICurrentProjectInformationProvider>(new Answers(_ => null)));
            // Answers every security call with the current value of granted, which the lambda
            // reads on each call, so it stays false until the test sets it before the second
            // selection.
            builder.Register(_ => Generator.CreateInterfaceProxyWithoutTarget<ISecurityProvider>(new Answers(_ => granted)));
            // Every edition query answers PLATINUM.
            builder.Register(_ => Generator.CreateInterfaceProxyWithoutTarget<IProductEditionProvider>(new Answers(_ => Editions.PLATINUM)));

            using (var container = builder.Build())
            {
                // Resolves the ribbon manager factory and builds the manager for ShellOwner, whose
                // view id makes it the shell's ribbon.
                var shellRibbon = (RibbonActionManager)container.Resolve<RibbonActionManager.Factory>()(new ShellOwner());
                // Categories are built, the manager is subscribed and an empty workspace is
                // announced, as the client does for the shell, all before the list is created.
                shellRibbon.ConstructCategories();
                broker.Subscribe(shellRibbon);
                shellRibbon.Handle(new EmptyWorkspaceLoadedClientMessage());
                var list = new ReportsListViewModel(broker, null, container);
                var reports = list.ReportTypesList.ToArray();

                // The expected order follows the report sub-menu, not the order in which the
                // actions were registered.
                Assert.Equal(new[] { "Project Summary", "Project Notes", "Project Analysis" }, reports.Select(r => r.Name));
                Assert.All(reports, r => Assert.Equal("Project", r.Section));
                // The Project Analysis entry maps to its report view model type.
                Assert.Equal(typeof(ProjectAnalysisReportViewModel), reports[2].ReportType);

                var requests = new ViewRequests();
                var alerts = new Alerts();
                broker.Subscribe(requests);
                broker.Subscribe(alerts);
                // Chooses Project Analysis while the security proxy still answers false.
                list.SelectedReportTypesList = reports[2];

                // Waits up to ten seconds, allowing the alert to arrive after the setter returns.
                Assert.True(alerts.Shown.Wait(TimeSpan.FromSeconds(10)));
                // No view was requested while access was refused, and the alert names the report.
                Assert.Null(requests.Last);
                Assert.StartsWith("Project Analysis: ", alerts.Last);

                // Access is now granted, and clearing the selection first makes the second choice
                // a change from null rather than a repeat of the current value.
                granted = true;
                list.SelectedReportTypesList = null;
                list.SelectedReportTypesList = reports[2];

                // Once granted, the action asks the broker to view the report's view model type.
                Assert.Equal(typeof(ProjectAnalysisReportViewModel), requests.Last?.ViewModelType);
            }
        }

        [Fact]
        public void CommonPhrasePopupOffersOnlyThePhrasesOfTheAskingScreensSection()
        {
            var scope = Guid.NewGuid();
            // Subscribed under the popup's scope, so the popup's context request is answered with
            // the direct cost estimate section.
            var estimate = new DirectEstimateScreen(scope);
            _broker.Subscribe(estimate);
            // One phrase is available only to the direct cost schedule and the other only to the
            // direct cost estimate.
            var phrases = new[]
            {
                new TextInsertUserMacroModel { Description = "Schedule only", InsertText = "a", AvailableToDirectCostSchedule = true },
                new TextInsertUserMacroModel { Description = "Estimate", InsertText = "b", AvailableToDirectCostEstimate = true },
            };
            // Every settings member read answers with the phrase array.
            var settings = Generator.CreateInterfaceProxyWithoutTarget<IUserSettingsProvider>(new Returns(phrases));
            var popup = new InsertCommonPhrasePopupViewModel(_broker, null, settings, scope);

            popup.PopulateData();

            // Only the estimate phrase matches the section, and its text becomes the popup's
            // insert text.
            Assert.Equal(new[] { "b" }, popup.CommonPhrases.Select(p => p.InsertText));
            Assert.Equal("b", popup.InsertText);
            // Keeps the handler reachable until the popup has asked for its context.
            GC.KeepAlive(estimate);
        }

        [Fact]
        public void CurrentLocksNameTheHoldingClientAndFollowLockChanges()
        {
            var connected = new ConnectedClientManager();
            // Only client 7 is connected, as user ann on pc7.
            connected.SetClients(new[] { new ConnectedClientDto { Id = 7, UserName = "ann", Machine = "pc7" } });
            var locks = new System.Collections.Generic.List<LockDto> { new LockDto(Guid.NewGuid(), Guid.NewGuid(), 7, Guid.NewGuid()) };
            // The proxy returns this same list object, so anything added to it later is seen on
            // the next read.
            var lockManager = Generator.CreateInterfaceProxyWithoutTarget<ILockManager>(new Returns(locks));
            var screen = new CurrentLocksViewModel(_broker, null, lockManager, connected);
            screen.PopulateData();

            // Adds a lock held by client 9, which is not among the connected clients.
            locks.Add(new LockDto(Guid.NewGuid(), Guid.NewGuid(), 9, Guid.NewGuid()));
            // The locks-changed message makes the screen read the locks again.
            screen.Handle(new LocksChangedClientMessage(Guid.NewGuid()));

            // Client 7 resolves to ann, while client 9, unknown to the connected clients, shows as
            // Unknown.
            Assert.Equal(new[] { "ann", "Unknown" }, screen.Locks.Select(l => l.UserName));
            Assert.Equal("pc7", screen.Locks[0].Machine);
        }
    }
}
