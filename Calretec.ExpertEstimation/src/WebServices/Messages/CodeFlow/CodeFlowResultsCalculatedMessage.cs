/*
 * Reports which code sets in a project had their code-flow results calculated. Only their ids
 * travel, as one protobuf list.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.CodeFlow
{
    [DataContract]
    [ProtoContract]
    public sealed class CodeFlowResultsCalculatedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// Without OverwriteList, protobuf-net would append decoded ids to the initializer's empty
        /// list rather than replacing it.
        /// </summary>
        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public List<Guid> CalculatedCodeSetIds { get; private set; } = new List<Guid>();

        public CodeFlowResultsCalculatedMessage() : base(Guid.Empty) { }

        public CodeFlowResultsCalculatedMessage(
            Guid projectId,
            Guid[] calculatedCodeSetIds) : base(projectId)
        {
            // Copies the array, so later changes to the caller's array do not reach the message.
            CalculatedCodeSetIds = calculatedCodeSetIds.ToList();
        }
    }
}
