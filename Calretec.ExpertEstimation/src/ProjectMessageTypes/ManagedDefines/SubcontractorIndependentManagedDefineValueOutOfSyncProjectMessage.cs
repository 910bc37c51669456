/*
 * The out-of-sync managed define message for a subcontractor independent cost estimate. It passes
 * SubcontractorIndependentCostEstimate, which maps to the SubcontractorIndependent resource key,
 * and it rebuilds itself when cloned.
 */
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Enums;
using System;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.ManagedDefines
{
    /// <summary>
    /// UseDetails points to the abstract base type.
    /// </summary>
    [UseDetails(typeof(ManagedDefineValueOutOfSyncProjectMessage))]
    public class SubcontractorIndependentManagedDefineValueOutOfSyncProjectMessage : ManagedDefineValueOutOfSyncProjectMessage
    {
        /// <summary>
        /// Every field stays at its default.
        /// </summary>
        public SubcontractorIndependentManagedDefineValueOutOfSyncProjectMessage()
        { }

        /// <summary>
        /// The values go to the base unchanged; the only choice made here is the area.
        /// </summary>
        public SubcontractorIndependentManagedDefineValueOutOfSyncProjectMessage(string defineName,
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
                   ManagedDefinesArea.SubcontractorIndependentCostEstimate)
        { }

        /// <summary>
        /// Because the parameter is a Guid, a null ChildEntityId is passed as Guid.Empty.
        /// </summary>
        protected override ProjectMessage CloneProjectMessage() =>
            new SubcontractorIndependentManagedDefineValueOutOfSyncProjectMessage(DefineName, DefineValue, NamedCellDisplayName, SpreadsheetValue, EntityId, ChildEntityId ?? Guid.Empty);
    }
}
