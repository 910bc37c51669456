using Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions
{
    /// <summary>
    /// Opens the managed defines of the schedule item whose estimate this is: the direct or the
    /// overhead screen by the schedule type the action is made for. The screen tells the item
    /// (GetParentIdClientRequest); the defines are edited under the estimate's lock (its scope).
    /// </summary>
    public abstract class ViewScheduleManagedDefinesActionBase : ViewManagedDefinesActionBase
    {
        private readonly CostScheduleType _costScheduleType;

        protected ViewScheduleManagedDefinesActionBase(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider, CostScheduleType costScheduleType)
            : base(clientEventBroker, securityProvider, productEditionProvider)
        {
            _costScheduleType = costScheduleType;
        }

        public override void OnExecute()
        {
            var parent = new GetParentIdClientRequest(LockScope);
            ClientEventBroker.PublishClientRequest(parent);

            var viewModelType = _costScheduleType == CostScheduleType.DirectCostSchedule
                ? typeof(DirectScheduleItemManagedDefinesViewModel)
                : typeof(OverheadScheduleItemManagedDefinesViewModel);
            ClientEventBroker.PublishClientRequest(new ViewClientRequest(viewModelType,
                new ViewRequestParameter("costScheduleItemId", parent.Id),
                new ViewRequestParameter("parentLockScope", LockScope)));
        }
    }
}
