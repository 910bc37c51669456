/*
 * Response returning the created report configuration. It also carries the error and info message
 * lists inherited from ResponseBase, re-tagged here for protobuf.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.WebServices.Shared;
using Calretec.ExpertEstimation.Dtos;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.ReportConfiguration
{
    [DataContract]
    [ProtoContract]
    public class CreateReportConfigurationResponse : ResponseBase
    {
        /// <summary>
        /// The payload uses tag 1 and the message lists use 1000 and 1001, which keeps payload tags
        /// and message tags apart.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public ReportConfigurationDto NewReportConfiguration { get; set; }

        /// <summary>
        /// These lists have no initializer, unlike several sibling responses, so both are null
        /// until filled.
        /// </summary>
        [DataMember]
        [ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; }

        [DataMember]
        [ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; }
    }
}
