using System;
using Calretec.ExpertEstimation.Dtos.Analysis.CodeFlow;
using Calretec.ExpertEstimation.Interfaces.CodeFlow;

namespace Calretec.ExpertEstimation.Client.Models.CodeFlow
{
    /// <summary>
    /// One day of code flow for one code and schedule item: income, claimed income and resource
    /// values, with the period it falls in.
    /// </summary>
    public class CodeFlowDailyResultDataModel : ICodeFlowDailyResultDataModel
    {
        public CodeFlowDailyResultDataModel(CodeFlowCodeResultDto dto)
        {
            CodeId = dto.CodeId;
            ScheduleItemId = dto.ScheduleItemId;
            PeriodNumber = dto.PeriodNumber;
            PeriodEndDate = dto.PeriodEndDate;
            Income = dto.Income;
            ClaimIncome = dto.ClaimIncome;
            ResourceValue = dto.ResourceValue;
            CostResourceValue = dto.CostResourceValue;
        }

        public Guid CodeId { get; set; }
        public Guid ScheduleItemId { get; set; }
        public int PeriodNumber { get; set; }
        public DateTime PeriodEndDate { get; set; }
        public decimal Income { get; set; }
        public decimal ClaimIncome { get; set; }
        public decimal ResourceValue { get; set; }
        public decimal CostResourceValue { get; set; }
    }
}
