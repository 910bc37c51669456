/*
 * Carries a policy definition id and name that only the constructor sets. ProjectPolicies compares
 * policies by PolicyDefinitionId alone when deciding whether one is already present.
 */
using System;
using Newtonsoft.Json;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Entities.ProjectPoliciesAggregate;

[ProtoContract(Surrogate = typeof(ProjectPolicySurrogate))]
public class ProjectPolicy : IProjectPolicy
{
    public ProjectPolicy()
    {
    }

    [JsonConstructor]
    public ProjectPolicy(Guid policyDefinitionId, string policyName)
    {
        PolicyDefinitionId = policyDefinitionId;
        PolicyName = policyName;
    }

    public Guid PolicyDefinitionId { get; private set; }
    public string PolicyName { get; private set; }
}
