/*
 * Reads and writes the managed defines of one subcontractor's independent cost estimate within a
 * subcontractor comparison. Both the query and the update address that estimate by the comparison
 * id and the subcontractor id. The edit lock is taken on the independent cost estimate id instead,
 * and all three ids are fixed at construction. Loading goes through the cost estimate query
 * service and saving through the subcontractor comparison command service, so the two calls reach
 * different services.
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
    /// The managed defines of the independent cost estimate of one subcontractor of a
    /// subcontractor comparison.
    /// </summary>
    [ViewId("B5070B1F-A215-40C9-B485-F1DE8174DD64")]
    [UseView(typeof(DirectScheduleItemManagedDefinesViewModel))]
    public class SubcontractorComparisonIndependentCostEstimateManagedDefinesViewModel : ManagedDefinesViewModelBase
    {
        private readonly ICostEstimateQueryService _costEstimateQueryService;
        private readonly ISubcontractorComparisonCommandService _subcontractorComparisonCommandService;
        private readonly Guid _subcontractorComparisonId;
        /// <summary>
        /// Used only as the edit lock record; neither the query nor the update request carries it.
        /// </summary>
        private readonly Guid _independentCostEstimateId;
        /// <summary>
        /// Together with the comparison id, this picks the cost estimate in both requests.
        /// </summary>
        private readonly Guid _subcontractorId;

        public SubcontractorComparisonIndependentCostEstimateManagedDefinesViewModel(IClientEventBroker clientEventBroker,
            ISecurityProvider securityProvider, ILockManager lockManager, ManagedDefineViewModel.Factory managedDefineFactory,
            ICostEstimateQueryService costEstimateQueryService, ISubcontractorComparisonCommandService subcontractorComparisonCommandService,
            Guid subcontractorComparisonId, Guid independentCostEstimateId, Guid subcontractorId)
            : base(clientEventBroker, securityProvider, lockManager, managedDefineFactory)
        {
            _costEstimateQueryService = costEstimateQueryService;
            _subcontractorComparisonCommandService = subcontractorComparisonCommandService;
            _subcontractorComparisonId = subcontractorComparisonId;
            _independentCostEstimateId = independentCostEstimateId;
            _subcontractorId = subcontractorId;
            DisplayName = "Managed Defines";
        }

        /// <summary>
        /// The locked record is not one of the ids the requests send, so the link between the lock
        /// and the data it guards rests on the ids passed to this constructor.
        /// </summary>
        protected override Guid EditLockRecordId => _independentCostEstimateId;

        /// <summary>
        /// Returns null when the response holds no cost estimate, so the caller gets no managed
        /// defines rather than an empty list.
        /// </summary>
        protected override ManagedDefineListDto LoadManagedDefines()
        {
            return _costEstimateQueryService.GetSubcontractorComparisonCostEstimate(new GetSubcontractorComparisonCostEstimateRequest
            {
                SubcontractorComparisonId = _subcontractorComparisonId,
                SubcontractorId = _subcontractorId
            }).CostEstimate?.ManagedDefines;
        }

        /// <summary>
        /// Sends the whole edited list, not a difference, and passes the service's save response
        /// back as it is.
        /// </summary>
        protected override ISaveResponse SaveManagedDefines(ManagedDefineListDto managedDefines)
        {
            return _subcontractorComparisonCommandService.UpdateSubcontractorCostEstimateManagedDefines(
                new UpdateSubcontractorCostEstimateManagedDefinesRequest
                {
                    SubcontractorComparisonId = _subcontractorComparisonId,
                    SubcontractorId = _subcontractorId,
                    ManagedDefines = managedDefines
                });
        }
    }
}
