/*
 * Tests of screen lifecycle, context activation and the options screen, each on its own
 * ClientEventBroker with Castle proxies as services. One screen loads its items when first
 * activated. The context activator turns a context into a view request for its screen. The options
 * screen reads stored settings and user details into its pages, and on Save writes the pages'
 * values back and sends the details through the command service. A small handler records the last
 * view request so the tests can inspect it.
 */
using System;
using System.Linq;
using System.Threading;
using Caliburn.Micro;
using Castle.DynamicProxy;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewActivators.CostEstimates;
using Calretec.ExpertEstimation.Client.ViewActivators.QuestionDefines;
using Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Overhead;
using Calretec.ExpertEstimation.Client.ViewModels.File.Options;
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.QuestionDefines;
using Calretec.ExpertEstimation.Client.ViewModels.Shell;
using Calretec.ExpertEstimation.Client.Views;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.ConflictResolutionOptions;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker.Interceptors;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Options;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.Dtos.ConnectedClients;
using Calretec.ExpertEstimation.Dtos.CostSchedules.Entities;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Xunit;

namespace Calretec.ExpertEstimation.Client.Tests
{
    public class ScreenLifecycleAndOptionsTests
    {
        /// <summary>
        /// Shared so each proxied interface's type is generated once.
        /// </summary>
        private static readonly ProxyGenerator Generator = new ProxyGenerator();

        /// <summary>
        /// Without a function, every proxied member answers null.
        /// </summary>
        private static T Proxy<T>(Func<IInvocation, object> answer = null) where T : class =>
            Generator.CreateInterfaceProxyWithoutTarget<T>(new Answers(answer ?? (_ => null)));

        /// <summary>
        /// Marks each view request handled and keeps the most recent one.
        /// </summary>
        private sealed class ViewRequests : IHandle<ViewClientRequest>
        {
            public ViewClientRequest Last { get; private set; }

            public void Handle(ViewClientRequest message)
            {
                message.IsHandled = true;
                Last = message;
            }
        }

        /// <summary>
        /// Opening a screen (its first activation) loads its data: the overhead schedule shows the
        /// provider's items and is ready.
        /// </summary>
        [Fact]
        public void OpeningAScreenLoadsItsData()
        {
            // One item at line number 1, to be matched by id on the screen.
            var items = new[] { new OverheadCostScheduleItemDataModel(new OverheadCostScheduleItemEntityDto { Id = Guid.NewGuid(), LineNumber = 1 }) };
            // Only the Items getter is answered. Every other member returns null.
            var provider = Proxy<IOverheadCostScheduleProvider>(i => i.Method.Name == "get_Items" ? items : null);
            var screen = new OverheadCostScheduleViewModel(new ClientEventBroker(new IMessageInterceptor[0]), null, provider);

            ((IActivate)screen).Activate();

            // The wait's result is ignored so the next assertion reports the failure, after up to
            // 10 seconds.
            SpinWait.SpinUntil(() => screen.IsReady, TimeSpan.FromSeconds(10));
            Assert.True(screen.IsReady);
            Assert.Equal(items[0].Id, screen.Items.Single().Id);
        }

        /// <summary>
        /// A context is opened by the activator that takes its kind: the view request carries the
        /// context, the screen's parameters and whether an open screen may be reused.
        /// </summary>
        [Fact]
        public void TheContextActivatorOpensTheScreenOfTheContext()
        {
            var broker = new ClientEventBroker(new IMessageInterceptor[0]);
            var requests = new ViewRequests();
            broker.Subscribe(requests);
            var projectId = Guid.NewGuid();
            // A question-define context for a direct cost schedule.
            var context = new ScheduleEstimateQuestionDefineActivationContext(Guid.NewGuid(), CostScheduleType.DirectCostSchedule);

            // Two activators are offered, and the assertions expect the question-define screen.
            // The true passed here comes back as UtiliseExistingView.
            new ContextActivator(new IContextualViewActivator[]
                {
                    new DirectCostScheduleEstimateManagedDefineViewActivator(broker),
                    new ScheduleEstimateQuestionDefineViewActivator(broker, Proxy<ICurrentProject>(i => i.Method.Name == "get_Id" ? (Guid?)projectId : null))
                })
                .ActivateViewForContext(context, true);

            Assert.Equal(typeof(ScheduleEstimateQuestionDefinesViewModel), requests.Last.ViewModelType);
            Assert.Same(context, requests.Last.ActivationContext);
            Assert.True(requests.Last.UtiliseExistingView);
            // The screen's parameters, in order: project id, cost schedule item id, parent lock
            // scope.
            Assert.Equal(new object[] { projectId, context.CostScheduleItemId, context.ParentLockScope }, requests.Last.Parameters.Select(p => p.Value));
        }

