/*
 * Static service locator around one Autofac container. LetThereBeIoC must run first: it registers
 * an assembly's modules and all its IStartable types as singletons and builds the container.
 * BeginNewTrackedLifetimeScope creates child scopes whose lifetime reference is registered with
 * the tracker until the scope ends.
 */
using Autofac;
using Autofac.Builder;
using Calretec.ExpertEstimation.ClientInfrastructure.LifetimeTracking;
using System;
using System.Reflection;

namespace Calretec.ExpertEstimation.ClientInfrastructure
{
    /// <summary>
    /// Simple static service locator using composition-friendly topography.
    /// </summary>
    public static class IoC
    {
        /// <summary>
        /// Null until LetThereBeIoC has run.
        /// </summary>
        public static IContainer Container { get; private set; }

        public static void LetThereBeIoC(Assembly coreAssembly, ContainerBuildOptions options = ContainerBuildOptions.None)
        {
            var builder = new ContainerBuilder();
            builder.RegisterAssemblyModules(coreAssembly);
            // Each IStartable type is exposed under all its interfaces as one shared instance.
            builder.RegisterAssemblyTypes(coreAssembly).AssignableTo<IStartable>().AsImplementedInterfaces().SingleInstance();

            Container = builder.Build(options);
        }

        public static ILifetimeScope BeginNewTrackedLifetimeScope(ILifetimeScope parentScope)
        {
            if (parentScope is null)
            {
                throw new InvalidOperationException("Current workspace has no lifetime scope set.");
            }

            var newLifetimeScope = parentScope.BeginLifetimeScope();

            // Resolved from the new scope, so the reference belongs to that child scope.
            var newReference = newLifetimeScope.Resolve<ILifetimeReference>();
            var tracker = Container.Resolve<ILifetimeTracker>();

            tracker.AddReference(newReference);
            // Removes the reference when the scope is disposed, keeping the tracker in step with
            // live scopes.
            newLifetimeScope.CurrentScopeEnding += (sender, args) =>
            {
                tracker.RemoveReference(newReference);
            };

            return newLifetimeScope;
        }
    }
}
