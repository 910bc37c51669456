/*
 * Picks out the resource policy definitions enabled for a project by matching each definition's
 * PolicyDefinitionAttribute Id against the project's policy ids, then runs them against an object.
 * Policies that fail are grouped by the property they concern, and each property maps to the list
 * of failure texts.
 */
using Calretec.ExpertEstimation.Attributes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Calretec.ExpertEstimation.Policies
{
    public class ResourcePolicyValidator : IResourcePolicyValidator
    {
        public delegate ResourcePolicyValidator Factory(System.Collections.Generic.IEnumerable<Guid> projectPolicyIds);

        #region Fields

        private readonly System.Collections.Generic.IEnumerable<IResourcePolicyDefinition> _projectPolicies;


        #endregion

        #region Constructors

        public ResourcePolicyValidator(
            System.Collections.Generic.IEnumerable<IResourcePolicyDefinition> policyDefinitions,
            System.Collections.Generic.IEnumerable<Guid> projectPolicyIds)
        {
            // Definitions without the attribute are filtered out first, because reading Id from a
            // null attribute would throw. ToArray fixes the selection here, so projectPolicyIds is
            // read only during construction and later changes to it have no effect.
            _projectPolicies = policyDefinitions.Where(p => p.GetType().GetCustomAttribute<PolicyDefinitionAttribute>() != null)
                .Where(p => projectPolicyIds.Contains(p.GetType().GetCustomAttribute<PolicyDefinitionAttribute>().Id))
                .ToArray();
        }

        #endregion

        /// <summary>
        /// Returns an empty dictionary when every policy passes. Example: if two failing policies
        /// both have PropertyName "Name", the result is {"Name": [first Definition, second
        /// Definition]}, in the order the definitions were supplied. Exceptions thrown by
        /// PassesPolicy propagate to the caller.
        /// </summary>
        public Dictionary<string, IList<string>> ValidatePolicies(object objectToValidate)
        {
            var validationResults = new Dictionary<string, System.Collections.Generic.IList<string>>();

            foreach (var policyDefinition in _projectPolicies
                .Where(policy => !policy.PassesPolicy(objectToValidate)))
            {
                if (validationResults.ContainsKey(policyDefinition.PropertyName))
                {
                    validationResults[policyDefinition.PropertyName].Add(policyDefinition.Definition);
                }
                else
                {
                    validationResults[policyDefinition.PropertyName] = new List<string> { policyDefinition.Definition };
                }
            }

            return validationResults;
        }

    }
}
