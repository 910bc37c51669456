/*
 * Carries the question defines list of one group resource within a project, together with that
 * resource's Guid.
 */
using Calretec.ExpertEstimation.Dtos.CostEstimates;

using ProtoBuf;

using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Resource
{
    [DataContract, ProtoContract]
    public sealed class GroupResourceQuestionDefinesUpdatedMessage : ProjectScopedMessage
    {
        public GroupResourceQuestionDefinesUpdatedMessage()
            : base(Guid.Empty)
        {
        }

        public GroupResourceQuestionDefinesUpdatedMessage(Guid projectId, Guid resourceId, QuestionDefineListDto questionDefines)
            : base(projectId)
        {
            QuestionDefines = questionDefines;
            ResourceId = resourceId;
        }

        /// <summary>
        /// Private setters: after construction only this class or a serializer can change these
        /// values, and both DataContractSerializer and protobuf-net set them through reflection.
        /// </summary>
        [DataMember, ProtoMember(1)]
        public QuestionDefineListDto QuestionDefines { get; private set; }

        [DataMember, ProtoMember(2)]
        public Guid ResourceId { get; private set; }
    }
}
