/*
 * Carries the unit strings added to and removed from a project's take-off items, as two arrays.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.TakeOffs
{
    [ProtoContract]
    [DataContract]
    public sealed class TakeOffItemUnitsChangedMessage : ProjectScopedMessage
    {
        public TakeOffItemUnitsChangedMessage() : base(Guid.Empty)
        {
            ;
        }

        /// <summary>
        /// Assigns both arrays as passed, without copying them. A null argument replaces the empty
        /// default.
        /// </summary>
        public TakeOffItemUnitsChangedMessage(Guid projectId, string[] addedUnits, string[] removedUnits) : base(projectId)
        {
            AddedUnits = addedUnits;
            RemovedUnits = removedUnits;
        }

        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public string[] AddedUnits { get; set; } = Array.Empty<string>();

        [DataMember]
        [ProtoMember(2, OverwriteList = true)]
        public string[] RemovedUnits { get; set; } = Array.Empty<string>();
    }
}
