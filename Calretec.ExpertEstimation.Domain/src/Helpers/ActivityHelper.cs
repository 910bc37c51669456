using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Models.Common;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Utils;

namespace Calretec.ExpertEstimation.Domain.Helpers
{
    /// <summary>
    /// Class contains methods for use when working with <see cref="Entities.ProjectAggregate.Project"/> and <see cref="Entities.DivisionAggregate.Division"/>.
    /// </summary>
    static class ActivityHelper
    {
        /// <summary>
        /// Numbers every activity in the scenario from 1 in depth-first order, each parent before
        /// its children.
        /// </summary>
        public static void ResequenceActivityNumbers(Guid projectId, ICashFlowScenario scenario)
        {
            var i = 1;
            ResequenceActivityNumbers(projectId, scenario.Id, scenario.Activities, ref i);
        }

        private static void ResequenceActivityNumbers(Guid projectId, Guid scenarioId, IEnumerable<IActivity> activities, ref int activityNumber)
        {
            // Siblings are ordered by name, and the shared counter continues through each subtree;
            // for example A(with child A1), B gives A=1, A1=2, B=3.
            foreach (var activity in activities.OrderBy(a => a.Name).ToArray())
            {
                activity.SetActivityNumber(projectId, scenarioId, activityNumber++);

                if (activity.Activities.Any())
                {
                    ResequenceActivityNumbers(projectId, scenarioId, activity.Activities, ref activityNumber);
                }
            }
        }

        ///<summary>
        ///Iterate through the items, checking ids, then search children if no matches are found
        ///</summary>
        internal static IActivity FindActivity(Guid id, IEnumerable<IActivity> activities)
        {
            // Depth-first search that returns the first activity with the id, or null when none
            // matches.
            foreach (var activity in activities)
            {
                if (activity.Id == id)
                {
                    return activity;
                }

                var matchingChild = FindActivity(id, activity.Activities);

                if (matchingChild != null)
                {
                    return matchingChild;
                }
            }

            // We didn't find a matching activity.
            return null;
        }

        ///<summary>
        ///Loop through the activities of a activity haver, take any with children and check to see if it contains our item
        ///then, if there are children, pass to self
        ///Expected to be external called on project and divisions
        ///</summary>
        internal static IHaveActivities FindParent(IActivity child, IHaveActivities activityHaver)
        {
            // Returns the activity that directly contains the child, or null if the child is
            // top-level or absent. Only activities with children are searched, and matching uses
            // entity equality.
            foreach (var activity in activityHaver.Activities)
            {
                //Check if it has children
                if (!activity.Activities.None())
                {
                    //Check if it contains the child
                    if (activity.Activities.Contains(child, new EntityEqualityComparer<IActivity>()))
                    {
                        return activity;
                    }

                    var matchingParent = FindParent(child, activity);

                    if (matchingParent != null)
                    {
                        return matchingParent;
                    }
                }

            }

            return null;
        }

        /// <summary>
        /// Shifts every activity numbered at or above startAtNumber by offset, then rewrites
        /// predecessor strings that pointed at the old numbers.
        /// </summary>
        internal static void OffsetActivityNumbers(this ICashFlowScenario scenario, Guid projectId, int startAtNumber, int offset)
        {
            var allActivities = scenario.Flatten();

            var activitiesToOffset = allActivities
               .Where(a => a.ActivityNumber >= startAtNumber)
               .OrderBy(a => a.ActivityNumber)
               .ToArray();

            // Old numbers are captured before the shift, so predecessors are matched against
            // pre-offset values; for example with offset 2 an activity numbered 5 becomes 7 and
            // "5FS" becomes "7FS".
            var originalNumbers = activitiesToOffset
               .Select(a => a.ActivityNumber)
               .ToArray();

            foreach (var activity in activitiesToOffset)
            {
                activity.SetActivityNumber(projectId, scenario.Id, activity.ActivityNumber + offset);
            }

            foreach (var activity in allActivities)
            {
                var updatedPredecessors = new List<string>();

                var anythingChanged = false;

                foreach (var predecessorString in activity.Predecessors)
                {
                    // Each predecessor must be non-blank and parse, otherwise this throws or
                    // dereferences null.
                    var predecessor = ParsePredecessor(predecessorString);

                    if (originalNumbers.Contains(predecessor.ActivityNumber))
                    {
                        predecessor.ActivityNumber += offset;
                        updatedPredecessors.Add(predecessor.ToString());
                        anythingChanged = true;
                    }
                    else
                    {
                        updatedPredecessors.Add(predecessorString);
                    }

                }

                // Predecessors are written back only when at least one changed, to avoid redundant
                // updates.
                if (anythingChanged)
                {
                    activity.SetPredecessors(projectId, scenario.Id, updatedPredecessors.ToArray());
                }
            }
        }

        /// <summary>
        /// Only renumbers within the activity's own subtree and does not update predecessors,
        /// unlike the scenario overload.
        /// </summary>
        internal static void OffsetActivityNumbers(this IActivity activity, Guid scenarioId, Guid projectId, int startAtNumber, int offset)
        {
            var allActivities = activity.Flatten();

            var activitiesToOffset = allActivities
                .Where(a => a.ActivityNumber >= startAtNumber)
                .OrderBy(a => a.ActivityNumber)
                .ToArray();

            foreach (var activityToOffset in activitiesToOffset)
            {
                activityToOffset.SetActivityNumber(projectId, scenarioId, activityToOffset.ActivityNumber + offset);
            }
        }


        /// <summary>
        /// Appends activities in depth-first order, each parent before its children.
        /// </summary>
        internal static void FlattenTree(this IHaveActivities activityHaver, ICollection<IActivity> results)
        {
            foreach (var activity in activityHaver.Activities)
            {
                results.Add(activity);

                // If the current activity has any sub-activities, loop through them and 
                // add them to the tree.
                if (activity.Activities.Any())
                {
                    FlattenTree(activity, results);
                }
            }
        }

        /// <summary>
        /// Standard items always qualify; assemblies qualify only when they have a quantity; every
        /// other mode is rejected.
        /// </summary>
        internal static bool CanCostScheduleItemBeAnActivity(ICostScheduleItem item)
        {
            if (item.Mode != CostScheduleItemMode.Standard)
            {
                // Assemblies that fit in the "left over from Empower Cost" (LOEC) scenario cannot easily be 
                // transformed into activities.
                if (item.Mode == CostScheduleItemMode.Formula)
                {
                    // As an exception to this, we keep jimmyjacks. They may have quantities set on the managed defines, but
                    // *most* people edit quantities on the work page.

                    return item.Quantity.HasValue;
                }

                return false;
            }

            return true;
        }

        internal static Predecessor ParsePredecessor(string precedessorString)
        {
            // Blank input throws, while non-blank input that fails the pattern returns null.
            if (string.IsNullOrWhiteSpace(precedessorString))
            {
                throw new ArgumentException("Predecessor string cannot be null or empty");
            }

            // Accepts digits followed by exactly two letters from s or f in either case, for
            // example "12FS" or "3ss".
            var match = Regex.Match(precedessorString, @"^(?<Task>\d+)(?<Relationship>[sSfF]{2})$");

            if (match.Success)
            {
                var number = Convert.ToInt32(match.Groups["Task"].Value);
                var pairing = match.Groups["Relationship"].Value;

                return new Predecessor(number, pairing);
            }

            return null;
        }

    }
}
