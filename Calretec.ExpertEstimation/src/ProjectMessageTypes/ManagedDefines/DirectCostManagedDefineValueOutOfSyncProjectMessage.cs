/*
 * Represents a message that a direct cost item cost estimate define no longer matches its
 * spreadsheet value. The constructor passes the define, the cell, the spreadsheet value and the
 * entity ids to the value-out-of-sync base, with the area fixed to DirectCostItemCostEstimate.
 */
using System;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.ManagedDefines
{
    [UseDetails(typeof(ManagedDefineValueOutOfSyncProjectMessage))]
    public class DirectCostManagedDefineValueOutOfSyncProjectMessage : ManagedDefineValueOutOfSyncProjectMessage
    {
        public DirectCostManagedDefineValueOutOfSyncProjectMessage()
        {
        }

        public DirectCostManagedDefineValueOutOfSyncProjectMessage(string defineName, decimal defineValue, string namedCellDisplayName, decimal? spreadsheetValue, Guid entityId, Guid childEntityId)
            :base(defineName, defineValue, namedCellDisplayName, spreadsheetValue, entityId, childEntityId, ManagedDefinesArea.DirectCostItemCostEstimate)
        {
        }

        protected override ProjectMessage CloneProjectMessage()
        {
            // Clones through the public constructor. That constructor needs a non-nullable child
            // id, so a null ChildEntityId becomes Guid.Empty in the copy.
            return new DirectCostManagedDefineValueOutOfSyncProjectMessage(DefineName, DefineValue, NamedCellDisplayName, SpreadsheetValue, EntityId, ChildEntityId ?? Guid.Empty);
        }
    }
}
