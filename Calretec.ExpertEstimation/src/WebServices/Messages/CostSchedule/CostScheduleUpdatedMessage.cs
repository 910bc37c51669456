/*
 * Reports a batch of changes to one cost schedule in a project: the ids inserted, updated and
 * deleted, plus a map from id to an int for renumbered entries. The full constructor fills all
 * five payload fields, and the parameterless one exists for serializers.
 */
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Services;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.CostSchedule
{
    [DataContract]
    [ProtoContract]
    public sealed class CostScheduleUpdatedMessage
        : ProjectScopedMessage
    {
        public CostScheduleUpdatedMessage() : base(Guid.Empty)
        {
        }

        /// <summary>
        /// ToList copies the three id sequences into new lists, so later changes to the caller's
        /// sequences do not reach the message, and a null sequence throws ArgumentNullException.
        /// The renumbered dictionary is stored as given, not copied.
        /// </summary>
        public CostScheduleUpdatedMessage(Guid projectId, Guid costScheduleId, IEnumerable<Guid> inserted,
            IEnumerable<Guid> updated, IEnumerable<Guid> deleted, Dictionary<Guid, int> renumbered)
            : base(projectId)
        {
            CostScheduleId = costScheduleId;
            Inserted = inserted.ToList();
            Updated = updated.ToList();
            Deleted = deleted.ToList();
            Renumbered = renumbered;
        }

        [DataMember]
        [ProtoMember(1)]
        public Guid CostScheduleId { get; set; }

        /// <summary>
        /// OverwriteList makes protobuf-net replace this initialised list on deserialization
        /// instead of appending to it.
        /// </summary>
        [DataMember]
        [ProtoMember(2, OverwriteList = true)]
        public List<Guid> Inserted { get; set; } = new List<Guid>();

        [DataMember]
        [ProtoMember(3, OverwriteList = true)]
        public List<Guid> Updated { get; set; } = new List<Guid>();

        /// <summary>
        /// Field numbers, not declaration order, set the wire layout: Renumbered is field 4 and
        /// Deleted is field 5. Changing either number breaks compatibility with existing readers.
        /// </summary>
        [DataMember]
        [ProtoMember(4, OverwriteList = true)]
        public Dictionary<Guid, int> Renumbered { get; set; } = new Dictionary<Guid, int>();

        [DataMember]
        [ProtoMember(5, OverwriteList = true)]
        public List<Guid> Deleted { get; set; } = new List<Guid>();
    }
}
