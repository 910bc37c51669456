/*
 * Finds every installation dependency declared in the product assemblies at a location and asks
 * each one whether it needs installing. CheckAll runs CheckInstallationDependencies inside a
 * separate AppDomain through Sandbox, which first loads the location's matching executables there.
 * It then copies the returned results into fresh local objects with ProcessRemoteDependencies
 * before that domain is unloaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Calretec.ProductSelector.InstallerContracts;
using Calretec.ProductSelector.UI.Extensions;

namespace Calretec.ProductSelector.UI.Engine
{
    [Serializable]
    public class DependencyInspector : MarshalByRefObject, IDependencyInspector
    {
        public DependencyCheckResult[] CheckAll(string location)
        {
            var customSandbox = new Sandbox<DependencyCheckResult[], List<DependencyCheckResult>>();

            var results = customSandbox.Execute(location, CheckInstallationDependencies, ProcessRemoteDependencies);

            return results;
        }
        private static List<DependencyCheckResult> CheckInstallationDependencies()
        {
            var results = new List<DependencyCheckResult>();
            var dependencyType = typeof(IInstallationDependency);

            // This runs inside the sandbox domain, so CurrentDomain here is the sandbox, and the
            // assemblies it loaded from the location are included.
            var assemblies = AppDomain.CurrentDomain.GetProductAssemblies();
            foreach (var assembly in assemblies)
            {
                // Instances are created by type name inside this domain. Ordering by
                // InstallationIndex applies within one assembly only, and assemblies keep their
                // GetAssemblies order, so the results come out grouped by assembly.
                var currentResults = assembly
                    .GetExportedTypes()
                    .Where(t => t.IsClass && dependencyType.IsAssignableFrom(t))
                    .Select(type => AppDomain.CurrentDomain.CreateInstanceAndUnwrap(assembly.FullName, type.FullName) as IInstallationDependency)
                    .OrderBy(d => d.InstallationIndex)
                    .Select(dependency => dependency.RequiresInstallation())
                    .ToList();

                results.AddRange(currentResults);
            }

            return results;
        }
        private static DependencyCheckResult[] ProcessRemoteDependencies(List<DependencyCheckResult> remoteDependencies)
        {
            //Workaround for passing MarshalByReferenceObjects to another domain (like DependencyCheckResult).
            //Because the object needs to be serializable to be transferred between domains, instead of transferring values between
            //domains,create a clone of each object locally and set the properties of the clone to the values we need.

            var dependencies = new List<DependencyCheckResult>();
            foreach (var remoteDependency in remoteDependencies)
            {
                // CopyFrom fills an object created in this domain with the values of the remote
                // one.
                var newDependency = new DependencyCheckResult();
                newDependency.CopyFrom(remoteDependency);
                dependencies.Add(newDependency);
            }

            return dependencies.ToArray();
        }

    }
}
