/*
 * Returns a group resource's question defines as a QuestionDefineListDto at field 1, with error
 * and info lists at 1000 and 1001.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.WebServices.Shared;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.CostEstimates.Query
{
    /// <summary>
    /// The question defines of a group resource's cost estimate.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class GetQuestionDefinesForGroupResourceResponse : ResponseBase
    {
        /// <summary>
        /// The schedule-estimate question-define response returns this same type; it is null until
        /// the handler sets it.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public QuestionDefineListDto QuestionDefines { get; set; }

        /// <summary>
        /// Error list, field 1000, empty at construction.
        /// </summary>
        [DataMember]
        [ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        /// <summary>
        /// Info list, field 1001, empty at construction.
        /// </summary>
        [DataMember]
        [ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
