/*
 * Response to removing report configurations. It carries only the overridden error and info
 * message lists.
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
    public class RemoveReportConfigurationResponse : ResponseBase
    {
        /// <summary>
        /// Tags 1000 and 1001 match the other responses here. Neither list has an initializer, so
        /// both stay null unless set.
        /// </summary>
        [DataMember]
        [ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; }

        [DataMember]
        [ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; }
    }
}
