/*
 * Carries a base resource and its previous supplier string; the new supplier is not stored
 * separately and must be read from the resource itself.
 */
using System;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.Resources
{
    public class BaseResourceSupplierChanged : ProjectRelatedFact
    {
        public BaseResourceSupplierChanged(Guid projectId, IBaseResource baseResource, string previousValue) : base(projectId)
        {
            BaseResource = baseResource;
            PreviousValue = previousValue;
        }

        public IBaseResource BaseResource { get; set; }
        public string PreviousValue { get; set; }
    }
}
