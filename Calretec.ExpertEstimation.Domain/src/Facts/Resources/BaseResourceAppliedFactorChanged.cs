/*
 * Fact for a change to a base resource's applied factor. It carries the resource and the decimal
 * factor it had before the change.
 */
using Calretec.ExpertEstimation.Interfaces;
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.Resources
{
    public class BaseResourceAppliedFactorChanged : ProjectRelatedFact
    {
        public BaseResourceAppliedFactorChanged(Guid projectId, IBaseResource baseResource, decimal previousValue) : base(projectId)
        {
            BaseResource = baseResource;
            PreviousValue = previousValue;
        }

        public IBaseResource BaseResource { get; set; }
        /// <summary>
        /// This is the old factor. The new one is not copied into the fact.
        /// </summary>
        public decimal PreviousValue { get; set; }
    }
}
