/*
 * Represents a warning that a define for a subcontractor independent cost estimate is linked to a
 * spreadsheet that lacks the named cell. The area is fixed to
 * SubcontractorIndependentCostEstimate, so the base picks the resource key with the
 * "SubcontractorIndependent" prefix and formats it with the define, its value and the cell.
 */
using System;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.ManagedDefines
{
    [UseDetails(typeof(ManagedDefineLinkedToSpreadsheetDoesntContainNamedCellProjectMessage))]
    public class SubcontractorIndependentManagedDefineLinkedToSpreadsheetDoesntContainNamedCellProjectMessage : ManagedDefineLinkedToSpreadsheetDoesntContainNamedCellProjectMessage
    {
        public SubcontractorIndependentManagedDefineLinkedToSpreadsheetDoesntContainNamedCellProjectMessage()
        {
        }

        public SubcontractorIndependentManagedDefineLinkedToSpreadsheetDoesntContainNamedCellProjectMessage(string defineName, decimal defineValue, string namedCellDisplayName, Guid entityId, Guid childEntityId)
            : base(defineName, defineValue, namedCellDisplayName, entityId, childEntityId, ManagedDefinesArea.SubcontractorIndependentCostEstimate)
        {
        }

        protected override ProjectMessage CloneProjectMessage()
        {
            // Cloning passes through the public constructor, which formats the resource text
            // again. Because that constructor takes a non-nullable child id, a null ChildEntityId
            // is cloned as Guid.Empty.
            return new SubcontractorIndependentManagedDefineLinkedToSpreadsheetDoesntContainNamedCellProjectMessage(DefineName, DefineValue, NamedCellDisplayName, EntityId, ChildEntityId ?? Guid.Empty);
        }
    }
}
