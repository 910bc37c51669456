using System.ComponentModel;
using System.Linq;
using System.Threading;
using Autofac;
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates;
using Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Direct;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.CostEstimate;
using Calretec.ExpertEstimation.WebServices.DirectCostSchedule;
using Xunit;
using Direct = Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.ScheduleItem.Direct;

namespace Calretec.ExpertEstimation.Client.Tests
{
    /// <summary>
    /// The estimate ribbon's drop-downs in the client's own container (ClientShell), each showing
    /// what its binding (the ribbon item's EditValue) reads when the action says it changed.
    /// </summary>
    [Collection(nameof(ServerFixture))]
    public class EstimateDropDownsTests : IClassFixture<ServerFixture>
    {
        private readonly ServerFixture _fixture;

        public EstimateDropDownsTests(ServerFixture fixture)
        {
            _fixture = fixture;
        }

        /// <summary>
        /// On a direct item's estimate representing its Total, opened from the schedule's row,
        /// Estimate Represents set to Rate then undone from the estimate's ribbon shows Total.
        /// </summary>
        [Fact]
        public void EstimateRepresentsSetToRateThenUndoneShowsTotal()
        {
            using var client = new ClientShell(_fixture);
            var (screen, request, represents) = OpenFirstEstimate(client, EstimateRepresents.Total);
            var shown = represents.EditValue;
            ((INotifyPropertyChanged)represents).PropertyChanged += (_, e) => shown = e.PropertyName == nameof(represents.EditValue) ? represents.EditValue : shown;
            Assert.Equal(nameof(EstimateRepresents.Total), shown);
            // As the drop-down's binding sets it, once the drop-down is enabled; the operation may
            // run after the setter returns.
            Assert.True(SpinWait.SpinUntil(() => request.RibbonAction.Command.CanExecute(null), 30000));
            represents.EditValue = nameof(EstimateRepresents.Rate);
            Assert.True(SpinWait.SpinUntil(() => shown == nameof(EstimateRepresents.Rate), 30000), shown);

            TakeOffAndLayoutTests.Run(client, screen.LockScope, typeof(Direct.UndoAction));

            Assert.True(SpinWait.SpinUntil(() => shown == nameof(EstimateRepresents.Total), 30000), shown);
        }

        /// <summary>
        /// Next Cost Estimate from an item whose estimate represents its Total to one whose
        /// estimate represents its Rate: Estimate Represents shows Rate.
        /// </summary>
        [Fact]
        public void EstimateRepresentsShowsTheNextItemsValueAfterNext()
        {
            using var client = new ClientShell(_fixture);
            var (screen, _, represents) = OpenFirstEstimate(client, EstimateRepresents.Total, EstimateRepresents.Rate);
            var shown = represents.EditValue;
            var firstItem = screen.ScheduleItemId;
            ((INotifyPropertyChanged)represents).PropertyChanged += (_, e) => shown = e.PropertyName == nameof(represents.EditValue) ? represents.EditValue : shown;
            Assert.Equal(nameof(EstimateRepresents.Total), shown);

            TakeOffAndLayoutTests.Run(client, screen.LockScope, typeof(Direct.NextCostEstimateAction));

            Assert.True(SpinWait.SpinUntil(() => screen.ScheduleItemId != firstItem && screen.IsEditing, 30000));
            Assert.True(SpinWait.SpinUntil(() => shown == nameof(EstimateRepresents.Rate), 30000), shown);
        }

        /// <summary>
        /// A project with a direct item for each value (its estimate representing it, one line),
        /// the first one's estimate opened from the schedule's row and edited, and its Estimate
        /// Represents drop-down.
        /// </summary>
        private static (DirectCostScheduleItemCostEstimateViewModel, GetRibbonActionScopedClientRequest, IComboboxButtonAction) OpenFirstEstimate(ClientShell client,
            params EstimateRepresents[] items)
        {
            TakeOffAndLayoutTests.LicensedForPremium();
            client.OpenNewProject(() =>
            {
                var schedule = IoC.Container.Resolve<IDirectCostScheduleCommandService>();
                var ids = schedule.AddScheduleItems(new AddDirectScheduleItemsRequest { NumberToAdd = items.Length, CostEstimateCalculationMode = CostEstimateCalculationMode.Quantity }).NewItemIds;
                foreach (var (id, represents) in ids.Zip(items, (id, represents) => (id, represents)))
                {
                    schedule.UpdateQuantity(new UpdateDirectCostScheduleQuantityRequest { UpdateQuantityRequests = { new WebServices.Shared.UpdateQuantityRequestDto(id, null, 2m, false) } });
                    var estimate = new UpdateCostEstimateDto { Mode = CostEstimateCalculationMode.Quantity, EstimateRepresents = represents };
                    estimate.Lines.Add(new CostEstimateLineDto { Id = System.Guid.NewGuid(), LineNumber = 1, Name = "Line 1", Quantity = 1 });
                    IoC.Container.Resolve<ICostEstimateCommandService>().UpdateDirectCostScheduleItemCostEstimate(new UpdateDirectCostScheduleItemCostEstimateRequest
                        { ScheduleItemId = id, UpdateCostEstimateDto = estimate });
                }
            });
            client.Broker.PublishClientRequest(new ViewClientRequest(typeof(DirectCostScheduleViewModel)));
            var rows = Assert.IsType<DirectCostScheduleViewModel>(client.Shell.ActiveItem.ActiveItem.ChildViewModel);
            Assert.True(SpinWait.SpinUntil(() => rows.IsReady && rows.Items.Count == items.Length, 30000));
            rows.OpenCostEstimate(rows.Items[0]);
            var screen = Assert.IsType<DirectCostScheduleItemCostEstimateViewModel>(client.Shell.ActiveItem.ActiveItem.ChildViewModel);
            Assert.True(SpinWait.SpinUntil(() => screen.IsReady && screen.IsEditing, 30000));

            var request = new GetRibbonActionScopedClientRequest(screen.LockScope, typeof(Direct.EstimateRepresentsAction));
            client.Broker.PublishClientRequest(request, false);
            return (screen, request, (IComboboxButtonAction)request.RibbonAction.Action);
        }
    }
}
