/*
 * Holds one scheduled activity of a cash flow scenario: its ids, name, start and finish dates,
 * predecessor ids, quantities by date, cost allocations keyed by Guid, and a tree of child
 * activities. The constructors fill state directly and raise nothing. The Set…, Move, Add… and
 * Remove… methods mutate state first and then raise a matching fact through DomainFacts, so
 * handlers read the new values from the activity they are given. SetQuantities is the one mutator
 * that raises no fact. Each Set… method returns the value it replaced, or the current value when
 * nothing changed.
 */
using Calretec.ExpertEstimation.Domain.Facts.Activities;
using Calretec.ExpertEstimation.Domain.Helpers;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Entities.CashFlowScenarioAggregate
{
    /// <summary>
    /// Represents a task/item on a CashFlow Scenario
    /// </summary>
    [ProtoContract(Surrogate = typeof(ActivitySurrogate))]
    public class Activity : Entity, IActivity, IOwnActivities
    {
        /// <summary>
        /// Predecessors starts as an empty array so it is never null; the collections are created
        /// by their field initialisers.
        /// </summary>
        public Activity() { Predecessors = Array.Empty<string>(); }

        /// <summary>
        /// Takes the unique id from the scenario's GetUniqueActivityId and then runs the main
        /// constructor.
        /// </summary>
        public Activity(ICashFlowScenario scenario, int activityNumber, string name, DateTime startDate, DateTime finishDate, IEnumerable<Activity> activities = null, IDictionary<Guid, decimal> directCostAllocations = null, IDictionary<Guid, decimal> overheadCostAllocations = null, string[] predecessors = null, ActivityType activityType = ActivityType.Activity, Guid? codeId = null, IDictionary<DateTime, decimal?> quantities = null)
            : this(scenario.GetUniqueActivityId(), activityNumber, name, startDate, finishDate, activities, directCostAllocations, overheadCostAllocations, predecessors, activityType, codeId, quantities)
        { }

        /// <summary>
        /// The given collections are added into this activity's own list and dictionaries rather
        /// than kept, so later changes to the caller's collections do not reach the activity.
        /// </summary>
        public Activity(int uniqueId, int activityNumber, string name, DateTime startDate, DateTime finishDate, IEnumerable<Activity> activities = null, IDictionary<Guid, decimal> directCostAllocations = null, IDictionary<Guid, decimal> overheadCostAllocations = null, string[] predecessors = null, ActivityType activityType = ActivityType.Activity, Guid? codeId = null, IDictionary<DateTime, decimal?> quantities = null)
        {
            // Built from the raw start date before snapping; a finish more than 36525 days after
            // the start is pulled back to that limit.
            var maxDateValue = startDate.AddDays(DaysInOneHundredYears);

            UniqueId = uniqueId;
            ActivityNumber = activityNumber;
            Name = name;
            StartDate = startDate;
            // Example: a finish 40000 days after the start is stored as the start plus 36525 days,
            // then passed through SnapToDate by the setter.
            FinishDate = finishDate > maxDateValue ? maxDateValue : finishDate;
            Predecessors = predecessors ?? Array.Empty<string>();
            ActivityType = activityType;
            CodeId = codeId;

            if (directCostAllocations != null)
                _directCostAllocations.AddRange(directCostAllocations);

            if (overheadCostAllocations != null)
                _overheadCostAllocations.AddRange(overheadCostAllocations);

            if (quantities != null)
                _quantities.AddRange(quantities);

            if (activities != null)
                _activities.AddRange(activities);
        }

        /// <summary>
        /// Specifies the number of days represented by 'infinity'
        /// </summary>
        public const double DaysInOneHundredYears = 36525;
        /// <summary>
        /// Backing fields let the date setters store only snapped values.
        /// </summary>
        private DateTime _startDate;
        private DateTime _finishDate;
        private readonly List<Activity> _activities = new List<Activity>();
        private readonly IDictionary<Guid, decimal> _directCostAllocations = new Dictionary<Guid, decimal>();
        private readonly IDictionary<Guid, decimal> _overheadCostAllocations = new Dictionary<Guid, decimal>();

        /// <summary>
        /// A date can map to a null quantity, which is different from the date being absent.
        /// </summary>
        private readonly IDictionary<DateTime, decimal?> _quantities = new Dictionary<DateTime, decimal?>();

        /// <summary>
        /// The type of activity
        /// </summary>
        public ActivityType ActivityType { get; }

        /// <summary>
        /// The unique id of the Activity
        /// </summary>
        public int UniqueId { get; protected set; }

        /// <summary>
        /// The user-facing activity number
        /// </summary>
        public int ActivityNumber { get; protected set; }

        /// <summary>
        /// The Activity's name
        /// </summary>
        public string Name { get; protected set; }

        /// <summary>
        /// The date the activity starts
        /// </summary>
        public DateTime StartDate
        {
            get => _startDate;
            protected set
            {
                // Every write, including those from Move and the constructor, goes through
                // SnapToDate, so the stored value can differ from the value passed in.
                _startDate = value.SnapToDate();
            }
        }

        /// <summary>
        /// The date the activity finishes
        /// </summary>
        public DateTime FinishDate
        {
            get => _finishDate;
            protected set
            {
                _finishDate = value.SnapToDate();
            }
        }

        /// <summary>
        /// The Code of the Code Set this Activity relates to
        /// </summary>
        public Guid? CodeId { get; protected set; }

        /// <summary>
        /// Exposes the live list, so enumerating it while a child is added or removed throws
        /// InvalidOperationException.
        /// </summary>
        public IEnumerable<IActivity> Activities => _activities;

        /// <summary>
        /// Returns the live dictionary; SetQuantity writes through this same reference.
        /// </summary>
        public IDictionary<DateTime, decimal?> Quantities => _quantities;

        /// <summary>
        /// Flattens all the Task Activity's children and returns ordered by the activity number.
        /// </summary>
        /// <returns>The flattened activity tree</returns>
        public IActivity[] Flatten()
        {
            var list = new List<IActivity>();
            ActivityHelper.FlattenTree(this, list);
            // OrderBy is stable, so activities with equal numbers keep the order FlattenTree
            // produced.
            return list.OrderBy(a => a.ActivityNumber).ToArray();
        }

        /// <summary>
        /// Both allocation properties return the live dictionaries, and writes through them raise
        /// no fact.
        /// </summary>
        public IDictionary<Guid, decimal> DirectCostAllocations => _directCostAllocations;

        public IDictionary<Guid, decimal> OverheadCostAllocations => _overheadCostAllocations;

        /// <summary>
        /// Dependent Activity ids
        /// </summary>
        public string[] Predecessors { get; protected set; }

        /// <summary>
        /// Raises the fact only when the number actually changes, and raises it after the
        /// assignment.
        /// </summary>
        public int SetActivityNumber(Guid projectId, Guid scenarioId, int activityNumber)
        {
            if (ActivityNumber == activityNumber)
                return ActivityNumber;

            var previous = ActivityNumber;
            ActivityNumber = activityNumber;

            DomainFacts.Raise(new ActivityNumberChanged(projectId, scenarioId, this));
            return previous;
        }

        public int SetUniqueId(Guid projectId, Guid scenarioId, int uniqueId)
        {
            if (UniqueId == uniqueId)
                return UniqueId;

            var previous = UniqueId;
            UniqueId = uniqueId;

            DomainFacts.Raise(new ActivityUniqueIdChanged(projectId, scenarioId, this));
            return previous;
        }

        public DateTime SetStartDate(Guid projectId, Guid scenarioId, DateTime startDate)
        {
            // Compares the snapped input, so an input that snaps to the stored start counts as
            // unchanged and raises nothing.
            if (StartDate == startDate.SnapToDate())
                return StartDate;

            var previous = StartDate;
            StartDate = startDate;

            DomainFacts.Raise(new ActivityStartDateChanged(projectId, scenarioId, this));
            return previous;
        }

        /// <summary>
        /// Rejects a snapped finish less than one day after the start. A rejection returns the
        /// current finish, the same result as a no-op, so the return value alone cannot tell the
        /// two apart.
        /// </summary>
        public DateTime SetFinishDate(Guid projectId, Guid scenarioId, DateTime finishDate)
        {
            var finish = finishDate.SnapToDate();
            if (FinishDate == finish)
                return FinishDate;

            // this shouldn't actually happen. Task finishdate is set elsewhere.
            if ((finish - StartDate).TotalDays < 1)
                return FinishDate;

            var previous = FinishDate;
            // Stores the raw argument; the setter snaps it again, giving the same value that was
            // checked.
            FinishDate = finishDate;

            DomainFacts.Raise(new ActivityFinishDateChanged(projectId, scenarioId, this));
            return previous;
        }

        public string SetName(Guid projectId, Guid scenarioId, string name)
        {
            if (Name == name)
                return Name;

            var previous = Name;
            Name = name;

            DomainFacts.Raise(new ActivityNameChanged(projectId, scenarioId, this));
            return previous;
        }

        /// <summary>
        /// How IsEqualTo compares the arrays decides the no-op case. The new array is stored as
        /// given, not copied, so later edits to the caller's array show through without a fact.
        /// </summary>
        public string[] SetPredecessors(Guid projectId, Guid scenarioId, string[] predecessors)
        {
            if (Predecessors.IsEqualTo(predecessors))
                return Predecessors;

            var previous = Predecessors;
            Predecessors = predecessors;

            DomainFacts.Raise(new ActivityPredecessorsChanged(projectId, scenarioId, this));
            return previous;
        }

        /// <summary>
        /// A date that is present with an equal quantity is a no-op, and null equals null here.
        /// Example: setting null on a date that is absent adds a null entry, raises the fact and
        /// returns null.
        /// </summary>
        public decimal? SetQuantity(Guid projectId, Guid scenarioId, DateTime date, decimal? quantity)
        {
            if (Quantities.ContainsKey(date) && Quantities[date] == quantity)
            {
                return Quantities[date];
            }

            if (!Quantities.TryGetValue(date, out var previousQuantity))
            {
                previousQuantity = null;
            }

            Quantities[date] = quantity;

            DomainFacts.Raise(new ActivityQuantityChanged(projectId, scenarioId, this, date));

            return previousQuantity;
        }

        /// <summary>
        /// Throws unless both arrays are non-null and the same length. Only dates already present
        /// are overwritten, and no fact is raised. Example: dates [a, b] with only a stored as 5
        /// updates a, leaves b absent and returns [5, null].
        /// </summary>
        public decimal?[] SetQuantities(Guid projectId, Guid scenarioId, DateTime[] dates, decimal?[] quantities)
        {
            if (dates == null)
                throw new ArgumentNullException(nameof(dates));

            if (quantities == null)
                throw new ArgumentNullException(nameof(quantities));

            if (dates.Length != quantities.Length)
                throw new ArgumentException("Dates and quantities must have the same element count");

            var previousQuantities = new List<decimal?>(quantities.Length);

            for (var i = 0; i < dates.Length; i++)
            {
                var date = dates[i];

                if (Quantities.ContainsKey(date))
                {
                    previousQuantities.Add(Quantities[date]);
                    Quantities[date] = quantities[i];
                }
                else
                {
                    previousQuantities.Add(null);
                }
            }

            return previousQuantities.ToArray();
        }

        /// <summary>
        /// The offset is in days and shifts both dates by the same amount. Example: -3 moves the
        /// whole span three days earlier and keeps its length.
        /// </summary>
        public void Move(Guid projectId, Guid scenarioId, int offset)
        {
            if (offset == 0)
                return;

            StartDate = StartDate.AddDays(offset);
            FinishDate = FinishDate.AddDays(offset);

            DomainFacts.Raise(new ActivityMoved(projectId, scenarioId, this, offset));
        }

        public void AddActivity(Guid projectId, Guid scenarioId, Activity activity)
        {
            _activities.Add(activity);
            // The fact lists the added children and passes null for the removed ones.
            DomainFacts.Raise(new ChildActivitiesChanged(projectId, scenarioId, this, new[] { activity }, null));
        }

        public void AddActivities(Guid projectId, Guid scenarioId, Activity[] activities)
        {
            _activities.AddRange(activities);
            // The caller's array is passed to the fact as is.
            DomainFacts.Raise(new ChildActivitiesChanged(projectId, scenarioId, this, activities, null));
        }

        public void RemoveActivity(Guid projectId, Guid scenarioId, Activity activity)
        {
            // List.Remove removes the first matching element; if there is none, nothing is removed
            // but the fact is still raised.
            _activities.Remove(activity);
            DomainFacts.Raise(new ChildActivitiesChanged(projectId, scenarioId, this, null, new[] { activity }));
        }

        public void RemoveActivities(Guid projectId, Guid scenarioId, Activity[] activities)
        {
            foreach (var activity in activities)
                _activities.Remove(activity);

            // The fact lists every requested child, including any that were not found.
            DomainFacts.Raise(new ChildActivitiesChanged(projectId, scenarioId, this, null, activities));
        }

        /// <summary>
        /// Both defaults are read from DateTime.Today on each access; the finish falls one day
        /// after the start, which meets SetFinishDate's one-day minimum.
        /// </summary>
        internal static DateTime DefaultStartDate => DateTime.Today;
        internal static DateTime DefaultFinishDate => DateTime.Today.AddDays(1);
    }
}
