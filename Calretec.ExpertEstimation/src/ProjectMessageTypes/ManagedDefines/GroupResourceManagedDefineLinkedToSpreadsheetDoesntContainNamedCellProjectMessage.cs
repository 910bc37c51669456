/*
 * Represents a warning that a define for a group resource cost estimate is linked to a spreadsheet
 * that lacks the named cell. The area is fixed to GroupResourceCostEstimate, so the base picks the
 * resource key that starts with "GroupResource".
 */
using System;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.ManagedDefines
{
    [UseDetails(typeof(ManagedDefineLinkedToSpreadsheetDoesntContainNamedCellProjectMessage))]
    public class GroupResourceManagedDefineLinkedToSpreadsheetDoesntContainNamedCellProjectMessage : ManagedDefineLinkedToSpreadsheetDoesntContainNamedCellProjectMessage
    {
        public GroupResourceManagedDefineLinkedToSpreadsheetDoesntContainNamedCellProjectMessage()
        {
        }

        public GroupResourceManagedDefineLinkedToSpreadsheetDoesntContainNamedCellProjectMessage(string defineName, decimal defineValue, string namedCellDisplayName, Guid entityId, Guid childEntityId)
            : base(defineName, defineValue, namedCellDisplayName, entityId, childEntityId, ManagedDefinesArea.GroupResourceCostEstimate)
        {
        }

        protected override ProjectMessage CloneProjectMessage()
        {
            // Cloning goes through the public constructor, so the text is formatted again from the
            // resource, and a null ChildEntityId becomes Guid.Empty.
            return new GroupResourceManagedDefineLinkedToSpreadsheetDoesntContainNamedCellProjectMessage(DefineName, DefineValue, NamedCellDisplayName, EntityId, ChildEntityId ?? Guid.Empty);
        }
    }
}
