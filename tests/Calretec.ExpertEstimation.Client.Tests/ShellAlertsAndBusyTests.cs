using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using Autofac;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Direct;
using Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Direct.Actions;
using Calretec.ExpertEstimation.Client.ViewModels.ProjectProperties;
using Calretec.ExpertEstimation.Client.ViewModels.ProjectProperties.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.DirectCostSchedule;
using Xunit;

namespace Calretec.ExpertEstimation.Client.Tests
{
    /// <summary>
    /// The main window's alerts and busy message, in the client as it joins itself (ClientShell):
    /// a project open as the shell's launch opens it, with no File page, and screens opened as the
    /// Home ribbon opens them.
    /// </summary>
    [Collection(nameof(ServerFixture))]
    public class ShellAlertsAndBusyTests : IClassFixture<ServerFixture>
    {
        private readonly ServerFixture _fixture;

        public ShellAlertsAndBusyTests(ServerFixture fixture)
        {
            _fixture = fixture;
        }

        /// <summary>
        /// Home › Properties › Lock Project while another screen holds a lock: the server refuses,
        /// and the ribbon action's error is listed in the main window's alerts.
        /// </summary>
        [Fact]
        public void ARibbonActionsErrorBeforeAnyFilePageOpensReachesTheMainWindowsAlerts()
        {
            using var client = new ClientShell(_fixture);
            client.OpenNewProject(() => { });
            var screen = (ProjectPropertiesViewModel)Open(client, typeof(ProjectPropertiesViewModel));
            IoC.Container.Resolve<ILockManager>().Acquire(Guid.NewGuid(), Guid.NewGuid());

            TakeOffAndLayoutTests.Run(client, screen.LockScope, typeof(LockProjectAction));

            // Counted, not enumerated: under Mono (no dispatcher) the alert is added on the broker's thread.
            Assert.True(SpinWait.SpinUntil(() => client.Shell.Alerts.Alerts.Count > 0, 5000));
            var alert = client.Shell.Alerts.Alerts.Single();
            Assert.Equal(("Lock Project", "Cannot lock the project while it's being edited.", AlertSeverity.Error), (alert.Title, alert.Message, alert.Severity));
        }

        /// <summary>
        /// Copy on the direct cost schedule runs in a busy period that allows no interaction: the
        /// main window is busy with its message, not with reduced visuals, and then no longer busy.
        /// (Mono has no schedule view to give the grid's cells, so the copy then stops with an alert.)
        /// </summary>
        [Fact]
        public void CopyOnTheDirectScheduleMakesTheMainWindowBusyWithItsMessage()
        {
            using var client = new ClientShell(_fixture);
            client.OpenNewProject(() => IoC.Container.Resolve<IDirectCostScheduleCommandService>().AddScheduleItems(new AddDirectScheduleItemsRequest
            {
                NumberToAdd = 1, CostEstimateCalculationMode = CostEstimateCalculationMode.Quantity
            }));
            var screen = (DirectCostScheduleViewModel)Open(client, typeof(DirectCostScheduleViewModel));
            var shown = new ConcurrentQueue<(bool, string, bool)>();
            client.Shell.PropertyChanged += (_, e) =>
            {
                if (e.PropertyName == nameof(client.Shell.IsBusy)) shown.Enqueue((client.Shell.IsBusy, client.Shell.BusyMessage, client.Shell.UseReducedVisuals));
            };
            // As the grid's SelectedItems binding fills them.
            screen.SelectedItems.AddRange(screen.Items);

            TakeOffAndLayoutTests.Run(client, screen.LockScope, typeof(CopyDirectCostScheduleAction));

            Assert.True(SpinWait.SpinUntil(() => shown.Contains((true, "Copying...", false)) && !client.Shell.IsBusy, 30000), string.Join(";", shown));
        }

        private static ViewModel Open(ClientShell client, Type screenType)
        {
            client.Broker.PublishClientRequest(new ViewClientRequest(screenType));
            var screen = client.Shell.ActiveItem.ActiveItem.ChildViewModel;
            Assert.True(SpinWait.SpinUntil(() => screen.IsReady, 30000));
            return screen;
        }
    }
}
