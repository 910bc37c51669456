/*
 * Carries a base resource and its previous tax impost as a decimal; the new value is not stored
 * separately and must be read from the resource itself.
 */
using System;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.Resources
{
    public class BaseResourceTaxImpostChanged : ProjectRelatedFact
    {
        public BaseResourceTaxImpostChanged(Guid projectId, IBaseResource baseResource, decimal previousValue) : base(projectId)
        {
            BaseResource = baseResource;
            PreviousValue = previousValue;
        }

        public IBaseResource BaseResource { get; set; }
        public decimal PreviousValue { get; set; }
    }
}