        /// <summary>
        /// The options screen reads the stored options and the user's details into its pages, and
        /// Save stores the pages' values over them and sends the details to the server.
        /// </summary>
        [Fact]
        public void OptionsAreStoredFromThePagesAndTheUserDetailsSentToTheServer()
        {
            var broker = new ClientEventBroker(new IMessageInterceptor[0]);
            var stored = new OptionsModel();
            OptionsModel saved = null;
            // GetSetting returns the stored model. StoreSetting's second argument is captured as
            // what Save writes.
            var settings = Proxy<IUserSettingsProvider>(i =>
            {
                if (i.Method.Name == "StoreSetting") saved = (OptionsModel)i.Arguments[1];
                return i.Method.Name == "GetSetting" ? stored : null;
            });
            var userId = Guid.NewGuid();
            UpdateUserDetailsRequest sent = null;
            // Any query returns the connected user with the test's user id and display name.
            var query = Proxy<IConnectedUsersQueryService>(_ => new GetConnectedUserResponse { ConenctedUsers = new ConnectedUserForMessagingDto { UserTokenId = userId, DisplayName = "Ann" } });
            // Any command call captures its first argument as the request sent to the server.
            var command = Proxy<IConnectedUsersCommandService>(i => { sent = (UpdateUserDetailsRequest)i.Arguments[0]; return new UpdateUserDetailsResponse(); });
            var editions = Proxy<IProductEditionProvider>();
            var general = new GeneralViewModel(broker, null);
            var conflicts = new ConflictResolutionOptionsViewModel(broker, null);
            // The current user proxy answers the test's user id for any call.
            var userDetails = new UserDetailsViewModel(broker, null, query, command, Proxy<IConnectedUsersProvider>(), Proxy<ICurrentUser>(_ => userId));
            var options = new OptionsViewModel(broker, new AlertsViewModel(broker), settings, null, general, new ReportsViewModel(broker, null),
                new DisplayedDecimalsViewModel(broker, Proxy<ICurrentProjectInformationProvider>(), null), new CostEstimateOptionsViewModel(broker, null, editions),
                new WorkflowViewModel(broker, null, editions), new DisplayViewModel(broker, null, null, null), userDetails,
                new CommonPhrasesOptionsViewModel(broker, null), conflicts);

            // Reads the stored options and the user's details into the pages.
            options.PopulateData();
            // Changes one value on each of three pages, so Save must carry each of them back.
            general.IsPromptOnCloseEnabled = false;
            conflicts.Choices.First(c => c.Name == "Paste Resources").Value = PasteResourcesOptions.KeepDonor;
            userDetails.PhoneNumber = "555 0100";
            options.Save();

            // The display name came from the query service during PopulateData.
            Assert.Equal("Ann", userDetails.UserDisplayName);
            Assert.False(saved.GeneralOptions.IsPromptOnCloseEnabled);
            Assert.Equal(PasteResourcesOptions.KeepDonor, saved.ConflictResolutionOptions.PasteResourcesOption);
            // The details sent carry the current user's id and the phone number entered on the
            // page.
            Assert.Equal(userId, sent.UserTokenId);
            Assert.Equal("555 0100", sent.PhoneNumber);
        }
    }
}
