/*
 * The out-of-sync managed define message for a resource calculation sheet template. It passes
 * ResourceCalcSheetTemplate, whose key prefix is ResourceCalculationSheet rather than the enum
 * name, and it supplies the clone.
 */
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Enums;
using System;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.ManagedDefines
{
    /// <summary>
    /// UseDetails names the abstract base type, as the other area subclasses do.
    /// </summary>
    [UseDetails(typeof(ManagedDefineValueOutOfSyncProjectMessage))]
    public class ResourceCalculationSheetManagedDefineValueOutOfSyncProjectMessage : ManagedDefineValueOutOfSyncProjectMessage
    {
        /// <summary>
        /// Leaves the fields at their defaults.
        /// </summary>
        public ResourceCalculationSheetManagedDefineValueOutOfSyncProjectMessage()
        { }

        /// <summary>
        /// The area ResourceCalcSheetTemplate selects the
        /// ResourceCalculationSheetManagedDefineValueOutOfSync resource key in the base.
        /// </summary>
        public ResourceCalculationSheetManagedDefineValueOutOfSyncProjectMessage(string defineName,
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
                   ManagedDefinesArea.ResourceCalcSheetTemplate)
        { }

        /// <summary>
        /// The clone is formatted again from the stored values, with a null child id replaced by
        /// Guid.Empty.
        /// </summary>
        protected override ProjectMessage CloneProjectMessage() =>
            new ResourceCalculationSheetManagedDefineValueOutOfSyncProjectMessage(DefineName, DefineValue, NamedCellDisplayName, SpreadsheetValue, EntityId, ChildEntityId ?? Guid.Empty);
    }
}
