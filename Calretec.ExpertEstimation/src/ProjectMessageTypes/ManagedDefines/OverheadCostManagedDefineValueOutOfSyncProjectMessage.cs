/*
 * Represents a message that an overhead cost item cost estimate define differs from its linked
 * spreadsheet value. The constructor fixes the area to OverheadCostItemCostEstimate and passes the
 * define, the cell, the spreadsheet value and the ids unchanged to the value-out-of-sync base.
 */
using System;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.ManagedDefines
{
    [UseDetails(typeof(ManagedDefineValueOutOfSyncProjectMessage))]
    public class OverheadCostManagedDefineValueOutOfSyncProjectMessage : ManagedDefineValueOutOfSyncProjectMessage
    {
        public OverheadCostManagedDefineValueOutOfSyncProjectMessage()
        {
        }

        public OverheadCostManagedDefineValueOutOfSyncProjectMessage(string defineName, decimal defineValue, string namedCellDisplayName, decimal? spreadsheetValue, Guid entityId, Guid childEntityId)
            :base(defineName, defineValue, namedCellDisplayName, spreadsheetValue, entityId, childEntityId, ManagedDefinesArea.OverheadCostItemCostEstimate)
        {
        }

        protected override ProjectMessage CloneProjectMessage()
        {
            // SpreadsheetValue is nullable and passes through as it is. The child id is not
            // nullable in the constructor, so a null ChildEntityId is cloned as Guid.Empty.
            return new OverheadCostManagedDefineValueOutOfSyncProjectMessage(DefineName, DefineValue, NamedCellDisplayName, SpreadsheetValue, EntityId, ChildEntityId ?? Guid.Empty);
        }
    }
}
