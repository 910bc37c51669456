/*
 * Carries a cash-flow report: scenario and code set ids, name, description, a flag for whether
 * calculation is needed, and a list of per-period results. Each period result holds a day number,
 * end date, income figures and per-resource-type totals. The report derives from ReportDto, whose
 * constructor receives the project messages and tender number.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;
using System;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Shared;
using Serilog;

namespace Calretec.ExpertEstimation.Dtos.Reports.CashFlow
{
    [ProtoContract, DataContract]
    public class CashFlowResultsReportDto : ReportDto
    {
        [ProtoMember(1), DataMember]
        public Guid? ActiveScenarioId { get; set; }

        [ProtoMember(2), DataMember]
        public Guid? BasedOnCodeSetId { get; set; }

        [ProtoMember(3), DataMember]
        public bool CalculationRequired { get; set; } = false;

        [ProtoMember(4), DataMember]
        public string Name { get; set; }

        [ProtoMember(5), DataMember]
        public string Description { get; set; }

        [ProtoMember(6), DataMember]
        public List<CashFlowResultPeriodReportDto> DailyResults { get; set; } = new List<CashFlowResultPeriodReportDto>();

        /// <summary>
        /// Passes an empty message list and an empty tender number, giving the serializers a usable
        /// instance.
        /// </summary>
        public CashFlowResultsReportDto() : base(new List<ProjectMessageDto>(), String.Empty)
        {
        }

        public CashFlowResultsReportDto(IEnumerable<ProjectMessageDto> projectMessages, string projectTenderNumber)
            : base(projectMessages, projectTenderNumber)
        { }
    }

    [ProtoContract, DataContract]
    public class CashFlowResultPeriodReportDto : IDailyResultDto , IHaveAPeriodEndDate
    {
        /// <summary>
        /// PeriodEndDate is tag 2 and ResultDayNumber is tag 1; the tag numbers, not declaration
        /// order, are what the wire format keys on.
        /// </summary>
        [ProtoMember(2), DataMember]
        public DateTime PeriodEndDate { get; set; }

        [ProtoMember(1), DataMember]
        public int ResultDayNumber { get; set; }

        /// <summary>
        /// Keyed by ResourceType; a type missing from the dictionary simply has no entry rather
        /// than a zero.
        /// </summary>
        [ProtoMember(3), DataMember]
        public Dictionary<ResourceType, decimal> ResourceTypeTotals { get; set; } = new Dictionary<ResourceType, decimal>();

        [ProtoMember(5), DataMember]
        public decimal TotalIncome { get; set; } = 0;

        [ProtoMember(6), DataMember]
        public decimal AccruedIncome { get; set; } = 0;

        [ProtoMember(4), DataMember]
        public Dictionary<ResourceType, decimal> AccruedResourceTypeTotals { get; set; } =
            new Dictionary<ResourceType, decimal>();
    }
}
