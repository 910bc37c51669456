/*
 * Returns the domain's loaded assemblies whose full name contains CalretecAssembly.Identifier and
 * doesn't start with CalretecAssembly.ExcludeStartingWith. DependencyInspector uses this filter to
 * find the types it checks.
 */
using System;
using System.Linq;
using System.Reflection;
using Calretec.ProductSelector.UI.Engine;

namespace Calretec.ProductSelector.UI.Extensions
{
    public static class AppDomainExtensions
    {
        public static Assembly[] GetProductAssemblies(this AppDomain domain)
        {
            return domain
                .GetAssemblies()
                .Where(a =>
                    !a.FullName.StartsWith(CalretecAssembly.ExcludeStartingWith) &&
                    a.FullName.Contains(CalretecAssembly.Identifier))
                .ToArray();
        }
    }
}
