/*
 * Converts a project's full set of cash flow scenarios, with the project id and a version number,
 * between the domain CashFlowScenarios and this protobuf-net contract. Each scenario is converted
 * through CashFlowScenarioSurrogate's casts, and null maps to null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowScenarioAggregate;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class CashFlowScenariosSurrogate
    {
        [ProtoMember(1)]
        public Guid ProjectId { get; }

        [ProtoMember(2)]
        public List<CashFlowScenarioSurrogate> Scenarios { get; }

        [ProtoMember(3)]
        public int Version { get; }

        public CashFlowScenariosSurrogate()
        {
            Scenarios = new List<CashFlowScenarioSurrogate>();
        }

        public CashFlowScenariosSurrogate(
            Guid projectId,
            List<CashFlowScenarioSurrogate> scenarios,
            int version)
        {
            ProjectId = projectId;
            Scenarios = scenarios;
            Version = version;
        }

        public static implicit operator CashFlowScenariosSurrogate(CashFlowScenarios value)
        {
            // The domain object's Id is the project id, stored here as ProjectId.
            return value == null ? null : new CashFlowScenariosSurrogate(
                value.Id,
                value.Scenarios.Select(i => (CashFlowScenarioSurrogate)i).ToList(),
                value.Version);
        }

        public static implicit operator CashFlowScenarios(CashFlowScenariosSurrogate value)
        {
            // Version is not a constructor argument, so it is set in the object initializer after
            // construction, overwriting any value the constructor gave it.
            return value == null ? null : new CashFlowScenarios(
                    value.ProjectId,
                    value.Scenarios.Select(i => (CashFlowScenario)i).ToList())
                { Version = value.Version };
        }
    }
}
