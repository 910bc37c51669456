/*
 * Calculates resources newly created in a project, each mapped to a last changed time; importing
 * defaults to false.
 */
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Resource
{
    public interface IPastedResourceCalculator
    {
        void CalculatePastedResources(Guid projectId, IDictionary<IResource, DateTimeOffset> createdResourceWithRateLastChanged, bool importingResources = false);
    }
}
