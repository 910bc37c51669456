/*
 * Walks an activity tree depth first and derives an activity's overall start and finish dates from
 * its descendants, or from itself when it has none.
 */
using System;

using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Extensions
{
    public static class CashFlowExtensions
    {
        /// <summary>
        /// Lazily yields each activity before its sub-activities, recursing through Activities, so
        /// the whole tree comes out in pre-order.
        /// </summary>
        [ItemNotNull]
        public static IEnumerable<IActivity> FlattenActivities(this IEnumerable<IActivity> activities)
        {
            foreach (var activity in activities)
            {
                yield return activity;

                foreach (var subActivity in activity.Activities.FlattenActivities())
                {
                    yield return subActivity;
                }
            }
        }

        /// <summary>
        /// When sub-activities exist, the activity's own dates are ignored; DefaultIfEmpty keeps
        /// Min from throwing on a leaf.
        /// </summary>
        [Pure]
        public static DateTime GetStartDate(this IActivity activity) =>
            activity.Activities
                .FlattenActivities()
                .DefaultIfEmpty(activity)
                .Select(a => a.StartDate.SnapToDate())
                .Min();

        /// <summary>
        /// Subtracting one tick makes each candidate the last instant before its snapped finish
        /// date.
        /// </summary>
        [Pure]
        public static DateTime GetFinishDate(this IActivity activity) =>
            activity.Activities
                .FlattenActivities()
                .DefaultIfEmpty(activity)
                .Select(a => a.FinishDate.SnapToDate().AddTicks(-1))
                .Max();
    }
}
