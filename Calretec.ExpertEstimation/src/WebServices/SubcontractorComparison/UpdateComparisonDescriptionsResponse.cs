/*
 * Reports the result of updating comparison descriptions only through error and info messages. No
 * updated data is returned.
 */
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.SubcontractorComparison
{
    [DataContract]
    [ProtoContract]
    public class UpdateComparisonDescriptionsResponse : ResponseBase
    {
        /// <summary>
        /// Tags 1000 and 1001 must match the numbering the other responses use, so that peers
        /// decode these message lists the same way.
        /// </summary>
        [ProtoMember(1000)]
        [DataMember()]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();
        [ProtoMember(1001)]
        [DataMember()]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
