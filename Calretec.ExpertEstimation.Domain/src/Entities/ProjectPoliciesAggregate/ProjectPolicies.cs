/*
 * Keeps the policies attached to one project, identified by PolicyDefinitionId. AddPolicy ignores
 * a policy whose definition id is already present and raises ProjectPolicyCreated only when a
 * policy is actually added. RemovePolicy drops the first match by definition id and raises no
 * fact.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.ProjectResultsAggregate;
using Calretec.ExpertEstimation.Domain.Facts.ProjectPolicies;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Entities.ProjectPoliciesAggregate;

[ProtoContract(Surrogate = typeof(ProjectPoliciesSurrogate))]
public class ProjectPolicies : OneToOneAggregateOfAProject
{
    private readonly List<IProjectPolicy> _policies;

    public ProjectPolicies()
    {
        _policies = new List<IProjectPolicy>();
    }

    public ProjectPolicies(Guid projectId)
        : base(projectId)
    {
        _policies = new List<IProjectPolicy>();
    }

    /// <summary>
    /// Chaining to this(projectId) creates the list before AddRange runs. Entries loaded here are
    /// not checked for duplicate definition ids.
    /// </summary>
    [JsonConstructor]
    public ProjectPolicies(Guid projectId, List<IProjectPolicy> projectPolicies)
        : this(projectId)
    {
        if (projectPolicies != null)
        {
            _policies.AddRange(projectPolicies);
        }
    }

    public IEnumerable<IProjectPolicy> Policies => _policies;

    public void AddPolicy(IProjectPolicy policy)
    {
        if (_policies.Any(p => p.PolicyDefinitionId == policy.PolicyDefinitionId))
        {
            return;
        }

        _policies.Add(policy);

        DomainFacts.Raise(new ProjectPolicyCreated(Id, policy.PolicyDefinitionId));
    }

    public void RemovePolicy(IProjectPolicy policy)
    {
        // When nothing matches, policyToDelete is null and Remove returns false, leaving the list
        // unchanged.
        var policyToDelete = _policies.FirstOrDefault(i => i.PolicyDefinitionId == policy.PolicyDefinitionId);
        _policies.Remove(policyToDelete);
    }
}
