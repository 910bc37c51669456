/*
 * Exception thrown when a new metric's Guid already belongs to an existing metric. The conflicting
 * id fills {0} of the message.
 */
using Calretec.ExpertEstimation.Extensions;
using System;

namespace Calretec.ExpertEstimation.Exceptions.Metrics
{
    public class MetricIdAlreadyExistsException : Exception
    {
        private const string MessageFormat = "Error adding new Metric, Metric with Id {0} exists";
        public MetricIdAlreadyExistsException(Guid conflictingId)
            : base(MessageFormat.FormatWith(conflictingId)) { }
    }
}
