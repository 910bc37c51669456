/*
 * The out-of-sync managed define message for a subcontractor item cost estimate. It fixes the area
 * to SubcontractorItemCostEstimate, which maps to the SubcontractorItem resource key, and it
 * provides the clone.
 */
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Enums;
using System;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.ManagedDefines
{
    /// <summary>
    /// UseDetails names the shared abstract base.
    /// </summary>
    [UseDetails(typeof(ManagedDefineValueOutOfSyncProjectMessage))]
    public class SubcontractorItemManagedDefineValueOutOfSyncProjectMessage : ManagedDefineValueOutOfSyncProjectMessage
    {
        /// <summary>
        /// Fields keep their default values.
        /// </summary>
        public SubcontractorItemManagedDefineValueOutOfSyncProjectMessage()
        { }

        /// <summary>
        /// Passes the define values, both ids and the subcontractor item area to the base, which
        /// builds the text.
        /// </summary>
        public SubcontractorItemManagedDefineValueOutOfSyncProjectMessage(string defineName,
                                                                          decimal defineValue,
                                                                          string namedCellDisplayName,
                                                                          decimal? spreadsheetValue,
                                                                          Guid entityId,
                                                                          Guid childEntityId)
            : base(defineName,
                   defineValue,
                   namedCellDisplayName,
                   spreadsheetValue,
                   entityId,
                   childEntityId,
                   ManagedDefinesArea.SubcontractorItemCostEstimate)
        { }

        /// <summary>
        /// A null child id becomes Guid.Empty, and the text is rebuilt from the stored values.
        /// </summary>
        protected override ProjectMessage CloneProjectMessage() =>
            new SubcontractorItemManagedDefineValueOutOfSyncProjectMessage(DefineName, DefineValue, NamedCellDisplayName, SpreadsheetValue, EntityId, ChildEntityId ?? Guid.Empty);
    }
}
