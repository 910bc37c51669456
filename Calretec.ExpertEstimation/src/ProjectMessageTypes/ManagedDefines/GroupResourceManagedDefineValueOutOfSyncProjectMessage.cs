/*
 * The out-of-sync managed define message for a group resource cost estimate. It fixes the area to
 * GroupResourceCostEstimate, which makes the base read the GroupResource message resource, and it
 * supplies the clone.
 */
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Enums;
using System;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.ManagedDefines
{
    /// <summary>
    /// UseDetails names the abstract base, just as in the other area subclasses here.
    /// </summary>
    [UseDetails(typeof(ManagedDefineValueOutOfSyncProjectMessage))]
    public class GroupResourceManagedDefineValueOutOfSyncProjectMessage : ManagedDefineValueOutOfSyncProjectMessage
    {
        /// <summary>
        /// Relies on the base's protected parameterless constructor, so the fields stay at their
        /// defaults.
        /// </summary>
        public GroupResourceManagedDefineValueOutOfSyncProjectMessage()
        { }

        /// <summary>
        /// Takes a non-nullable child id, although the base stores ChildEntityId as nullable.
        /// </summary>
        public GroupResourceManagedDefineValueOutOfSyncProjectMessage(string defineName,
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
                   ManagedDefinesArea.GroupResourceCostEstimate)
        { }

        /// <summary>
        /// A null ChildEntityId is turned into Guid.Empty to fit the non-nullable parameter, and
        /// the text is formatted again from the four stored values.
        /// </summary>
        protected override ProjectMessage CloneProjectMessage() =>
            new GroupResourceManagedDefineValueOutOfSyncProjectMessage(DefineName, DefineValue, NamedCellDisplayName, SpreadsheetValue, EntityId, ChildEntityId ?? Guid.Empty);
    }
}
