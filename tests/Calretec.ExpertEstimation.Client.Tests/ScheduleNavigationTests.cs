using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Autofac;
using Autofac.Features.Metadata;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Features.Update;
using Calretec.ExpertEstimation.Client.ViewActivators.CostEstimates;
using Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Direct;
using Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Direct.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Context;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Xunit;

namespace Calretec.ExpertEstimation.Client.Tests
{
    /// <summary>
    /// From the direct schedule's rows to their cost estimates, which fields of a row can be
    /// edited, and what its grid's selection does (Copy).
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
        /// Copy (made as the screen's ribbon makes it) puts the two rows selected on the grid on
        /// the clipboard, as the server's clipboard model of their items.
        /// </summary>
        [Fact]
        public void CopyPutsBothSelectedRowsOnTheClipboard()
        {
            WithTwoLines((screen, broker, _) =>
            {
                var clipboard = new ClipboardContextTests.MemoryClipboard();
                var copy = new CopyDirectCostScheduleAction(broker, new DirectCostScheduleClipboardContext(broker, null, null, null, clipboard,
                    _container.Resolve<IDirectCostScheduleQueryService>()), Allowing<ISecurityProvider>(), Allowing<IProductEditionProvider>());
                copy.SetLockScope(screen.LockScope);
                var state = new RibbonActionStateContext();
                state.UpdateMyOwnerIsReady(true);
                state.UpdateMyScopeIsActive(true);
                copy.SetRibbonActionStateContext(state);
                var view = new GridCells();
                broker.Subscribe(copy);
                broker.Subscribe(view);

                // As the grid's SelectedItems binding fills them (at once, so the action's last
                // message, handled in the background, holds both).
                screen.SelectedItems.AddRange(screen.Items);
                // The broker hands the messages to the action in the background.
                Assert.True(SpinWait.SpinUntil(() => copy.CanExecute, 30000), string.Join(";", copy.CanExecuteFailedReasons));
                copy.OnExecute();

                var copied = clipboard.GetDataOfTypeEx<DirectCostScheduleClipboardModel>(ClipboardDataFormats.DirectCostScheduleItem.ToString());
                Assert.Equal(screen.Items.Select(row => row.Id).OrderBy(id => id), copied.CostScheduleItems.Select(item => item.Id).OrderBy(id => id));
                GC.KeepAlive(view);
            });
        }

        /// <summary>
        /// The view's answer with the grid's selected cells (none here).
        /// </summary>
        internal sealed class GridCells : IHandle<CopySelectedCellsToClipboardClientRequest>
        {
            public void Handle(CopySelectedCellsToClipboardClientRequest message) => message.IsHandled = true;
        }
    }
}
