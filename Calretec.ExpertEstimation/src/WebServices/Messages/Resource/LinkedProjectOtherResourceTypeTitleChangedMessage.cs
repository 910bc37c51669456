
/*
 * Project-scoped message stating that a linked project's title for the other resource type
 * changed; it carries the linked project's Guid and the new title string.
 */
using ProtoBuf;

using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Resource
{
    [DataContract, ProtoContract]
    public sealed class LinkedProjectOtherResourceTypeTitleChangedMessage : ProjectScopedMessage
    {
        public LinkedProjectOtherResourceTypeTitleChangedMessage()
            : base(Guid.Empty)
        {
        }

        /// <summary>
        /// projectId goes to the base class while linkedProjectId is stored here, so the two ids
        /// are kept separately and can differ.
        /// </summary>
        public LinkedProjectOtherResourceTypeTitleChangedMessage(Guid projectId, Guid linkedProjectId, string otherResourceTypeTitle)
            : base(projectId)
        {
            LinkedProjectId = linkedProjectId;
            OtherResourceTypeTitle = otherResourceTypeTitle;
        }

        [DataMember, ProtoMember(1)]
        public Guid LinkedProjectId { get; private set; }

        [DataMember, ProtoMember(2)]
        public string OtherResourceTypeTitle { get; private set; }
    }
}
