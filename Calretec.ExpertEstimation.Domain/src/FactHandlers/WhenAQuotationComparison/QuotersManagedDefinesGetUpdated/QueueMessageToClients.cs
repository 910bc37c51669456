/*
 * Builds a client message for a quoter's updated managed defines and fills in current values from
 * the project's spreadsheet attachments. Handle collects the spreadsheet ids that the defines
 * reference, reads the project's attachments and keeps only the referenced ones. It maps each of
 * those to its named cell values by name. The translation then combines the defines with these
 * lookups into the queued DTO.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAttachmentsAggregate;
using Calretec.ExpertEstimation.Domain.Facts.QuotationComparisonQuotes;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Translation.CostEstimates;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces.CostEstimate;
using Calretec.ExpertEstimation.WebServices.Messages.QuotationComparisons.Quoter;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAQuotationComparison.QuotersManagedDefinesGetUpdated
{
    public class QueueMessageToClients : EventHandlerBase,
        IHandle<QuotationComparisonIndependentCostEstimateManagedDefinesChanged>, IHandleFacts
    {
        private readonly IProjectAttachmentRepository _attachmentRepository;

        public QueueMessageToClients(IUnitOfWork unitOfWork, IProjectAttachmentRepository attachmentRepository) : base(
            unitOfWork)
        {
            _attachmentRepository = attachmentRepository;
        }

        public void Handle(QuotationComparisonIndependentCostEstimateManagedDefinesChanged fact)
        {
            var attachments = _attachmentRepository.GetForRead(fact.ProjectId, false);
            var spreadsheetIds = GetSpreadsheetIds(fact);

            // Nested lookup from spreadsheet id, then cell name, to value; attachments that no
            // define references are left out.
            var spreadsheetNamedCellDefineValuesBySpreadsheetId =
                attachments.Items.Where(spreadsheet => spreadsheetIds.Contains(spreadsheet.Id))
                    .ToDictionaryWithCapacity(spreadsheet => spreadsheet.Id, GetNamedCellValuesByName);

            UnitOfWork.QueueMessage(
                new QuotationComparisonQuoterManagedDefinesUpdatedMessage(fact.ProjectId, fact.ComparisonId,
                    fact.QuoterId, ManagedDefineListTranslation.ToDtoWithValues(fact.ManagedDefines,
                        spreadsheetNamedCellDefineValuesBySpreadsheetId)));
        }


        /// <summary>
        /// Only attachments that some define references get here, so cells of other attachments are
        /// never read.
        /// </summary>
        private static Dictionary<string, decimal> GetNamedCellValuesByName(IProjectAttachment spreadsheet) =>
            spreadsheet.NamedCellDefineList.Items.ToDictionaryWithCapacity(namedCell => namedCell.Name,
                namedCell => namedCell.Value);

        /// <summary>
        /// A HashSet makes each attachment check above a set lookup. Defines with Guid.Empty have
        /// no spreadsheet and are skipped, and duplicates collapse, e.g. S1, S1, Empty gives {S1}.
        /// </summary>
        private static HashSet<Guid> GetSpreadsheetIds(
            QuotationComparisonIndependentCostEstimateManagedDefinesChanged fact) =>
            fact.ManagedDefines.Defines
                .Where(define => define.SpreadsheetId != Guid.Empty)
                .Select(define => define.SpreadsheetId).ToHashSet();
    }
}
