/*
 * Represents a warning that a define for a direct cost item cost estimate is linked to a
 * spreadsheet that lacks the named cell. It adds nothing of its own: it fixes the area to
 * DirectCostItemCostEstimate, and the abstract base builds the text from that area's resource.
 */
using System;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.ManagedDefines
{
    [UseDetails(typeof(ManagedDefineLinkedToSpreadsheetDoesntContainNamedCellProjectMessage))]
    public class DirectCostManagedDefineLinkedToSpreadsheetDoesntContainNamedCellProjectMessage : ManagedDefineLinkedToSpreadsheetDoesntContainNamedCellProjectMessage
    {
        public DirectCostManagedDefineLinkedToSpreadsheetDoesntContainNamedCellProjectMessage()
        {
        }

        public DirectCostManagedDefineLinkedToSpreadsheetDoesntContainNamedCellProjectMessage(string defineName, decimal defineValue, string namedCellDisplayName, Guid entityId, Guid childEntityId)
            : base(defineName, defineValue, namedCellDisplayName, entityId, childEntityId, ManagedDefinesArea.DirectCostItemCostEstimate)
        {
        }

        protected override ProjectMessage CloneProjectMessage()
        {
            // The public constructor takes a non-nullable Guid, so a null ChildEntityId is cloned
            // as Guid.Empty. The message text is rebuilt from the resource rather than copied.
            return new DirectCostManagedDefineLinkedToSpreadsheetDoesntContainNamedCellProjectMessage(DefineName, DefineValue, NamedCellDisplayName, EntityId, ChildEntityId ?? Guid.Empty);
        }
    }
}
