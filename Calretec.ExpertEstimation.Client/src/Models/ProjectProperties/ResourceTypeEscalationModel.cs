using System;

namespace Calretec.ExpertEstimation.Client.Models.ProjectProperties
{
    /// <summary>
    /// One escalation step of a resource (or resource category or type): from Date on, the rate
    /// changes by PercentChange (a fraction: 0.05 is 5%).
    /// </summary>
    public class ResourceTypeEscalationModel
    {
        public ResourceTypeEscalationModel(DateTime date, decimal percentChange, string comment)
        {
            Date = date;
            PercentChange = percentChange;
            Comment = comment;
        }

        public DateTime Date { get; set; }

        public decimal PercentChange { get; set; }

        public string Comment { get; set; }
    }
}
