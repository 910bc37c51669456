/*
 * Groups per-currency rows under a base currency code for the currency summary report, with
 * project messages and tender number handled by ReportDto.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Reports
{
    [DataContract]
    [ProtoContract]
    public class CurrencySummaryReportDto : ReportDto
    {
        [DataMember]
        [ProtoMember(1)]
        public string BaseCurrencyCode { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public List<CurrencyReportDto> Currencies { get; set; } = new List<CurrencyReportDto>();

        /// <summary>
        /// Used where there is no project context; passes an empty message list and an empty tender
        /// number to the base.
        /// </summary>
        public CurrencySummaryReportDto()
            : base(new List<Projects.ProjectMessageDto>(), string.Empty)
        {

        }

        public CurrencySummaryReportDto(IEnumerable<Projects.ProjectMessageDto> projectMessages, string projectTenderNumber)
            : base(projectMessages, projectTenderNumber)
        {
        }
    }
}
