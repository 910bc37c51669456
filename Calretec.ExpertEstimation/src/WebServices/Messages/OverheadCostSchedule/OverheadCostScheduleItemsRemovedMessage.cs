using System;
using System.Linq;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.OverheadCostSchedule
{
    /// <summary>
    /// Contains the ids of the entries that were removed from an entity (that also exists on the server with the same id).
    /// </summary>
    [DataContract]
    [ProtoContract]
    public sealed class OverheadCostScheduleItemsRemovedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// This message was created in non project context.
        /// </summary>
        public OverheadCostScheduleItemsRemovedMessage()
            : base(Guid.Empty)
        {
            // Do nothing
        }

        /// <summary>
        /// Creates an instance of the message for a project.
        /// </summary>
        /// <param name="projectId">The id of the project that was updated.</param>
        /// <param name="removedIds">The list of the Ids of Items Removed.</param>
        public OverheadCostScheduleItemsRemovedMessage(Guid projectId, Guid[] removedIds)
            : base(projectId)
        {
            // ToList copies the ids, so the caller's array can be reused without changing the
            // message. Duplicate ids are kept as given, and an empty array gives an empty list. A
            // null array throws ArgumentNullException, whereas the parameterless constructor
            // leaves an empty list.
            RemovedIds = removedIds.ToList();
        }

        /// <summary>
        /// Ids of removed entities.
        /// </summary>
        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public List<Guid> RemovedIds { get; set; } = new List<Guid>();
    }
}
