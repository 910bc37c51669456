/*
 * Pairs a code set's Guid with its name, using fixed tags 1 and 2. DisplayName exposes the type as
 * CodeSetSummaryResponseModel.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Reports
{
    [DataContract]
    [ProtoContract]
    [DisplayName("CodeSetSummaryResponseModel")]
    public class CodeSetSummaryForReportDto
    {
        [DataMember]
        [ProtoMember(1)]
        public Guid CodeSetId { get; set; }
        [DataMember]
        [ProtoMember(2)]
        public string CodeSetName { get; set; }
    }
}
