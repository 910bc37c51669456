/*
 * Reads and writes the managed defines of the cost estimate of one subcontractor item within a
 * subcontractor comparison. Three ids given at construction address that estimate in both the
 * query and the update request: the comparison, the subcontractor and the item. The item id alone
 * is the record the edit lock is taken on. Loading uses the cost estimate query service, and
 * saving uses the subcontractor comparison command service.
 */
using System;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Dtos.CostEstimates.Query;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Shared;
using Calretec.ExpertEstimation.WebServices.SubcontractorComparison;

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines
{
    /// <summary>
    /// The managed defines of the cost estimate of one subcontractor item of a subcontractor
    /// comparison.
    /// </summary>
    [ViewId("D6E7F223-3469-494E-A7E2-4B204D35CC0C")]
    [UseView(typeof(DirectScheduleItemManagedDefinesViewModel))]
    public class SubcontractorItemManagedDefinesViewModel : ManagedDefinesViewModelBase
    {
        private readonly ICostEstimateQueryService _costEstimateQueryService;
        private readonly ISubcontractorComparisonCommandService _subcontractorComparisonCommandService;
        private readonly Guid _subcontractorId;
        private readonly Guid _subcontractorItemId;
        private readonly Guid _subcontractorComparisonId;

        /// <summary>
        /// The three Guid parameters come in the order subcontractor, item, comparison, unlike the
        /// independent cost estimate view model, which takes the comparison id first. All three
        /// share one type, so swapped arguments still compile.
        /// </summary>
        public SubcontractorItemManagedDefinesViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            ILockManager lockManager, ManagedDefineViewModel.Factory managedDefineFactory,
            ICostEstimateQueryService costEstimateQueryService, ISubcontractorComparisonCommandService subcontractorComparisonCommandService,
            Guid subcontractorId, Guid subcontractorItemId, Guid subcontractorComparisonId)
            : base(clientEventBroker, securityProvider, lockManager, managedDefineFactory)
        {
            _costEstimateQueryService = costEstimateQueryService;
            _subcontractorComparisonCommandService = subcontractorComparisonCommandService;
            _subcontractorId = subcontractorId;
            _subcontractorItemId = subcontractorItemId;
            _subcontractorComparisonId = subcontractorComparisonId;
            DisplayName = "Managed Defines";
        }

        /// <summary>
        /// Only the item id is locked, not the comparison or the subcontractor.
        /// </summary>
        protected override Guid EditLockRecordId => _subcontractorItemId;

        /// <summary>
        /// Returns null when the response has no cost estimate.
        /// </summary>
        protected override ManagedDefineListDto LoadManagedDefines()
        {
            return _costEstimateQueryService.GetSubcontractorItemCostEstimate(new GetSubcontractorItemCostEstimateRequest
            {
                SubcontractorComparisonId = _subcontractorComparisonId,
                SubcontractorId = _subcontractorId,
                SubcontractorItemId = _subcontractorItemId
            }).CostEstimate?.ManagedDefines;
        }

        /// <summary>
        /// Sends the full edited list for the item's estimate, with all three ids, and returns the
        /// service's response unchanged.
        /// </summary>
        protected override ISaveResponse SaveManagedDefines(ManagedDefineListDto managedDefines)
        {
            return _subcontractorComparisonCommandService.UpdateSubcontractorItemCostEstimateManagedDefines(
                new UpdateSubcontractorItemCostEstimateManagedDefinesRequest
                {
                    SubcontractorComparisonId = _subcontractorComparisonId,
                    SubcontractorId = _subcontractorId,
                    SubcontractorItemId = _subcontractorItemId,
                    ManagedDefines = managedDefines
                });
        }
    }
}
