/*
 * Represents a warning that a define for a quotation comparison cost estimate is linked to a
 * spreadsheet that lacks the named cell. The area is fixed to QuotationComparisonCostEstimate, so
 * the base takes the resource key with the "QuotationComparison" prefix, and the text shows the
 * define name, its value and the cell.
 */
using System;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.ManagedDefines
{
    [UseDetails(typeof(ManagedDefineLinkedToSpreadsheetDoesntContainNamedCellProjectMessage))]
    public class QuotationComparisonManagedDefineLinkedToSpreadsheetDoesntContainNamedCellProjectMessage : ManagedDefineLinkedToSpreadsheetDoesntContainNamedCellProjectMessage
    {
        public QuotationComparisonManagedDefineLinkedToSpreadsheetDoesntContainNamedCellProjectMessage()
        {
        }

        public QuotationComparisonManagedDefineLinkedToSpreadsheetDoesntContainNamedCellProjectMessage(string defineName, decimal defineValue, string namedCellDisplayName, Guid entityId, Guid childEntityId)
            : base(defineName, defineValue, namedCellDisplayName, entityId, childEntityId, ManagedDefinesArea.QuotationComparisonCostEstimate)
        {
        }

        protected override ProjectMessage CloneProjectMessage()
        {
            // Cloning runs through the public constructor, so the resource text is formatted
            // again. That constructor's child id is not nullable, so a null ChildEntityId becomes
            // Guid.Empty.
            return new QuotationComparisonManagedDefineLinkedToSpreadsheetDoesntContainNamedCellProjectMessage(DefineName, DefineValue, NamedCellDisplayName, EntityId, ChildEntityId ?? Guid.Empty);
        }
    }
}
