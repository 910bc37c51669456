/*
 * Represents a warning that a define in a resource calculation sheet template is linked to a
 * spreadsheet that lacks the named cell. The area is fixed to ResourceCalcSheetTemplate, which the
 * base maps to the "ResourceCalculationSheet" prefix rather than to the enum name.
 */
using System;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.ManagedDefines
{
    [UseDetails(typeof(ManagedDefineLinkedToSpreadsheetDoesntContainNamedCellProjectMessage))]
    public class ResourceCalculationSheetManagedDefineLinkedToSpreadsheetDoesntContainNamedCellProjectMessage : ManagedDefineLinkedToSpreadsheetDoesntContainNamedCellProjectMessage
    {
        public ResourceCalculationSheetManagedDefineLinkedToSpreadsheetDoesntContainNamedCellProjectMessage()
        {
        }

        public ResourceCalculationSheetManagedDefineLinkedToSpreadsheetDoesntContainNamedCellProjectMessage(string defineName, decimal defineValue, string namedCellDisplayName, Guid entityId, Guid childEntityId)
            : base(defineName, defineValue, namedCellDisplayName, entityId, childEntityId, ManagedDefinesArea.ResourceCalcSheetTemplate)
        {
        }

        protected override ProjectMessage CloneProjectMessage()
        {
            // Cloning uses the public constructor, so the text comes from the resource again. A
            // null ChildEntityId is replaced with Guid.Empty because that constructor takes a
            // non-nullable Guid.
            return new ResourceCalculationSheetManagedDefineLinkedToSpreadsheetDoesntContainNamedCellProjectMessage(DefineName, DefineValue, NamedCellDisplayName, EntityId, ChildEntityId ?? Guid.Empty);
        }
    }
}
