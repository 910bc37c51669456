/*
 * Builds a lookup from each privilege's Name to the Id and DisplayName in its
 * PrivilegeMetaDataAttribute. It does this by scanning the assembly that declares IApiPrivilege
 * for concrete classes implementing it and creating one instance of each. The getters then read
 * only that lookup and the Id array taken from it.
 */
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Calretec.ExpertEstimation.Domain.Security
{
    public class ApiPrivileges
    {
        private readonly IDictionary<string, (Guid Id, string DisplayName)> _privilegeLookup;
        private readonly Guid[] _privilegeIds;

        public ApiPrivileges()
        {
            // Each kept type is created with Activator.CreateInstance, so it needs a parameterless
            // constructor or construction throws.
            var privilegeTypes = typeof(IApiPrivilege).Assembly.GetTypes()
                .Where(t => typeof(IApiPrivilege).IsAssignableFrom(t) && t.IsClass && !t.IsAbstract)
                .ToList();

            _privilegeLookup = new Dictionary<string, (Guid Id, string DisplayName)>();
            foreach (var item in privilegeTypes)
            {
                var privilegeMetaData = item.GetCustomAttribute<PrivilegeMetaDataAttribute>();
                var privilege = Activator.CreateInstance(item) as IApiPrivilege;
                if (privilege == null || string.IsNullOrWhiteSpace(privilege.Name))
                {
                    throw new ExpertEstimationException($"Api Endpoint privilege {item.Name} has no Name defined.");
                }

                // Dictionary.Add throws on a repeated Name, so two privilege classes returning the
                // same Name stop construction.
                _privilegeLookup.Add(privilege.Name, (privilegeMetaData.Id, privilegeMetaData.DisplayName));
            }

            _privilegeIds = _privilegeLookup.Select(p => p.Value.Id).ToArray();
        }

        /// <summary>
        /// Both getters use the dictionary indexer, so a name with no privilege class throws
        /// KeyNotFoundException.
        /// </summary>
        public string GetDisplayName(string endpointName)
        {
            return _privilegeLookup[endpointName].DisplayName;
        }

        public Guid GetId(string endpointName)
        {
            return _privilegeLookup[endpointName].Id;
        }

        /// <summary>
        /// Returns the array built in the constructor, not a copy.
        /// </summary>
        public Guid[] GetPrivileges()
        {
            return _privilegeIds;
        }
    }
}
