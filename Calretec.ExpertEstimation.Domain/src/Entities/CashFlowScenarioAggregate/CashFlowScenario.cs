using Calretec.ExpertEstimation.Domain.Facts.Activities;
using Calretec.ExpertEstimation.Domain.Facts.CashFlowScenarios;
using Calretec.ExpertEstimation.Domain.Helpers;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Models;
using Newtonsoft.Json;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Entities.CashFlowScenarioAggregate
{
    /// <summary>
    /// A cash flow scenario of a project: its options and its tree of activities. Activities take
    /// their unique ids from the scenario's counter, which only ever grows.
    /// </summary>
    [ProtoContract(Surrogate = typeof(CashFlowScenarioSurrogate))]
    public class CashFlowScenario : Entity, ICashFlowScenario, IOwnActivities
    {
        private readonly List<Activity> _activities = new List<Activity>();

        /// <summary>
        /// The next unique activity id to hand out; passed by reference when a tree of activities
        /// is rebuilt so each one takes the next id.
        /// </summary>
        internal int _nextUniqueActivityId;

        [JsonConstructor]
        public CashFlowScenario(int nextUniqueActivityId, string name, string description, bool isActive,
            CashFlowScenarioOptions scenarioOptions, IEnumerable<Activity> activities, ActivitySource activitySource,
            Guid? codeSetId, CashFlowCalculationMethod calculationMethod, DateTime? startDate, DateTime? finishDate,
            CashFlowPeriodLength? periodLength)
        {
            _nextUniqueActivityId = nextUniqueActivityId;
            Name = name;
            Description = description;
            IsActive = isActive;
            ScenarioOptions = scenarioOptions ?? new CashFlowScenarioOptions();
            if (activities != null) _activities.AddRange(activities);
            ActivitySource = activitySource;
            CodeSetId = codeSetId;
            CalculationMethod = calculationMethod;
            StartDate = startDate;
            FinishDate = finishDate;
            PeriodLength = periodLength;
        }

        public int NextUniqueActivityId => _nextUniqueActivityId;
        public string Name { get; private set; }
        public string Description { get; private set; }
        public bool IsActive { get; private set; }
        public IHaveScenarioOptions ScenarioOptions { get; }
        public IEnumerable<IActivity> Activities => _activities;
        public ActivitySource ActivitySource { get; }
        public Guid? CodeSetId { get; }
        public CashFlowCalculationMethod CalculationMethod { get; }
        public DateTime? StartDate { get; }
        public DateTime? FinishDate { get; }
        public CashFlowPeriodLength? PeriodLength { get; }

        /// <summary>
        /// Hands out the next unique activity id and moves the counter on.
        /// </summary>
        public int GetUniqueActivityId() => _nextUniqueActivityId++;

        /// <summary>
        /// The scenario's own start and finish dates when both are set; otherwise the earliest
        /// start to the latest finish of its activities. False when it has neither.
        /// </summary>
        public bool TryGetDateRange(out DateRangeModel dateRange)
        {
            if (StartDate.HasValue && FinishDate.HasValue)
            {
                dateRange = new DateRangeModel(StartDate.Value, FinishDate.Value);
                return true;
            }

            var activities = Flatten();
            if (activities.Length == 0)
            {
                dateRange = null;
                return false;
            }

            dateRange = new DateRangeModel(activities.Min(a => a.StartDate), activities.Max(a => a.FinishDate));
            return true;
        }

        /// <summary>
        /// Every activity of the tree, ordered by activity number.
        /// </summary>
        public IActivity[] Flatten()
        {
            var list = new List<IActivity>();
            ActivityHelper.FlattenTree(this, list);
            return list.OrderBy(a => a.ActivityNumber).ToArray();
        }

        public void SetName(Guid projectId, string name)
        {
            if (Name == name) return;
            Name = name;
            DomainFacts.Raise(new CashFlowScenarioNameChanged(projectId, this));
        }

        public void SetDescription(Guid projectId, string description)
        {
            if (Description == description) return;
            Description = description;
            DomainFacts.Raise(new CashFlowScenarioDescriptionChanged(projectId, this));
        }

        public void SetIsActive(Guid projectId, bool isActive)
        {
            if (IsActive == isActive) return;
            IsActive = isActive;
            DomainFacts.Raise(new CashFlowScenarioIsActiveChanged(projectId, this));
        }

        public void AddActivity(Guid projectId, Guid scenarioId, Activity activity)
        {
            _activities.Add(activity);
            DomainFacts.Raise(new ChildActivitiesChanged(projectId, scenarioId, this, new[] { activity }, null));
        }

        public void AddActivities(Guid projectId, Guid scenarioId, Activity[] activities)
        {
            _activities.AddRange(activities);
            DomainFacts.Raise(new ChildActivitiesChanged(projectId, scenarioId, this, activities, null));
        }

        /// <summary>
        /// Adds the activities built from the cost schedules; nextUniqueActivityId is the first id
        /// they left free, and the counter never moves back.
        /// </summary>
        public void AddActivitiesFromCostSchedule(Guid projectId, Guid scenarioId, Activity[] activities, int nextUniqueActivityId)
        {
            _nextUniqueActivityId = Math.Max(_nextUniqueActivityId, nextUniqueActivityId);
            AddActivities(projectId, scenarioId, activities);
        }

        public void RemoveActivity(Guid projectId, Guid scenarioId, Activity activity)
        {
            _activities.Remove(activity);
            DomainFacts.Raise(new ChildActivitiesChanged(projectId, scenarioId, this, null, new[] { activity }));
        }

        public void RemoveActivities(Guid projectId, Guid scenarioId, Activity[] activities)
        {
            foreach (var activity in activities)
                _activities.Remove(activity);

            DomainFacts.Raise(new ChildActivitiesChanged(projectId, scenarioId, this, null, activities));
        }
    }
}
