/*
 * Fact for a change to a base resource's quoted-rate flag. It keeps the flag's value from before
 * the change.
 */
using Calretec.ExpertEstimation.Interfaces;
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.Resources
{
    public class BaseResourceIsQuotedRateChanged : ProjectRelatedFact
    {
        public BaseResourceIsQuotedRateChanged(Guid projectId, IBaseResource baseResource, bool previousValue) : base(projectId)
        {
            BaseResource = baseResource;
            PreviousValue = previousValue;
        }

        /// <summary>
        /// Both setters are private, and in the shown code only the constructor assigns them.
        /// </summary>
        public IBaseResource BaseResource { get; private set; }
        public bool PreviousValue { get; private set; }
    }
}
