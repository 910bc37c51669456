/*
 * Binds the shared managed defines screen, with the direct screen's view, to the cost estimate of
 * one overhead cost schedule item. The item id is used for loading, saving and the edit lock. An
 * optional parent lock scope lets the screen edit under the lock of the estimate it was opened
 * from. It also hands the item id to the screen's overhead link named cell action on each
 * activation.
 */
using System;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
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
    /// The managed defines of the cost estimate of an overhead cost schedule item.
    /// </summary>
    [ViewId("4E0DA308-36C4-44A3-89EC-7C88034E58C4")]
    [UseView(typeof(DirectScheduleItemManagedDefinesViewModel))]
    public class OverheadScheduleItemManagedDefinesViewModel : ManagedDefinesViewModelBase
    {
        private readonly ICostEstimateQueryService _costEstimateQueryService;
        private readonly ICostEstimateCommandService _costEstimateCommandService;
        /// <summary>
        /// The one id used for loading, saving and locking.
        /// </summary>
        private readonly Guid _costScheduleItemId;

        public OverheadScheduleItemManagedDefinesViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            ILockManager lockManager, ManagedDefineViewModel.Factory managedDefineFactory,
            ICostEstimateQueryService costEstimateQueryService, ICostEstimateCommandService costEstimateCommandService,
            Guid costScheduleItemId, Guid parentLockScope = default)
            : base(clientEventBroker, securityProvider, lockManager, managedDefineFactory)
        {
            // The default empty Guid makes StartEdit lock in this screen's own scope. A non-empty
            // value makes it acquire in the parent's scope instead.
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
            // This is the overhead action type, not the direct-costs one. If no such action is
            // registered, the null-conditional skips the call.
            GetAction<Actions.OverheadCosts.LinkNameCellAction>()?.SetScheduleItemId(_costScheduleItemId);
        }

        protected override ManagedDefineListDto LoadManagedDefines()
        {
            // Reads the whole overhead item estimate only to take its defines.
            var costEstimate = _costEstimateQueryService.GetOverheadCostScheduleItemCostEstimate(
                new GetOverheadCostScheduleItemCostEstimateRequest { ScheduleItemId = _costScheduleItemId }).ScheduleItemCostEstimate;
            // An item with no estimate gives null. The base Reload then falls back to a new
            // ManagedDefineListDto.
            return costEstimate?.ManagedDefines;
        }

        protected override ISaveResponse SaveManagedDefines(ManagedDefineListDto managedDefines)
        {
            // This is the same save call the direct screen uses. Only the area flag differs, and
            // the list carries the version hash from the last reload.
            return _costEstimateCommandService.SaveManagedDefines(new SaveManagedDefinesRequest
            {
                // The server finds the estimate through its schedule item.
                CostEstimateId = _costScheduleItemId,
                ManagedDefineList = managedDefines,
                ManagedDefineArea = ManagedDefinesArea.OverheadCostItemCostEstimate
            });
        }
    }
}
