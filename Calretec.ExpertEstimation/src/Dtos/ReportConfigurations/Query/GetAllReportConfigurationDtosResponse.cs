/*
 * Returns the report configurations under tag 1, alongside error and info message lists that
 * override ResponseBase members so they get their own protobuf and DataContract tags.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.ReportConfigurations;
using Calretec.ExpertEstimation.WebServices.Shared;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.ReportConfigurations.Query
{
    [ProtoContract, DataContract]
    public class GetAllReportConfigurationDtosResponse : ResponseBase
    {
        /// <summary>
        /// Starts empty, so callers can add messages without a null check.
        /// </summary>
        [ProtoMember(1000), DataMember] public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [ProtoMember(1), DataMember]
        public ReportConfigurationsDto ReportConfigurations { get; set; }

        [ProtoMember(1001), DataMember] public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
