/*
 * Carries a change to a project's links as two separate id lists, Added and Removed, rather than
 * the full set of linked projects.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages
{
    [DataContract]
    [ProtoContract]
    public sealed class LinkedProjectsUpdatedMessage : ProjectScopedMessage
    {
        #region Properties

        /// <summary>
        /// OverwriteList makes protobuf-net replace this initial empty list on deserialization
        /// instead of appending to it. The same applies to Removed.
        /// </summary>
        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public List<Guid> Added { get; set; } = new List<Guid>();

        [DataMember]
        [ProtoMember(2, OverwriteList = true)]
        public List<Guid> Removed { get; set; } = new List<Guid>();

        #endregion

        #region Constructors

        public LinkedProjectsUpdatedMessage() : base(Guid.Empty) { }

        public LinkedProjectsUpdatedMessage(Guid projectId, List<Guid> added, List<Guid> removed) : base(projectId)
        {
            // The caller's lists are stored by reference. Passing null replaces the empty default
            // with null.
            Added = added;
            Removed = removed;
        }

        #endregion
    }
}
