/*
 * Copies a donor security node's inheritance flag and group privileges onto another node,
 * replacing whatever groups and privileges that node had.
 */
namespace Calretec.ExpertEstimation.Domain.Extensions
{
    using Calretec.ExpertEstimation.Domain.Entities.SecurityConfigurationAggregate;
    using Calretec.ExpertEstimation.Security;
    using System;
    using System.Linq;

    public static class NodeSecurityConfigurationExtensions
    {
        public static void CloneFrom(this NodeSecurityConfiguration node, NodeSecurityConfiguration donorNode)
        {
            if (node == null)
            {
                throw new ArgumentNullException(nameof(node), "Source security node is null");
            }

            if (donorNode == null)
            {
                throw new ArgumentNullException(nameof(donorNode), "Donor security node is null");
            }

            node.SetIsInherited(donorNode.IsInherited);

            // Clearing first means groups present only on the target do not survive the copy.
            node.ClearGroupsAndPrivileges();

            var privilegeTypesById = Privilege.PrivilegeTypes;

            if (node.IsContainerNode)
            {
                foreach (var groupPrivilege in donorNode.GroupPrivileges)
                {
                    node.SetGroupPrivileges(groupPrivilege.Key, groupPrivilege.Value.ToArray());
                }
            }
            else
            {
                // Non-container nodes keep only privilege ids listed in Privilege.PrivilegeTypes
                // whose type is not FolderPrivilege or derived from it, and unknown ids are
                // dropped. A group whose privileges are all filtered out is still set, with an
                // empty array.
                foreach (var groupPrivilege in donorNode.GroupPrivileges)
                {
                    node.SetGroupPrivileges(groupPrivilege.Key, groupPrivilege.Value.Where(p => privilegeTypesById.ContainsKey(p) && !typeof(FolderPrivilege).IsAssignableFrom(privilegeTypesById[p])).ToArray());
                }
            }
        }
    }
}
