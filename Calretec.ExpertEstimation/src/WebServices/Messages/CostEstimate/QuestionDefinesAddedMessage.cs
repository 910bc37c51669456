/*
 * Carries a project id, an integer list version and a QuestionDefineListDto, readable by both
 * protobuf-net and DataContractSerializer. The three-argument constructor sets both properties,
 * while the parameterless one leaves the version at 0 and the list null.
 */
using Calretec.ExpertEstimation.WebServices.Messages.CostEstimate;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.CostEstimate
{
    [DataContract]
    [ProtoContract]
    public sealed class QuestionDefinesAddedMessage : ProjectScopedMessage
    {
        public QuestionDefinesAddedMessage() : base(Guid.Empty)
        {
        }

        public QuestionDefinesAddedMessage(Guid projectId, int newListVersion, QuestionDefineListDto addedDefinesList) :
            base(projectId)
        {
            NewListVersion = newListVersion;
            AddedQuestionDefinesList = addedDefinesList;
        }

        /// <summary>
        /// Tags 1 and 2 identify these properties on the protobuf wire, so they must not be
        /// renumbered.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public int NewListVersion { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public QuestionDefineListDto AddedQuestionDefinesList { get; set; }
    }
}
