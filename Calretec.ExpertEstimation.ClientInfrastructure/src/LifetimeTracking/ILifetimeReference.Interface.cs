/*
 * Pairs a Guid id with an Autofac ILifetimeScope; ILifetimeTracker adds, removes and checks these
 * references.
 */
using System;
using Autofac;

namespace Calretec.ExpertEstimation.ClientInfrastructure.LifetimeTracking
{
    public interface ILifetimeReference
    {
        Guid Id { get; }
        ILifetimeScope LifetimeScope { get; }
    }
}
