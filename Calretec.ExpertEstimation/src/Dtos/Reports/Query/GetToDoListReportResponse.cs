/*
 * Response for the to-do list report: the report DTO at tag 1, with the ResponseBase error and
 * info message lists overridden to serialize at tags 1000 and 1001.
 */
using Calretec.ExpertEstimation.Dtos.Reports.ToDoList;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Reports.Query
{
    [ProtoContract]
    [DataContract]
    public class GetToDoListReportResponse : ResponseBase
    {
        /// <summary>
        /// Stays null until a report is assigned.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public ToDoListReportDto ReportDto { get; set; }

        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
