/*
 * Publishes new activity numbers for a project, keyed by activity id.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Activities
{
    [DataContract]
    [ProtoContract]
    public sealed class ActivityNumbersChangedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// OverwriteList makes protobuf-net replace the map rather than merge into the initial
        /// empty one. Callers can still add entries, because the getter returns the live
        /// dictionary.
        /// </summary>
        [DataMember, ProtoMember(1, OverwriteList = true)]
        public Dictionary<Guid, int> ActivityNumbersById { get; private set; } = new ();

        public ActivityNumbersChangedMessage()
            : base(Guid.Empty)
        {
        }

        public ActivityNumbersChangedMessage(Guid projectId, Dictionary<Guid, int> activityNumbersById)
            : base(projectId)
        {
            // Keeps the caller's dictionary itself, not a copy.
            ActivityNumbersById = activityNumbersById;
        }
    }
}
