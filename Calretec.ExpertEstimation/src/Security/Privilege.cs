/*
 * Builds id-to-type tables for the server, project and folder privilege kinds by scanning, through
 * reflection, the assembly that holds Privilege. Each kind's table is built once, on first access,
 * and then reused. PrivilegeTypes merges all three into a new dictionary on every read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Security
{
    public abstract class Privilege
    {
        #region Static Fields
        /// <summary>
        /// Lazy delays the assembly scan until first use. In its default thread-safety mode only
        /// one thread runs the scan, and any exception the scan throws is cached and rethrown on
        /// later reads.
        /// </summary>
        private static readonly Lazy<IDictionary<Guid, Type>> _serverPrivilegeTypes =
            new Lazy<IDictionary<Guid, Type>>(() => DiscoverPrivilegeTypes(typeof(ServerPrivilege)));

        private static readonly Lazy<IDictionary<Guid, Type>> _projectPrivilegeTypes =
            new Lazy<IDictionary<Guid, Type>>(() => DiscoverPrivilegeTypes(typeof(ProjectPrivilege)));

        private static readonly Lazy<IDictionary<Guid, Type>> _folderPrivilegeTypes =
            new Lazy<IDictionary<Guid, Type>>(() => DiscoverPrivilegeTypes(typeof(FolderPrivilege)));
        #endregion

        #region Static Properties
        /// <summary>
        /// Keys are unique within each table but not checked across kinds, so a GUID shared between
        /// two kinds makes ToDictionary throw ArgumentException here.
        /// </summary>
        public static IDictionary<Guid, Type> PrivilegeTypes =>
            _serverPrivilegeTypes.Value.Concat(_projectPrivilegeTypes.Value)
                .Concat(_folderPrivilegeTypes.Value).ToDictionary(kvp => kvp.Key, kvp => kvp.Value);

        public static IDictionary<Guid, Type> ServerPrivilegeTypes => _serverPrivilegeTypes.Value;

        public static IDictionary<Guid, Type> ProjectPrivilegeTypes => _projectPrivilegeTypes.Value;

        public static IDictionary<Guid, Type> FolderPrivilegeTypes => _folderPrivilegeTypes.Value; 
        #endregion

        #region Static Methods
        private static IDictionary<Guid, Type> DiscoverPrivilegeTypes(Type baseType)
        {
            // The base type passes IsAssignableFrom and is removed by Except. Two types with the
            // same GetPrivilegeId result make ToDictionary throw.
            return typeof (Privilege).Assembly
                .GetTypes()
                .Where(baseType.IsAssignableFrom)
                .Except(new[] {baseType})
                .ToDictionary(t => t.GetPrivilegeId(), t => t);
        } 
        #endregion
    }
}
