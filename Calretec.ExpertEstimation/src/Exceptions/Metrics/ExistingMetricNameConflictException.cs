/*
 * Exception naming metric names that are already in use. Each name is wrapped in single quotes and
 * joined with commas and no spaces, so ("A", "B") gives "(Conflicts: 'A','B')"; with no names the
 * list is empty.
 */
using Calretec.ExpertEstimation.Extensions;
using System;
using System.Linq;

namespace Calretec.ExpertEstimation.Exceptions.Metrics
{
    public class ExistingMetricNameConflictException : Exception
    {
        private const string MessageFormat = "Cannot add Metric(s) as the name(s) is/are already in use. (Conflicts: {0})";
        public ExistingMetricNameConflictException(params string[] conflictingMetricNames)
            : base(MessageFormat.FormatWith(string.Join(",", conflictingMetricNames.Select(name => $"'{name}'")))) { }
    }
}
