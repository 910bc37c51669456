/*
 * The out-of-sync managed define message for a matrix item cost estimate. It sets the area to
 * MatrixItemCostEstimate, so the base reads the MatrixItem message resource, and it rebuilds
 * itself when cloned.
 */
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Enums;
using System;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.ManagedDefines
{
    /// <summary>
    /// Points UseDetails at the shared abstract base.
    /// </summary>
    [UseDetails(typeof(ManagedDefineValueOutOfSyncProjectMessage))]
    public class MatrixItemManagedDefineValueOutOfSyncProjectMessage : ManagedDefineValueOutOfSyncProjectMessage
    {
        /// <summary>
        /// Fields stay at their defaults.
        /// </summary>
        public MatrixItemManagedDefineValueOutOfSyncProjectMessage()
        { }

        /// <summary>
        /// The four define values and both ids go straight to the base, together with the matrix
        /// item area.
        /// </summary>
        public MatrixItemManagedDefineValueOutOfSyncProjectMessage(string defineName,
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
                   ManagedDefinesArea.MatrixItemCostEstimate)
        { }

        /// <summary>
        /// A null ChildEntityId becomes Guid.Empty, because the constructor's parameter is not
        /// nullable.
        /// </summary>
        protected override ProjectMessage CloneProjectMessage() =>
            new MatrixItemManagedDefineValueOutOfSyncProjectMessage(DefineName, DefineValue, NamedCellDisplayName, SpreadsheetValue, EntityId, ChildEntityId ?? Guid.Empty);
    }
}
