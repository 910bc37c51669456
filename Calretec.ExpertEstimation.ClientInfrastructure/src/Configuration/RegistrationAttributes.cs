using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Configuration
{
    /// <summary>
    /// Marks a class that the container creates anew for every resolve (Autofac InstancePerDependency).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class RegisterTransientAttribute : Attribute
    {
    }

    /// <summary>
    /// Marks a class that a module registers itself, by its interfaces, rather than leaving it to a
    /// convention scan.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class AutofacExplicitAttribute : Attribute
    {
    }
}
