using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Autofac;
using Autofac.Features.Metadata;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.Client.Features.Update;
using Calretec.ExpertEstimation.Client.Infrastructure.Actions.GoToDefinition;
using Calretec.ExpertEstimation.Client.ViewActivators.CostEstimates;
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates;
using Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Direct;
using Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Direct.Actions;
using Calretec.ExpertEstimation.Client.ViewModels.GlobalDefines;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Architecture.Shell;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Dtos.GlobalDefines;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.GlobalDefine;
using Calretec.ExpertEstimation.WebServices.Shared;
using Xunit;
using GoToDefinitionAction = Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.ScheduleItem.Direct.GoToDefinitionAction;

namespace Calretec.ExpertEstimation.Client.Tests
{
    /// <summary>
    /// From the direct schedule's rows to their cost estimates, which fields of a row can be
    /// edited, and from an estimate line to the define it uses (Go To Definition).
    /// </summary>
    [Collection(nameof(ServerFixture))]
    public class ScheduleNavigationTests : ScheduleServerTestsBase
    {
        public ScheduleNavigationTests(ServerFixture fixture) : base(fixture)
        {
        }

        private sealed class ViewRequests : IHandle<ViewClientRequest>
        {
            public List<ViewClientRequest> Requests { get; } = new List<ViewClientRequest>();

            public void Handle(ViewClientRequest message)
            {
                Requests.Add(message);
                message.IsHandled = true;
            }
        }

        /// <summary>
        /// The schedule with two new lines; test is handed the screen, its broker and the view
        /// requests the screen makes.
        /// </summary>
        private void WithTwoLines(Action<DirectCostScheduleViewModel, IClientEventBroker, ViewRequests> test)
        {
            Open(_container, CreateProject());
            using (var scope = ScheduleScope())
            {
                var broker = scope.Resolve<IClientEventBroker>();
                var provider = scope.Resolve<IDirectCostScheduleProvider>();
                var screen = new DirectCostScheduleViewModel(broker, Allowing<ISecurityProvider>(), provider,
                    scope.Resolve<IEnumerable<Meta<Lazy<IUpdateStrategy>, IUpdateMetadata>>>(),
                    null, null, scope.Resolve<DirectScheduleItemCostEstimateViewActivator>());
                var views = new ViewRequests();
                broker.Subscribe((IHandle)provider);
                broker.Subscribe(screen);
                broker.Subscribe(views);
                provider.Load(CancellationToken.None);
                var addLine = new AddLineAction(provider, Allowing<ISecurityProvider>(), Allowing<IProductEditionProvider>());
                addLine.OnExecute();
                addLine.OnExecute();
                Assert.True(SpinWait.SpinUntil(() => screen.Items.Count == 2, 30000));

                test(screen, broker, views);
                GC.KeepAlive(screen);
            }
        }

        /// <summary>
        /// Opening the second row's estimate asks for that row's estimate screen, not for any open
        /// estimate screen (which the workspace would bring forward instead).
        /// </summary>
        [Fact]
        public void EachRowOpensItsOwnItemsCostEstimate()
        {
            WithTwoLines((screen, _, views) =>
            {
                screen.OpenCostEstimate(screen.Items[0]);
                screen.OpenCostEstimate(screen.Items[1]);

                Assert.Equal(screen.Items.Select(row => row.Model), views.Requests.Select(r => r.Parameters.Single(p => p.Name == "costScheduleItem").Value));
                Assert.All(views.Requests, r => Assert.False(r.UtiliseExistingView));
            });
        }

        /// <summary>
        /// A field that no update strategy changes (a description) can't be edited on the grid; the
        /// quantity, which has one, can.
        /// </summary>
        [Fact]
        public void OnlyAFieldWithAnUpdateStrategyIsEditable()
        {
            WithTwoLines((screen, _, _) =>
            {
                Assert.True(screen.CanEditField(screen.Items[0], "Quantity"));
                Assert.False(screen.CanEditField(screen.Items[0], "Model.Description"));
            });
        }

        /// <summary>
        /// Go To Definition on an estimate line that uses a global define opens the global defines
        /// screen (loaded from the server) on that define.
        /// </summary>
        [Fact]
        public void GoToDefinitionOfAGlobalDefineOpensTheGlobalDefinesScreenOnIt()
        {
            Open(_container, CreateProject());
            var broker = _container.Resolve<IClientEventBroker>();
            var defines = new GlobalDefinesProvider(broker, _container.Resolve<IGlobalDefineQueryService>());
            defines.Load(CancellationToken.None);
            Assert.NotNull(_container.Resolve<ILockManager>().Acquire(defines.GlobalDefinesListId, Guid.NewGuid()));
            _container.Resolve<IGlobalDefineCommandService>().SaveGlobalDefines(new SaveGlobalDefinesRequest
            {
                GlobalDefineList = new GlobalDefineListDto
                {
                    GlobalDefineListId = defines.GlobalDefinesListId, Version = defines.Version,
                    GlobalDefines = { new GlobalDefineDto { Id = Guid.NewGuid(), Name = "Bays", Value = 3m, SortOrder = 1 }, new GlobalDefineDto { Id = Guid.NewGuid(), Name = "Span", Value = 12m, SortOrder = 2 } }
                }
            });
            defines.Load(CancellationToken.None);
            var views = new ViewRequests();
            broker.Subscribe(views);
            var action = new GoToDefinitionAction(Allowing<ISecurityProvider>(), null,
                new IDefineNavigationStrategy<CostEstimateLineViewModel>[] { new GlobalDefineNavigationStrategy(broker) }, Allowing<IProductEditionProvider>(), null);
            action.SetLockScope(Guid.NewGuid());
            // Its ribbon button's state is left alone: raising its change needs WPF's dispatcher.
            action.IgnoreCanExecute(true);
            var line = new CostEstimateLineViewModel(action.LockScope, new CostEstimateLineDataModel(new CostEstimateLineDto { Id = Guid.NewGuid(), LineNumber = 1, Formula = "Span*2" }),
                CostEstimateCalculationMode.Quantity, false, false, null);
            line.ReferencedDefines["Span"] = new ReferencedDefineDataModel(new ReferencedDefineDto(DefinedValueType.GlobalDefine, "Span", "", "", 12m));
            action.Handle(new SelectionChangedClientMessage<CostEstimateLineViewModel>(action.LockScope, new[] { line }, line));

            action.OnExecute();

            // The workspace creates the screen with the request's context, which the screen is
            // handed once loaded.
            var request = views.Requests.Single();
            var screen = new GlobalDefinesViewModel(broker, Allowing<ISecurityProvider>(), defines, request.ActivationContext);
            screen.PopulateData();
            screen.Handle(new InitializeWithClientMessage(screen.LockScope, screen.ActivationContext));
            Assert.Equal(typeof(GlobalDefinesViewModel), request.ViewModelType);
            Assert.Equal("Span", screen.FocusedItem.Name);
            GC.KeepAlive(views);
        }
    }
}
