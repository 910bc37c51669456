/*
 * Binds the shared managed defines screen to the cost estimate of one direct cost schedule item.
 * The item id is used for loading, saving and the edit lock. An optional parent lock scope lets
 * the screen edit under the lock of the estimate it was opened from. It also hands the item id to
 * the screen's direct-costs link named cell action on each activation.
 */
using System;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Dtos.CostEstimates.Query;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.CostEstimate;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines
{
    /// <summary>
    /// The managed defines of the cost estimate of a direct cost schedule item.
    /// </summary>
    [ViewId("63A8C052-C286-4E20-96E2-CA28D2EFC9F5")]
    public class DirectScheduleItemManagedDefinesViewModel : ManagedDefinesViewModelBase
    {
        private readonly ICostEstimateQueryService _costEstimateQueryService;
        private readonly ICostEstimateCommandService _costEstimateCommandService;
        /// <summary>
        /// The one id used for loading, saving and locking.
        /// </summary>
        private readonly Guid _costScheduleItemId;

        public DirectScheduleItemManagedDefinesViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            ILockManager lockManager, ManagedDefineViewModel.Factory managedDefineFactory,
            ICostEstimateQueryService costEstimateQueryService, ICostEstimateCommandService costEstimateCommandService,
            Guid costScheduleItemId, Guid parentLockScope = default)
            : base(clientEventBroker, securityProvider, lockManager, managedDefineFactory)
        {
            // The default empty Guid makes StartEdit acquire the lock in this screen's own
            // LockScope. A non-empty value makes it acquire the lock in the parent's scope
            // instead.
            SetParentLockScope(parentLockScope);
            _costEstimateQueryService = costEstimateQueryService;
            _costEstimateCommandService = costEstimateCommandService;
            _costScheduleItemId = costScheduleItemId;
            DisplayName = "Managed Defines";
        }

        /// <summary>
        /// StartEdit locks the schedule item itself. If a scope other than the one used holds a
        /// lock on it, the edit is refused with a warning.
        /// </summary>
        protected override Guid EditLockRecordId => _costScheduleItemId;

        /// <summary>
        /// The screen's link named cell action resolves tokenised names for this schedule item.
        /// </summary>
        protected override void OnActivate()
        {
            base.OnActivate();
            // Runs after base.OnActivate on every activation. If no such action is registered, the
            // null-conditional skips the call.
            GetAction<Actions.DirectCosts.LinkNameCellAction>()?.SetScheduleItemId(_costScheduleItemId);
        }

        protected override ManagedDefineListDto LoadManagedDefines()
        {
            // Reads the whole schedule item estimate only to take its defines.
            var costEstimate = _costEstimateQueryService.GetDirectCostScheduleItemCostEstimate(
                new GetDirectCostScheduleItemCostEstimateRequest { ScheduleItemId = _costScheduleItemId }).ScheduleItemCostEstimate;
            // An item with no estimate gives null. The base Reload then falls back to a new
            // ManagedDefineListDto.
            return costEstimate?.ManagedDefines;
        }

        protected override ISaveResponse SaveManagedDefines(ManagedDefineListDto managedDefines)
        {
            // The list passed in carries the version hash from the last reload. The area flag
            // marks it as a direct cost item estimate.
            return _costEstimateCommandService.SaveManagedDefines(new SaveManagedDefinesRequest
            {
                // The server finds the estimate through its schedule item.
                CostEstimateId = _costScheduleItemId,
                ManagedDefineList = managedDefines,
                ManagedDefineArea = ManagedDefinesArea.DirectCostItemCostEstimate
            });
        }
    }
}
