/*
 * Defines the per-resource outcome of rate escalation and the resolver that builds it from
 * resources, their folders and per-node escalation options.
 */
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.CalculationContexts
{
    public interface IResourceEscalationValues
    {
        Guid ResourceId { get; }
        decimal InitialBaseRate { get; }
        /// <summary>
        /// Keyed by date, so one resource can carry several rate changes over time alongside its
        /// single InitialBaseRate.
        /// </summary>
        IDictionary<DateTime, decimal> EscalatedRateChangesByDate { get; }
    }

    public interface IEscalatedResourceRateResolver
    {
        /// <summary>
        /// Returns a read-only map keyed by resource id, and takes folders and escalation options
        /// as id-keyed dictionaries.
        /// </summary>
        IReadOnlyDictionary<Guid, IResourceEscalationValues> ResolveResourcesWithEsclatedRates(
            IEnumerable<IUpdatableResource> resources,
            Dictionary<Guid, IUpdatableResourceFolder> foldersById,
            Dictionary<Guid, ICashFlowScenarioResourceNodeEscalationOptions> nodeEscOptionsById);
    }
}
