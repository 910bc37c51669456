/*
 * Carries the result of cloning a quoter: the new QuoterDto, plus the error and info message lists
 * that override ResponseBase. Every member is marked for both DataContract and protobuf-net
 * serialization.
 */
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.Quotations;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.WebServices.QuotationComparison
{
    #region Cloning
    [DataContract]
    [ProtoContract]
    public class CloneQuoterResponse : ResponseBase
    {
        /// <summary>
        /// Gives the serializers a parameterless constructor, while other callers must pass the new
        /// quoter to the public one.
        /// </summary>
        private CloneQuoterResponse() { }

        public CloneQuoterResponse(QuoterDto newQuoter)
        {
            this.NewQuoter = newQuoter;
        }

        [DataMember]
        [ProtoMember(1)]
        public QuoterDto NewQuoter { get; private set; }

        /// <summary>
        /// The message lists use tags 1000 and 1001, kept apart from payload tag 1. Both start as
        /// empty lists rather than null.
        /// </summary>
        [DataMember]
        [ProtoMember(1000)]
        public override System.Collections.Generic.List<Calretec.ExpertEstimation.Dtos.ResponseMessage> ErrorMessages { get; set; } = new System.Collections.Generic.List<Dtos.ResponseMessage>();

        [DataMember]
        [ProtoMember(1001)]
        public override System.Collections.Generic.List<Calretec.ExpertEstimation.Dtos.ResponseMessage> InfoMessages { get; set; } = new System.Collections.Generic.List<Dtos.ResponseMessage>();
    }

    #endregion
}
