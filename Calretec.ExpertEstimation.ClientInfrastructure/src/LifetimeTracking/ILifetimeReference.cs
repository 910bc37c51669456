/*
 * Pairs an Autofac lifetime scope with a Guid that identifies it to a tracker. A new Guid is made
 * on construction, but Id stays writable.
 */
using System;
using Autofac;

namespace Calretec.ExpertEstimation.ClientInfrastructure.LifetimeTracking
{
    public interface ILifetimeReference
    {
        Guid Id { get; set; }
        ILifetimeScope LifetimeScope { get; }
    }

    public class LifetimeReference : ILifetimeReference
    {
        public LifetimeReference(ILifetimeScope lifetimeScope)
        {
            LifetimeScope = lifetimeScope;
            Id = Guid.NewGuid();
        }

        public Guid Id { get; set; }
        public ILifetimeScope LifetimeScope { get; }
    }
}
