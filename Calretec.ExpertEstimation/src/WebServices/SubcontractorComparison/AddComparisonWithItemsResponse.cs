/*
 * Returns the comparison built by an add-with-items call as a single SubcontractorComparisonDto,
 * plus the error and info lists from ResponseBase. The created items travel inside that DTO and
 * are not sent as a separate list.
 */
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.WebServices.SubcontractorComparison
{
    [DataContract]
    [ProtoContract]
    public class AddComparisonWithItemsResponse : ResponseBase
    {
        /// <summary>
        /// This property is null when unset. DataMember has no Name, so the property name is the
        /// DataContract name, and renaming it changes the contract.
        /// </summary>
        [DataMember()]
        [ProtoMember(1)]
        public SubcontractorComparisonDto NewComparison { get; set; }
        [ProtoMember(1000)]
        [DataMember()]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();
        [ProtoMember(1001)]
        [DataMember()]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
