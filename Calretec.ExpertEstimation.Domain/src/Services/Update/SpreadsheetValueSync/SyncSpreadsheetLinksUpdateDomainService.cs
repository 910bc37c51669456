/*
 * Runs one spreadsheet-link sync for a project and returns the synced elements to the caller. The
 * entry method builds a SyncSpreadsheetDefinesContext from the request and the project's
 * attachments. It then passes that same context through eight sync services in a fixed order, so
 * later services see whatever earlier ones changed in it. After all of them have run, it may raise
 * a ManagedDefinesUpdated fact from the context's results. Finally it copies the element arrays,
 * errors and warnings into the response.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAttachmentsAggregate;
using Calretec.ExpertEstimation.Domain.Facts.ManagedDefines;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.Locks;
using Calretec.ExpertEstimation.Dtos.Spreadsheets;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.Update.SpreadsheetValueSync {
    /// <summary>
    /// Inherits from DomainServiceThatWritesAggregates, and the unit of work is handed to that base
    /// class through the constructor.
    /// </summary>
    public class SyncSpreadsheetLinksUpdateDomainService : DomainServiceThatWritesAggregates, ISyncSpreadsheetLinksUpdateDomainService {
        private readonly IProjectAttachmentRepository _projectAttachmentRepository;
        private readonly ISyncGlobalDefinesDomainService _syncGlobalDefinesDomainService;
        private readonly ISyncResourceLinksDomainService _syncResourceLinksDomainService;
        private readonly ISyncDirectCostManagedDefinesDomainService _syncDirectCostManagedDefinesDomainService;
        private readonly ISyncOverheadCostManagedDefinesDomainService _syncOverheadCostManagedDefinesDomainService;
        private readonly ISyncQuotationComparisonManagedDefinesDomainService _syncQuotationComparisonManagedDefinesDomainService;
        private readonly ISyncSubcontractorComparisonManagedDefinesDomainService _syncSubcontractorComparisonManagedDefinesDomainService;
        private readonly ISyncMatrixItemManagedDefinesDomainService _syncMatrixItemManagedDefinesDomainService;
        private readonly ISyncResourceCalculationTemplateManagedDefinesDomainService _syncResourceCalculationTemplateManagedDefinesDomainService;

        /// <summary>
        /// All sync services arrive by constructor injection and are kept unchanged; only
        /// unitOfWork goes on to the base class.
        /// </summary>
        public SyncSpreadsheetLinksUpdateDomainService(IProjectAttachmentRepository projectAttachmentRepository,
            ISyncGlobalDefinesDomainService syncGlobalDefinesDomainService,
            ISyncResourceLinksDomainService syncResourceLinksDomainService,
            ISyncDirectCostManagedDefinesDomainService syncDirectCostManagedDefinesDomainService,
            ISyncOverheadCostManagedDefinesDomainService syncOverheadCostManagedDefinesDomainService,
            ISyncQuotationComparisonManagedDefinesDomainService syncQuotationComparisonManagedDefinesDomainService,
            ISyncSubcontractorComparisonManagedDefinesDomainService syncSubcontractorComparisonManagedDefinesDomainService,
            ISyncMatrixItemManagedDefinesDomainService syncMatrixItemManagedDefinesDomainService,
            ISyncResourceCalculationTemplateManagedDefinesDomainService syncResourceCalculationTemplateManagedDefinesDomainService,
            IUnitOfWork unitOfWork) : base(unitOfWork) {
            _projectAttachmentRepository = projectAttachmentRepository;
            _syncGlobalDefinesDomainService = syncGlobalDefinesDomainService;
            _syncResourceLinksDomainService = syncResourceLinksDomainService;
            _syncDirectCostManagedDefinesDomainService = syncDirectCostManagedDefinesDomainService;
            _syncOverheadCostManagedDefinesDomainService = syncOverheadCostManagedDefinesDomainService;
            _syncQuotationComparisonManagedDefinesDomainService = syncQuotationComparisonManagedDefinesDomainService;
            _syncSubcontractorComparisonManagedDefinesDomainService = syncSubcontractorComparisonManagedDefinesDomainService;
            _syncMatrixItemManagedDefinesDomainService = syncMatrixItemManagedDefinesDomainService;
            _syncResourceCalculationTemplateManagedDefinesDomainService = syncResourceCalculationTemplateManagedDefinesDomainService;
        }

        /// <summary>
        /// Every call gets its own context, so no sync state is shared between requests through
        /// this service.
        /// </summary>
        public SyncElementsLinkedToSpreadsheetsResponse SyncElementsLinkedToSpreadsheets(RequestBase<SyncElementsLinkedToSpreadsheetsRequest> request) {
            var context = CreateContext(request);
            //important: funcs need to sync, even if elements are empty, so that known element answers are transported to the client!
            _syncGlobalDefinesDomainService.Sync(context);
            // The order is fixed: global defines first, then resource links, then the
            // managed-define services. CheckManagedDefineValues comes last so it reads the final
            // Success flags and scheduled types.
            _syncResourceLinksDomainService.Sync(context);
            _syncDirectCostManagedDefinesDomainService.Sync(context);
            _syncOverheadCostManagedDefinesDomainService.Sync(context);
            _syncMatrixItemManagedDefinesDomainService.Sync(context);
            _syncQuotationComparisonManagedDefinesDomainService.Sync(context);
            _syncSubcontractorComparisonManagedDefinesDomainService.Sync(context);
            _syncResourceCalculationTemplateManagedDefinesDomainService.Sync(context);
            // Any ManagedDefinesUpdated fact is raised before the response is built, using the
            // same context that is returned.
            CheckManagedDefineValues(context);

            // The response carries the element arrays, errors and warnings. UpdatedResourceIds and
            // ScheduledCalculationTypes from the context are not copied into it.
            return new SyncElementsLinkedToSpreadsheetsResponse {
                ProjectId = context.ProjectId,
                GlobalDefineElements = context.GlobalDefineElements.ToList(),
                BaseResourceBaseRateElements = context.BaseResourceBaseRateElements.ToList(),
                BaseResourceSellRateElements = context.BaseResourceSellRateElements.ToList(),
                GroupResourceElements = context.GroupResourceElements.ToList(),
                DirectCostItemElements = context.DirectCostItemElements.ToList(),
                OverheadCostItemElements = context.OverheadCostItemElements.ToList(),
                MatrixItemTemplateElements = context.MatrixItemTemplateElements.ToList(),
                QuotationComparisonCostEstimateElements = context.QuotationComparisonCostEstimateElements.ToList(),
                SubcontractorIndependentCostEstimateElements = context.SubcontractorIndependentCostEstimateElements.ToList(),
                SubcontractorItemCostEstimateElements = context.SubcontractorItemCostEstimateElements.ToList(),
                ResourceCalculationSheetElements = context.ResourceCalculationSheetElements.ToList(),
                Errors = context.Errors.ToList(),
                Warnings = context.Warnings.ToList()
            };
        }

        /// <summary>
        /// The project id comes from request.CurrentContext, not from the inner Request payload,
        /// and is used both for the attachment read and for the context.
        /// </summary>
        private ISyncSpreadsheetDefinesContext CreateContext(RequestBase<SyncElementsLinkedToSpreadsheetsRequest> request) {
            var attachments = _projectAttachmentRepository.GetForRead(request.CurrentContext.ProjectId, false);
            return new SyncSpreadsheetDefinesContext(request.CurrentContext.ProjectId, request.Request, attachments.Items);
        }
        
        /// <summary>
        /// Raises the fact only when both conditions hold: at least one managed-define element
        /// succeeded, and at least one calculation type was scheduled.
        /// </summary>
        private void CheckManagedDefineValues(ISyncSpreadsheetDefinesContext context) {
            // OrderBy sorts the enum values ascending, so FirstOrDefault below picks the smallest.
            // For example, scheduled types with values 3 and 1 give 1. Only that one type travels
            // in the fact; the rest are not passed on.
            var scheduledCalculationTypes = context.ScheduledCalculationTypes.OrderBy(i => i);
            if (context.ManagedDefinesGotUpdated() && scheduledCalculationTypes.Any())
                DomainFacts.Raise(new ManagedDefinesUpdated(context.ProjectId, true, scheduledCalculationTypes.FirstOrDefault()));
        }
    }
}
