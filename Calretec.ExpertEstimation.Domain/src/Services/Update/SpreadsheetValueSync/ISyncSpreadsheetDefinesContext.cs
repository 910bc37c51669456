/*
 * Carries shared state through the spreadsheet value sync services, all of which take this context
 * in their Sync method. It exposes the project, its locks, attachments by id and one read-only
 * array of linked elements per kind. It also holds mutable collections for warnings, errors,
 * updated resource ids and scheduled calculation types. A step can add to these collections for
 * later steps or the caller to read.
 */
using Calretec.ExpertEstimation.Domain.Entities.ProjectAttachmentsAggregate;
using Calretec.ExpertEstimation.Dtos.Locks;
using Calretec.ExpertEstimation.Dtos.Spreadsheets;
using Calretec.ExpertEstimation.Enums;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Update.SpreadsheetValueSync
{
    public interface ISyncSpreadsheetDefinesContext
    {
        Guid ProjectId { get; }
        /// <summary>
        /// The locks arrive as an array of LockDto for the whole project.
        /// </summary>
        LockDto[] ProjectLocks { get; }
        /// <summary>
        /// Attachments are keyed by Guid so a service can resolve an element's linked attachment by
        /// its id.
        /// </summary>
        IDictionary<Guid, IProjectAttachment> AttachmentsById { get; }
        GlobalDefineElement[] GlobalDefineElements { get; }
        BaseResourceBaseRateElement[] BaseResourceBaseRateElements { get; }
        BaseResourceSellRateElement[] BaseResourceSellRateElements { get; }
        GroupResourceElement[] GroupResourceElements { get; }
        DirectCostItemElement[] DirectCostItemElements { get; }
        OverheadCostItemElement[] OverheadCostItemElements { get; }
        QuotationComparisonCostEstimateElement[] QuotationComparisonCostEstimateElements { get; }
        SubcontractorItemCostEstimateElement[] SubcontractorItemCostEstimateElements { get; }
        SubcontractorIndependentCostEstimateElement[] SubcontractorIndependentCostEstimateElements { get; }
        MatrixItemTemplateElement[] MatrixItemTemplateElements { get; }
        ResourceCalculationSheetElement[] ResourceCalculationSheetElements { get; }
        /// <summary>
        /// These four collections are the only mutable members; the element arrays are exposed
        /// through getters only.
        /// </summary>
        ICollection<string> Warnings { get; }
        ICollection<string> Errors { get; }
        /// <summary>
        /// Collects the ids of resources changed during the sync.
        /// </summary>
        ICollection<Guid> UpdatedResourceIds { get; }
        /// <summary>
        /// Collects the calculation types scheduled as a result of the sync.
        /// </summary>
        ICollection<ScheduledCalculationType> ScheduledCalculationTypes { get; }

        /// <summary>
        /// Reports, as a bool, whether any managed defines were updated.
        /// </summary>
        bool ManagedDefinesGotUpdated();
    }
}
