/*
 * Exception for clashing names among incoming metrics. It takes a HashSet, and the names are
 * quoted and comma-joined like the existing-name variant, in the set's enumeration order.
 */
using Calretec.ExpertEstimation.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Exceptions.Metrics
{
    public class IncomingMetricNameConflictException : Exception
    {
        private const string MessageFormat = "New Metric names must be unique. (Conflicts: {0})";
        public IncomingMetricNameConflictException(HashSet<string> conflictingMetricNames)
            : base(MessageFormat.FormatWith(string.Join(",", conflictingMetricNames.Select(name => $"'{name}'")))) { }
    }
}
