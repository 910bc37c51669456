/*
 * Binds the shared managed defines screen to the cost estimate of one group resource, reusing the
 * direct schedule item screen's view. The resource id is the key for loading, saving and the edit
 * lock. The constructor sets no parent lock scope. Unless one is set later, StartEdit takes the
 * lock in this screen's own scope.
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
    /// The managed defines of the cost estimate of a group resource.
    /// </summary>
    [ViewId(ViewIdReference.GroupResourceManagedDefinesViewModelViewId)]
    [UseView(typeof(DirectScheduleItemManagedDefinesViewModel))]
    public class GroupResourceManagedDefinesViewModel : ManagedDefinesViewModelBase
    {
        private readonly ICostEstimateQueryService _costEstimateQueryService;
        private readonly ICostEstimateCommandService _costEstimateCommandService;
        /// <summary>
        /// The one id used for loading, saving and locking.
        /// </summary>
        private readonly Guid _resourceId;

        public GroupResourceManagedDefinesViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            ILockManager lockManager, ManagedDefineViewModel.Factory managedDefineFactory,
            ICostEstimateQueryService costEstimateQueryService, ICostEstimateCommandService costEstimateCommandService,
            Guid resourceId)
            : base(clientEventBroker, securityProvider, lockManager, managedDefineFactory)
        {
            _costEstimateQueryService = costEstimateQueryService;
            _costEstimateCommandService = costEstimateCommandService;
            _resourceId = resourceId;
            // The same title every managed defines screen uses.
            DisplayName = "Managed Defines";
        }

        /// <summary>
        /// StartEdit locks the resource record. If another scope already holds a lock on it, the
        /// edit is refused with a warning.
        /// </summary>
        protected override Guid EditLockRecordId => _resourceId;

        protected override ManagedDefineListDto LoadManagedDefines()
        {
            // A resource with no estimate gives null through the null-conditional. The base Reload
            // then falls back to a new ManagedDefineListDto.
            return _costEstimateQueryService.GetGroupResourceCostEstimate(
                new GetGroupResourceCostEstimateRequest { GroupResourceId = _resourceId }).GroupResourceCostEstimate?.ManagedDefines;
        }

        /// <summary>
        /// The server finds a group resource's estimate by the resource's id.
        /// </summary>
        protected override ISaveResponse SaveManagedDefines(ManagedDefineListDto managedDefines)
        {
            // This is the generic save call shared with the schedule item screens. Only the area
            // flag differs, and the list carries the version hash read at the last reload.
            return _costEstimateCommandService.SaveManagedDefines(new SaveManagedDefinesRequest
            {
                CostEstimateId = _resourceId,
                ManagedDefineList = managedDefines,
                ManagedDefineArea = ManagedDefinesArea.GroupResourceCostEstimate
            });
        }
    }
}
