using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule.Overhead;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Overhead
{
    /// <summary>
    /// The overhead cost schedule screen: one row per overhead schedule item of the open project,
    /// read from the overhead cost schedule provider and read again when the items change.
    /// </summary>
    [ViewId("D5F8FB6E-87DB-40FF-91A4-759BA7E11024")]
    public class OverheadCostScheduleViewModel : ViewModel, IHandle<OverheadCostScheduleItemsChangedClientMessage>
    {
        private readonly IOverheadCostScheduleProvider _overheadCostScheduleProvider;

        public OverheadCostScheduleViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IOverheadCostScheduleProvider overheadCostScheduleProvider)
            : base(clientEventBroker, securityProvider)
        {
            _overheadCostScheduleProvider = overheadCostScheduleProvider;
            DisplayName = "Overhead Cost Schedule";
            Items = new BindableCollectionEx<OverheadCostScheduleItemViewModel>();
        }

        public BindableCollectionEx<OverheadCostScheduleItemViewModel> Items { get; }

        public override void PopulateData()
        {
            Items.ReplaceWith(_overheadCostScheduleProvider.Items
                .OrderBy(item => item.LineNumber)
                .Select(item => new OverheadCostScheduleItemViewModel(item))
                .ToArray());
            IsReady = true;
        }

        public void Handle(OverheadCostScheduleItemsChangedClientMessage message)
        {
            PopulateData();
        }
    }
}
