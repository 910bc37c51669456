/*
 * Reports a project's total margin after its margins were updated, as a decimal value.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages
{
    [DataContract]
    [ProtoContract]
    public sealed class ProjectMarginsUpdatedMessage : ProjectScopedMessage
    {
        public ProjectMarginsUpdatedMessage() : base(Guid.Empty) { }

        public ProjectMarginsUpdatedMessage(Guid projectId, decimal totalMargin) : base(projectId)
        {
            this.TotalMargin = totalMargin;
        }

        /// <summary>
        /// The setter is private, so only the two-argument constructor or a serializer assigns the
        /// margin; it reads zero after the parameterless constructor.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public decimal TotalMargin { get; private set; }
    }
}
