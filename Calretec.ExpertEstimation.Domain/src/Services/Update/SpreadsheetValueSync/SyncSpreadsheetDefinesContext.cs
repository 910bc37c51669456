/*
 * Gathers one spreadsheet sync request into a single mutable context that the sync services
 * receive and then read back. The constructor copies every element collection from the request
 * into arrays and indexes the project's attachments by id. Warnings, Errors, UpdatedResourceIds
 * and ScheduledCalculationTypes start empty and are left for callers to fill.
 * ManagedDefinesGotUpdated is meant to run after the sync services have set Success on the
 * elements, because it only reads those flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAttachmentsAggregate;
using Calretec.ExpertEstimation.Dtos.Locks;
using Calretec.ExpertEstimation.Dtos.Spreadsheets;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.Update.SpreadsheetValueSync {
    public class SyncSpreadsheetDefinesContext : ISyncSpreadsheetDefinesContext {
        public SyncSpreadsheetDefinesContext(Guid projectId,
            SyncElementsLinkedToSpreadsheetsRequest request, IEnumerable<IProjectAttachment> attachments) {
            ProjectId = projectId;
            // ToArray takes a snapshot, so the sync services work on these arrays and not on the
            // request's collections.
            ProjectLocks = request.ProjectLocks.ToArray();
            // Attachments are keyed by their Id, so an attachment can be looked up directly
            // instead of searching the list.
            AttachmentsById = attachments.ToDictionaryWithCapacity(k => k.Id);
            GlobalDefineElements = request.GlobalDefineElements.ToArray();
            BaseResourceBaseRateElements = request.BaseResourceBaseRateElements.ToArray();
            BaseResourceSellRateElements = request.BaseResourceSellRateElements.ToArray();
            GroupResourceElements = request.GroupResourceElements.ToArray();
            DirectCostItemElements = request.DirectCostItemElements.ToArray();
            OverheadCostItemElements = request.OverheadCostItemElements.ToArray();
            QuotationComparisonCostEstimateElements = request.QuotationComparisonCostEstimateElements.ToArray();
            SubcontractorIndependentCostEstimateElements = request.SubcontractorIndependentCostEstimateElements.ToArray();
            SubcontractorItemCostEstimateElements = request.SubcontractorItemCostEstimateElements.ToArray();
            MatrixItemTemplateElements = request.MatrixItemTemplateElements.ToArray();
            ResourceCalculationSheetElements = request.ResourceCalculationSheetElements.ToArray();

            // These four collections start empty on each new context; the only entry this class
            // adds itself is the empty-input warning below.
            Warnings = new List<string>();
            Errors = new List<string>();
            UpdatedResourceIds = new List<Guid>();
            ScheduledCalculationTypes = new List<ScheduledCalculationType>();
            
            // When all eleven element arrays are empty, the context is still built and the sync
            // still runs; only a warning is recorded, and no error.
            if (GlobalDefineElements.IsNullOrEmpty() &&
                BaseResourceBaseRateElements.IsNullOrEmpty() &&
                BaseResourceSellRateElements.IsNullOrEmpty() &&
                GroupResourceElements.IsNullOrEmpty() &&
                DirectCostItemElements.IsNullOrEmpty() &&
                OverheadCostItemElements.IsNullOrEmpty() &&
                QuotationComparisonCostEstimateElements.IsNullOrEmpty() &&
                SubcontractorIndependentCostEstimateElements.IsNullOrEmpty() &&
                SubcontractorItemCostEstimateElements.IsNullOrEmpty() &&
                MatrixItemTemplateElements.IsNullOrEmpty() &&
                 ResourceCalculationSheetElements.IsNullOrEmpty()) {
                Warnings.Add("Context contains no elements to sync.");
            }
            
        }

        public Guid ProjectId { get; }

        public LockDto[] ProjectLocks { get; }
        
        public IDictionary<Guid, IProjectAttachment> AttachmentsById { get; }

        public GlobalDefineElement[] GlobalDefineElements { get; }

        public BaseResourceBaseRateElement[] BaseResourceBaseRateElements { get; }

        public BaseResourceSellRateElement[] BaseResourceSellRateElements { get; }

        public GroupResourceElement[] GroupResourceElements { get; }

        public DirectCostItemElement[] DirectCostItemElements { get; }

        public OverheadCostItemElement[] OverheadCostItemElements { get; }
        
        public QuotationComparisonCostEstimateElement[] QuotationComparisonCostEstimateElements { get; }
        
        /// <summary>
        /// Its order among the properties differs from the constructor, but each property is
        /// assigned from the request field of the same name.
        /// </summary>
        public SubcontractorItemCostEstimateElement[]SubcontractorItemCostEstimateElements { get; }
        
        public SubcontractorIndependentCostEstimateElement[] SubcontractorIndependentCostEstimateElements { get; }

        public MatrixItemTemplateElement[] MatrixItemTemplateElements { get; }
        
        public ResourceCalculationSheetElement[] ResourceCalculationSheetElements { get; }
        
        public ICollection<string> Warnings { get; }

        public ICollection<string> Errors { get; }

        public ICollection<Guid> UpdatedResourceIds { get; }

        public ICollection<ScheduledCalculationType> ScheduledCalculationTypes { get; }
        
        /// <summary>
        /// Returns true when at least one element in the eight managed-define arrays has Success
        /// set. Global define, base rate and sell rate elements are not counted. For example, one
        /// successful DirectCostItemElement and everything else failed gives true; only successful
        /// GlobalDefineElements gives false.
        /// </summary>
        public bool ManagedDefinesGotUpdated() {
            // Each entry uses ?. with ?? false, so a null array counts as "not updated" instead of
            // throwing.
            var results = new List<bool> {
                DirectCostItemElements?.Any(i => i.Success) ?? false,
                OverheadCostItemElements?.Any(i => i.Success) ?? false,
                GroupResourceElements?.Any(i => i.Success) ?? false,
                QuotationComparisonCostEstimateElements?.Any(i => i.Success) ?? false,
                SubcontractorItemCostEstimateElements?.Any(i => i.Success) ?? false,
                SubcontractorIndependentCostEstimateElements?.Any(i => i.Success) ?? false,
                MatrixItemTemplateElements?.Any(i => i.Success) ?? false,
                ResourceCalculationSheetElements?.Any(i => i.Success) ?? false
            };
            // Any over the eight flags acts as a logical OR of the per-collection results.
            return results.Any(i => i);
        }
    }
}
