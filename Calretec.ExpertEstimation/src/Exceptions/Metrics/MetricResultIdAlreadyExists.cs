/*
 * Exception thrown when a new calculated metric result reuses an existing Guid. The conflicting id
 * fills {0} of the message.
 */
using Calretec.ExpertEstimation.Extensions;
using System;

namespace Calretec.ExpertEstimation.Exceptions.Metrics
{
    public class MetricResultIdAlreadyExists : Exception
    {
        private const string MessageFormat = "Error adding new Metric Calculated Result, Metric with Id {0} exists";
        public MetricResultIdAlreadyExists(Guid conflictingId)
            : base(MessageFormat.FormatWith(conflictingId)) { }
    }
}
