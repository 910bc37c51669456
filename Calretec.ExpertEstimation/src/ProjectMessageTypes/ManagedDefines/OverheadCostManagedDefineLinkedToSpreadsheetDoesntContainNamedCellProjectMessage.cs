/*
 * Represents a warning that a define for an overhead cost item cost estimate is linked to a
 * spreadsheet that lacks the named cell. The area is fixed to OverheadCostItemCostEstimate, so the
 * base selects the resource key with the "OverheadCost" prefix.
 */
using System;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.ManagedDefines
{
    [UseDetails(typeof(ManagedDefineLinkedToSpreadsheetDoesntContainNamedCellProjectMessage))]
    public class OverheadCostManagedDefineLinkedToSpreadsheetDoesntContainNamedCellProjectMessage : ManagedDefineLinkedToSpreadsheetDoesntContainNamedCellProjectMessage
    {
        public OverheadCostManagedDefineLinkedToSpreadsheetDoesntContainNamedCellProjectMessage()
        {
        }

        public OverheadCostManagedDefineLinkedToSpreadsheetDoesntContainNamedCellProjectMessage(string defineName, decimal defineValue, string namedCellDisplayName, Guid entityId, Guid childEntityId)
            : base(defineName, defineValue, namedCellDisplayName, entityId, childEntityId, ManagedDefinesArea.OverheadCostItemCostEstimate)
        {
        }

        protected override ProjectMessage CloneProjectMessage()
        {
            // Rebuilds the message through the public constructor. The text is re-read from the
            // resources, and a null ChildEntityId is replaced with Guid.Empty.
            return new OverheadCostManagedDefineLinkedToSpreadsheetDoesntContainNamedCellProjectMessage(DefineName, DefineValue, NamedCellDisplayName, EntityId, ChildEntityId ?? Guid.Empty);
        }
    }
}
