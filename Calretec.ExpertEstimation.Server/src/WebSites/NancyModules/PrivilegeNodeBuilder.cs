/*
 * Builds a tree of privilege groups from a flat list of privileges whose namespaces are
 * dot-separated paths, marking which ones are granted. ResolveRootPrivilegeNode recurses once per
 * namespace segment, and each node is marked granted through AreAllSubPrivilegesGranted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Dtos.SecurityConfiguration;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Server.WebSites.Models;

namespace Calretec.ExpertEstimation.Server.WebSites.NancyModules
{
    public static class PrivilegeNodeBuilder
    {
        public static GroupPrivilegeNodeModel ResolveRootPrivilegeNode(IEnumerable<PrivilegeDto> privileges, HashSet<System.Guid> grantedPrivileges, string currentNamespace = "")
        {
            // A node's display name is the last segment of its namespace, so "Admin.Users" becomes
            // "Users"; the root node gets "".
            var name = string.IsNullOrWhiteSpace(currentNamespace) ? "" : currentNamespace.Split('.').Last();
            var subPrivileges = privileges.Where(p => p.Namespace == currentNamespace).Select(p => new GroupPrivilegeModel
            {
                Id = p.Id,
                Name = p.Name,
                Namespace = p.Namespace,
                Granted = grantedPrivileges.Contains(p.Id)
            }).OrderBy(p => p.Name).ToArray();

            // The trailing dot keeps "Admin" from matching "Administration"; at the root the
            // prefix is empty, so every namespace matches.
            var prefixMatch = currentNamespace.IsNullOrWhiteSpace() ? "" : $"{currentNamespace}.";

            // Gives one entry per immediate child segment: under prefix "Admin.", the namespaces
            // "Admin.Users" and "Admin.Users.Edit" both yield "Users". Blank namespaces are
            // skipped, since they belong to the root itself.
            var childNameSpaces = privileges.Select(p => p.Namespace)
                .Where(n => n.IsNotNullOrWhiteSpace() && n.StartsWith(prefixMatch))
                .Select(n => n.Substring(prefixMatch.Length).Split('.').First())
                .Distinct()
                .OrderBy(n => n)
                .ToArray();

            // Each recursive call gets only the privileges under the current prefix, so the list
            // shrinks at each level.
            var allSubNamespacePrivileges = privileges.Where(p => p.Namespace.StartsWith(prefixMatch)).ToArray();
            var children = childNameSpaces.Select(n => ResolveRootPrivilegeNode(allSubNamespacePrivileges, grantedPrivileges, $"{prefixMatch}{n}")).ToArray();

            return new GroupPrivilegeNodeModel()
            {
                Name = name,
                RootNode = string.IsNullOrWhiteSpace(currentNamespace),
                Granted = AreAllSubPrivilegesGranted(subPrivileges, children),
                Privileges = subPrivileges.ToArray(),
                Children = children.ToArray()
            };
        }

        // ReSharper disable PossibleMultipleEnumeration
        private static bool AreAllSubPrivilegesGranted(IEnumerable<GroupPrivilegeModel> privileges,
            IEnumerable<GroupPrivilegeNodeModel> childNodes)
        {
            // All is true for an empty set, so a node with no privileges and no children counts as
            // granted.
            var result = privileges.All(p => p.Granted);
            var allChildrenGranted = true;
            foreach (var childNode in childNodes)
            {
                if (!AreAllSubPrivilegesGranted(childNode.Privileges, childNode.Children))
                {
                    allChildrenGranted = false;
                }
            }

            return result && allChildrenGranted;
        }
        // ReSharper restore PossibleMultipleEnumeration
    }
}
