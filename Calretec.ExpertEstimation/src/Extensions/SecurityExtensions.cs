using Calretec.ExpertEstimation.Dtos.SecurityConfiguration;
using Calretec.ExpertEstimation.Security;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Extensions
{
    public static class SecurityExtensions
    {
        /// <summary>
        /// Gets the privilege's id (Guid)
        /// </summary>
        /// <param name="type">Type to get privilege id for</param>
        /// <returns>privilege id</returns>
        public static Guid GetPrivilegeId(this Type type)
        {
            // Guid.Empty stands for a type without the privilege attribute.
            return type.GetCustomAttribute<PrivilegeMetaDataAttribute>()?.Id ?? Guid.Empty;
        }

        /// <summary>
        /// Gets the privilege's DisplayName
        /// </summary>
        /// <param name="type">Type to get the display name for</param>
        /// <returns>The privilege's DisplayName</returns>
        public static string GetPrivilegeDisplayName(this Type type)
        {
            var meta = type.GetCustomAttribute<PrivilegeMetaDataAttribute>();
            // Falls back to the type's own name when no attribute is present.
            return meta == null ? type.Name : meta.DisplayName;
        }

        /// <summary>
        /// Gets the privilege's Scope
        /// </summary>
        /// <param name="type">Type to get the scope for</param>
        /// <returns>The privilege's Scope</returns>
        public static string GetPrivilegeScope(this Type type)
        {
            // The scope is the namespace below the security root, with words split out of each
            // segment.
            var relativeNamespace = type.Namespace.Replace("Calretec.ExpertEstimation.Security", string.Empty).TrimStart('.');
            var items = relativeNamespace.Split('.');
            return string.Join(".", items
                .Select(s => Regex.Replace(Regex.Replace(s, @"(\P{Ll})(\P{Ll}\p{Ll})", "$1 $2"), @"(\p{Ll})(\P{Ll})", "$1 $2"))
                .ToArray());
        }

        /// <summary>
        /// Maps the list of ids to DTO classes
        /// </summary>
        /// <param name="privilegeIds">Privilege ids (Guid) to map</param>
        /// <returns>The DTO representation of the privilege</returns>
        public static PrivilegeDto[] MapPrivilegeDtos(this IEnumerable<Guid> privilegeIds)
        {
            // Each id must be a key of Privilege.PrivilegeTypes; the dictionary indexer throws
            // otherwise.
            return privilegeIds.Select(id => new PrivilegeDto(Privilege.PrivilegeTypes[id])).ToArray();
        }
    }
}
