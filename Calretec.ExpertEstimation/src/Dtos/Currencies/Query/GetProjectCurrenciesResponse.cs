/*
 * Returns the project's currencies as ProjectCurrencyDto entries plus the standard error and info
 * message lists at protobuf fields 1000 and 1001.
 */
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Currencies.Query
{
    [ProtoContract]
    [DataContract]
    public class GetProjectCurrenciesResponse : ResponseBase
    {
        /// <summary>
        /// Starts as an empty list, so a response built in code with no currencies still enumerates
        /// without a null check.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public List<ProjectCurrencyDto> ProjectCurrency { get; set; } = new List<ProjectCurrencyDto>();

        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();
        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
