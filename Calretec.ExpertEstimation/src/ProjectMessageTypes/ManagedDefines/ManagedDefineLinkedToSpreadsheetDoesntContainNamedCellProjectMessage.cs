/*
 * Holds the shared state and text building for every area-specific message about a managed define
 * that points at a spreadsheet without the expected named cell. A subclass passes its area to the
 * protected constructor. That constructor turns the area into a resource-key prefix through
 * AreaPrefix, formats the resulting resource with the define name, its value and the cell name,
 * and hands the text to ProjectMessage under the ManagedDefinesMetadata source with a Highlight
 * action. A second constructor takes every base field already resolved and builds no text.
 */
using Calretec.ExpertEstimation.Extensions;
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.ManagedDefines
{
    [ProjectMessageHeader(ProjectMessageHeading.ManagedDefines)]
    public abstract class ManagedDefineLinkedToSpreadsheetDoesntContainNamedCellProjectMessage : ProjectMessage
    {
        /// <summary>
        /// Holds the name of the define that the message reports. The text-building constructor
        /// also passes it to the base as the entity name.
        /// </summary>
        public readonly string DefineName;
        /// <summary>
        /// Holds the define's current value, which is one of the three arguments formatted into the
        /// message text.
        /// </summary>
        public readonly decimal DefineValue;
        /// <summary>
        /// Holds the display name of the named cell that the spreadsheet lacks.
        /// </summary>
        public readonly string NamedCellDisplayName;
        /// <summary>
        /// Holds the estimate area that chose the resource-key prefix. Both constructors keep it,
        /// so a message built either way still records its area.
        /// </summary>
        public readonly ManagedDefinesArea Area;

        protected ManagedDefineLinkedToSpreadsheetDoesntContainNamedCellProjectMessage()
        {
        }

        /// <summary>
        /// A new message for a define of the given area; the text is the area's message resource
        /// filled in with the define, its value and the cell.
        /// </summary>
        protected ManagedDefineLinkedToSpreadsheetDoesntContainNamedCellProjectMessage(string defineName, decimal defineValue,
            string namedCellDisplayName, Guid entityId, Guid childEntityId, ManagedDefinesArea area)
            : base(ProjectMessageSource.ManagedDefinesMetadata, ProjectMessageViewAction.Highlight,
                ProjectMessageTypeResources.ResourceManager.GetString(AreaPrefix(area) + "ManagedDefineLinkedToSpreadsheetDoesntContainNamedCell", ProjectMessageTypeResources.Culture)
                    .FormatWith(defineName, defineValue, namedCellDisplayName),
                null, entityId, defineName, childEntityId: childEntityId)
        {
            // The fields are set only after the base constructor has run, so the text is built
            // from the parameters and not from these fields.
            DefineName = defineName;
            DefineValue = defineValue;
            NamedCellDisplayName = namedCellDisplayName;
            Area = area;
        }

        /// <summary>
        /// Maps an area to the prefix of its resource key. For example, DirectCostItemCostEstimate
        /// gives the key "DirectCostManagedDefineLinkedToSpreadsheetDoesntContainNamedCell".
        /// </summary>
        private static string AreaPrefix(ManagedDefinesArea area)
        {
            switch (area)
            {
                case ManagedDefinesArea.DirectCostItemCostEstimate: return "DirectCost";
                case ManagedDefinesArea.OverheadCostItemCostEstimate: return "OverheadCost";
                case ManagedDefinesArea.GroupResourceCostEstimate: return "GroupResource";
                case ManagedDefinesArea.MatrixItemCostEstimate: return "MatrixItem";
                case ManagedDefinesArea.QuotationComparisonCostEstimate: return "QuotationComparison";
                // This prefix does not match the enum name, so the resource key here starts with
                // "ResourceCalculationSheet" and not "ResourceCalcSheetTemplate".
                case ManagedDefinesArea.ResourceCalcSheetTemplate: return "ResourceCalculationSheet";
                case ManagedDefinesArea.SubcontractorIndependentCostEstimate: return "SubcontractorIndependent";
                case ManagedDefinesArea.SubcontractorItemCostEstimate: return "SubcontractorItem";
                // Any other area falls back to its enum name as the prefix. A newly added area
                // therefore needs a resource entry under
                // "<EnumName>ManagedDefineLinkedToSpreadsheetDoesntContainNamedCell", because
                // ResourceManager.GetString returns null for a missing key.
                default: return area.ToString();
            }
        }

        /// <summary>
        /// Takes the level, the text and all other base fields ready-made and passes them straight
        /// through. Unlike the other constructor, it does no resource lookup, and the child id may
        /// be null.
        /// </summary>
        protected ManagedDefineLinkedToSpreadsheetDoesntContainNamedCellProjectMessage(ProjectMessageLevel level, ProjectMessageSource source, ProjectMessageViewAction viewAction,
            string errorMessage, string errorDetails, Guid entityId, Guid? childEntityId, string defineName, decimal defineValue, string namedCellDisplayName,
            List<ScheduledCalculationType> calculationsPrevented, string entityName, string childEntityName, int? costEstimateLineNumber, ProjectMessageSource? viewTarget,
            ManagedDefinesArea area, bool consolidateSimilarMessages)
            : base(level, source, viewAction, errorMessage, errorDetails, entityId, calculationsPrevented, childEntityId, entityName, childEntityName, costEstimateLineNumber,
                viewTarget, consolidateSimilarMessages)
        {
            DefineName = defineName;
            DefineValue = defineValue;
            NamedCellDisplayName = namedCellDisplayName;
            Area = area;
        }

        /// <summary>
        /// Both the static value and the DefaultLevel override resolve to Warning, so a caller that
        /// has only the type sees the same level as a caller that has an instance.
        /// </summary>
        public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.Warning;
        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;
    }
}
