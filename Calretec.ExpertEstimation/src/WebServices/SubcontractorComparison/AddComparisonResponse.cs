/*
 * Returns a newly created comparison as a SubcontractorComparisonDto, with the error and info
 * message lists overridden from ResponseBase. It is serialized both by DataContract and by
 * protobuf-net.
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
    public class AddComparisonResponse : ResponseBase
    {
        /// <summary>
        /// There is no initializer, so NewComparison is null unless the service sets it; readers
        /// must check for null before use.
        /// </summary>
        [DataMember()]
        [ProtoMember(1)]
        public SubcontractorComparisonDto NewComparison { get; set; }
        /// <summary>
        /// Tags 1000 and 1001 keep the message lists far from payload tags. Renumbering them breaks
        /// wire compatibility with peers that use the current numbers.
        /// </summary>
        [ProtoMember(1000)]
        [DataMember()]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();
        [ProtoMember(1001)]
        [DataMember()]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
