/*
 * Reports an updated question-define list for a project. The whole list DTO is carried as protobuf
 * field 1 and set by the full constructor.
 */
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.CostEstimate
{
    [DataContract]
    [ProtoContract]
    public sealed class QuestionDefinesUpdatedMessage : ProjectScopedMessage
    {
        public QuestionDefinesUpdatedMessage() : base(Guid.Empty) { }

        /// <summary>
        /// The globalDefineList argument is stored as QuestionDefineList; the parameterless
        /// constructor leaves it null until a serializer fills it.
        /// </summary>
        public QuestionDefinesUpdatedMessage(Guid projectId, QuestionDefineListDto globalDefineList) : base(projectId)
        {
            QuestionDefineList = globalDefineList;
        }

        [DataMember]
        [ProtoMember(1)]
        public QuestionDefineListDto QuestionDefineList { get; set; }
    }
}
