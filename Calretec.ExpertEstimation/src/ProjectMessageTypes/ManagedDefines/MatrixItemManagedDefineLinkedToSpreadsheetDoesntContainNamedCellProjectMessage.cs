/*
 * Represents a warning that a define for a matrix item cost estimate is linked to a spreadsheet
 * that lacks the named cell. The area is fixed to MatrixItemCostEstimate, so the base looks up the
 * resource key with the "MatrixItem" prefix.
 */
using System;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.ManagedDefines
{
    [UseDetails(typeof(ManagedDefineLinkedToSpreadsheetDoesntContainNamedCellProjectMessage))]
    public class MatrixItemManagedDefineLinkedToSpreadsheetDoesntContainNamedCellProjectMessage : ManagedDefineLinkedToSpreadsheetDoesntContainNamedCellProjectMessage
    {
        public MatrixItemManagedDefineLinkedToSpreadsheetDoesntContainNamedCellProjectMessage()
        {
        }

        public MatrixItemManagedDefineLinkedToSpreadsheetDoesntContainNamedCellProjectMessage(string defineName, decimal defineValue, string namedCellDisplayName, Guid entityId, Guid childEntityId)
            : base(defineName, defineValue, namedCellDisplayName, entityId, childEntityId, ManagedDefinesArea.MatrixItemCostEstimate)
        {
        }

        protected override ProjectMessage CloneProjectMessage()
        {
            // Cloning uses the public constructor, so the text is formatted again. That
            // constructor needs a non-nullable Guid, so a null ChildEntityId becomes Guid.Empty.
            return new MatrixItemManagedDefineLinkedToSpreadsheetDoesntContainNamedCellProjectMessage(DefineName, DefineValue, NamedCellDisplayName, EntityId, ChildEntityId ?? Guid.Empty);
        }
    }
}
