using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.Dtos.Activities;
using Calretec.ExpertEstimation.Dtos.CashFlowScenarios;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Client.Models.CashFlowScenarios
{
    /// <summary>
    /// One cash flow scenario of the project as the client holds it: its settings, the calendar its
    /// periods are counted in, and its activity tree.
    /// </summary>
    public class CashFlowScenarioModel : PropertyChangedBaseEx
    {
        private readonly List<ActivityModel> _activities;

        public CashFlowScenarioModel(CashFlowScenarioDto dto, CalendarDto calendar)
        {
            Id = dto.Id;
            Name = dto.Name;
            Description = dto.Description;
            IsActive = dto.IsActive;
            CalculationMethod = dto.CalculationMethod;
            PeriodLength = dto.PeriodLength;
            Calendar = calendar;
            _activities = (dto.Activities ?? new List<ActivityDto>()).Select(a => new ActivityModel(a)).ToList();
        }

        public Guid Id { get; }

        public string Name { get; set; }

        public string Description { get; set; }

        public bool IsActive { get; set; }

        public CashFlowCalculationMethod CalculationMethod { get; set; }

        public CashFlowPeriodLength? PeriodLength { get; set; }

        /// <summary>
        /// The calendar of the scenario's options (working days and non-working days).
        /// </summary>
        public CalendarDto Calendar { get; set; }

        /// <summary>
        /// Every activity of the scenario, parents before their children.
        /// </summary>
        public IEnumerable<ActivityModel> GetAllActivities()
        {
            return _activities.SelectMany(Flatten);
        }

        private static IEnumerable<ActivityModel> Flatten(ActivityModel activity)
        {
            return new[] { activity }.Concat(activity.Activities.SelectMany(Flatten));
        }
    }
}
