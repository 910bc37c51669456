using System;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Client.Models.CashFlowScenarios
{
    /// <summary>
    /// When the costs of a resource (or resource category, or resource type) are paid: on a given
    /// day of each period, at a regular interval from a start date, or on the day of usage. An
    /// inheriting node takes its parent's settings instead.
    /// </summary>
    public class AccrualModel
    {
        public AccrualModel()
        {
            AccrualType = AccrualType.Immediate;
        }

        public AccrualModel(AccrualModel other)
        {
            IsInheriting = other.IsInheriting;
            AccrualType = other.AccrualType;
            Days = other.Days;
            Reference = other.Reference;
            Period = other.Period;
            StartDate = other.StartDate;
        }

        public bool IsInheriting { get; set; }

        public AccrualType AccrualType { get; set; }

        public int Days { get; set; }

        public AccrualReference Reference { get; set; }

        public AccrualPeriod Period { get; set; }

        public DateTime? StartDate { get; set; }

        /// <summary>
        /// The settings in words, as the tree shows them.
        /// </summary>
        public override string ToString()
        {
            switch (AccrualType)
            {
                case AccrualType.Specific:
                    return $"{Days} day(s) from the {Reference.ToString().ToLowerInvariant()} of each {Period.ToString().ToLowerInvariant()}";
                case AccrualType.Regular:
                    return StartDate.HasValue
                        ? $"Every {Days} day(s) from {StartDate.Value:d}"
                        : $"Every {Days} day(s)";
                default:
                    return "On the day of usage";
            }
        }
    }
}
