/*
 * Shared base for messages saying that a managed define's value no longer matches its spreadsheet
 * cell, split by area. The area constructor builds a resource key from the area and fills that
 * text with the define name, its value, the cell name and the cell value. It stores all five
 * values in readonly fields. Subclasses fix the area and supply cloning, while the JSON
 * constructor restores the same fields and keeps the saved text without looking the resource up
 * again.
 */
using Calretec.ExpertEstimation.Extensions;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Enums;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.ManagedDefines
{
    /// <summary>
    /// Abstract, so only area subclasses are created. CloneProjectMessage is left to those
    /// subclasses, and each of them overrides it.
    /// </summary>
    [ProjectMessageHeader(ProjectMessageHeading.ManagedDefines)]
    public abstract class ManagedDefineValueOutOfSyncProjectMessage : ProjectMessage
    {
        /// <summary>
        /// Name of the define; readonly and set in a constructor.
        /// </summary>
        public readonly string DefineName;
        /// <summary>
        /// The define's value, which the area constructor writes into the text.
        /// </summary>
        public readonly decimal DefineValue;
        /// <summary>
        /// Display name of the spreadsheet cell the define is compared with.
        /// </summary>
        public readonly string NamedCellDisplayName;
        /// <summary>
        /// Nullable, unlike DefineValue, so a missing cell value can be held and passed into the
        /// text.
        /// </summary>
        public readonly decimal? SpreadsheetValue;
        /// <summary>
        /// Chooses which resource key the area constructor reads; it is set by the subclass and
        /// restored from JSON.
        /// </summary>
        public readonly ManagedDefinesArea Area;

        /// <summary>
        /// Used by the subclasses' own parameterless constructors; all fields keep their defaults.
        /// </summary>
        protected ManagedDefineValueOutOfSyncProjectMessage()
        { }

        /// <summary>
        /// A new message for a define of the given area; the text is the area's message resource
        /// filled in with the define, its value, the cell and the cell's value.
        /// </summary>
        protected ManagedDefineValueOutOfSyncProjectMessage(string defineName, decimal defineValue, string namedCellDisplayName,
            decimal? spreadsheetValue, Guid entityId, Guid childEntityId, ManagedDefinesArea area)
            : base(ProjectMessageSource.ManagedDefinesMetadata, ProjectMessageViewAction.Highlight,
                ProjectMessageTypeResources.ResourceManager.GetString(AreaPrefix(area) + "ManagedDefineValueOutOfSync", ProjectMessageTypeResources.Culture)
                    .FormatWith(defineName, defineValue, namedCellDisplayName, spreadsheetValue),
                null, entityId, defineName, childEntityId: childEntityId)
        {
            // The base already holds the formatted text; these fields keep the raw values so a
            // subclass can rebuild the message when cloning.
            DefineName = defineName;
            DefineValue = defineValue;
            NamedCellDisplayName = namedCellDisplayName;
            SpreadsheetValue = spreadsheetValue;
            Area = area;
        }

        /// <summary>
        /// Maps an area to the prefix of its resource key. Example: GroupResourceCostEstimate gives
        /// GroupResource, so the key read is GroupResourceManagedDefineValueOutOfSync.
        /// </summary>
        private static string AreaPrefix(ManagedDefinesArea area)
        {
            // Most prefixes leave off the enum name's CostEstimate ending.
            switch (area)
            {
                case ManagedDefinesArea.DirectCostItemCostEstimate: return "DirectCost";
                case ManagedDefinesArea.OverheadCostItemCostEstimate: return "OverheadCost";
                case ManagedDefinesArea.GroupResourceCostEstimate: return "GroupResource";
                case ManagedDefinesArea.MatrixItemCostEstimate: return "MatrixItem";
                case ManagedDefinesArea.QuotationComparisonCostEstimate: return "QuotationComparison";
                // Here the enum name and the prefix differ more: ResourceCalcSheetTemplate maps to
                // ResourceCalculationSheet.
                case ManagedDefinesArea.ResourceCalcSheetTemplate: return "ResourceCalculationSheet";
                case ManagedDefinesArea.SubcontractorIndependentCostEstimate: return "SubcontractorIndependent";
                case ManagedDefinesArea.SubcontractorItemCostEstimate: return "SubcontractorItem";
                // An area without its own case falls back to its enum name, so a new area needs
                // either a resource key that starts with that name or a case of its own.
                default: return area.ToString();
            }
        }

        /// <summary>
        /// Json.NET binds these by parameter name. The area is restored as stored, and the text
        /// comes from errorMessage rather than from a fresh resource lookup.
        /// </summary>
        [JsonConstructor]
        protected ManagedDefineValueOutOfSyncProjectMessage(
                                                ProjectMessageLevel level,
                                                ProjectMessageSource source,
                                                ProjectMessageViewAction viewAction,
                                                string errorMessage,
                                                string errorDetails,
                                                Guid entityId,
                                                Guid? childEntityId,
                                                string defineName,
                                                decimal defineValue,
                                                string namedCellDisplayName,
                                                decimal? spreadsheetValue,
                                                List<ScheduledCalculationType> calculationsPrevented,
                                                string entityName,
                                                string childEntityName,
                                                int? costEstimateLineNumber,
                                                ProjectMessageSource? viewTarget,
                                                ManagedDefinesArea area,
                                                bool consolidateSimilarMessages)
            : base(
                  level: level,
                  source: source,
                  viewAction: viewAction,
                  errorMessage: errorMessage,
                  errorDetails: errorDetails,
                  entityId: entityId,
                  calculationsPrevented: calculationsPrevented,
                  childEntityId: childEntityId,
                  entityName: entityName,
                  childEntityName: childEntityName,
                  costEstimateLineNumber: costEstimateLineNumber,
                  viewTarget: viewTarget,
                  consolidateSimilarMessages: consolidateSimilarMessages)
        {
            // Readonly fields can only be set in a constructor, so this body assigns all five
            // again after the base call.
            DefineName = defineName;
            DefineValue = defineValue;
            NamedCellDisplayName = namedCellDisplayName;
            SpreadsheetValue = spreadsheetValue;
            Area = area;
        }

        /// <summary>
        /// Warning is the default level, and the area subclasses do not change it.
        /// </summary>
        public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.Warning;
        /// <summary>
        /// Returns the static value.
        /// </summary>
        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;
    }
}
