/*
 * Represents a warning that a define for a subcontractor item cost estimate is linked to a
 * spreadsheet that lacks the named cell. The area is fixed to SubcontractorItemCostEstimate, so
 * the base formats the "SubcontractorItem"-prefixed resource with the define name, its value and
 * the cell name.
 */
using System;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.ManagedDefines
{
    [UseDetails(typeof(ManagedDefineLinkedToSpreadsheetDoesntContainNamedCellProjectMessage))]
    public class SubcontractorItemManagedDefineLinkedToSpreadsheetDoesntContainNamedCellProjectMessage : ManagedDefineLinkedToSpreadsheetDoesntContainNamedCellProjectMessage
    {
        public SubcontractorItemManagedDefineLinkedToSpreadsheetDoesntContainNamedCellProjectMessage()
        {
        }

        public SubcontractorItemManagedDefineLinkedToSpreadsheetDoesntContainNamedCellProjectMessage(string defineName, decimal defineValue, string namedCellDisplayName, Guid entityId, Guid childEntityId)
            : base(defineName, defineValue, namedCellDisplayName, entityId, childEntityId, ManagedDefinesArea.SubcontractorItemCostEstimate)
        {
        }

        protected override ProjectMessage CloneProjectMessage()
        {
            // Rebuilds the message with the public constructor, so the text is formatted again. A
            // null ChildEntityId becomes Guid.Empty because the constructor requires a
            // non-nullable Guid.
            return new SubcontractorItemManagedDefineLinkedToSpreadsheetDoesntContainNamedCellProjectMessage(DefineName, DefineValue, NamedCellDisplayName, EntityId, ChildEntityId ?? Guid.Empty);
        }
    }
}
