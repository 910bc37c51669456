/*
 * Binds the shared managed defines screen to the cost estimate of one quoter within a quotation
 * comparison, reusing the direct screen's view. Loading and saving need both the comparison id and
 * the quoter id. The edit lock is taken on the comparison alone. The constructor sets no parent
 * lock scope, so StartEdit locks in the screen's own scope unless one is set later.
 */
using System;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Dtos.CostEstimates.Query;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.CostEstimate;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines
{
    /// <summary>
    /// The managed defines of the cost estimate of one quoter of a quotation comparison.
    /// </summary>
    [ViewId(ViewIdReference.QuotationComparisonManagedDefinesViewModelViewId)]
    [UseView(typeof(DirectScheduleItemManagedDefinesViewModel))]
    public class QuotationComparisonManagedDefinesViewModel : ManagedDefinesViewModelBase
    {
        private readonly ICostEstimateQueryService _costEstimateQueryService;
        private readonly ICostEstimateCommandService _costEstimateCommandService;
        private readonly Guid _quotationComparisonId;
        /// <summary>
        /// The quoter id is sent with loads and saves but is never locked.
        /// </summary>
        private readonly Guid _quoterId;

        public QuotationComparisonManagedDefinesViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            ILockManager lockManager, ManagedDefineViewModel.Factory managedDefineFactory,
            ICostEstimateQueryService costEstimateQueryService, ICostEstimateCommandService costEstimateCommandService,
            Guid quotationComparisonId, Guid quoterId)
            : base(clientEventBroker, securityProvider, lockManager, managedDefineFactory)
        {
            _costEstimateQueryService = costEstimateQueryService;
            _costEstimateCommandService = costEstimateCommandService;
            _quotationComparisonId = quotationComparisonId;
            _quoterId = quoterId;
            // The same title every managed defines screen uses.
            DisplayName = "Managed Defines";
        }

        /// <summary>
        /// All quoters of one comparison share this lock record. While another scope holds it,
        /// starting an edit of any quoter's defines is refused.
        /// </summary>
        protected override Guid EditLockRecordId => _quotationComparisonId;

        protected override ManagedDefineListDto LoadManagedDefines()
        {
            // Here the response carries the list directly, with no estimate in between. A null
            // still makes the base Reload fall back to a new list.
            return _costEstimateQueryService.GetManagedDefinesForQuotationCostEstimate(new GetManagedDefinesForQuotationCostEstimateRequest
            {
                QuotationComparisonId = _quotationComparisonId,
                QuoterId = _quoterId
            }).ManagedDefines;
        }

        protected override ISaveResponse SaveManagedDefines(ManagedDefineListDto managedDefines)
        {
            // The comparison and quoter together pick the estimate. The list carries the version
            // hash read at load.
            return _costEstimateCommandService.SaveManagedDefinesForQuotationComparison(new SaveManagedDefinesForQuotationComparisonRequest
            {
                ComparisonId = _quotationComparisonId,
                QuoterId = _quoterId,
                ManagedDefineList = managedDefines
            });
        }
    }
}
