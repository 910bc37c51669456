/*
 * Finds the aggregate types a project is built from by reflecting over the assembly that declares
 * ICreateAnAggregate, reading the AggregateCreatorAttribute on each concrete creator, and caching
 * the result in a static field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Autofac;
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain;

/// <summary>
///     Contains constants related to the Domain.
/// </summary>
public static class DomainConstants
{
    private static IEnumerable<Type> _aggregatesOfAProject;

    /// <summary>
    ///     Gets the aggregates of a project.
    /// </summary>
    public static IEnumerable<Type> AggregatesOfAProject => GetAggregateTypes();

    private static IEnumerable<Type> GetAggregateTypes()
    {
        // The scan runs again whenever the cached sequence is null or empty, so a scan that finds
        // no attributed creators is repeated on every access.
        if (_aggregatesOfAProject.IsNullOrEmpty())
        {
            var domain = typeof(ICreateAnAggregate).Assembly;
            // Creators without the attribute yield null and are dropped, and ToArray stores a
            // fixed result so callers do not rerun the reflection query.
            _aggregatesOfAProject = domain.GetTypes()
                .Where(t => !t.IsAbstract && t.IsAssignableTo<ICreateAnAggregate>())
                .Select(aggregateCreator => aggregateCreator
                    .GetCustomAttribute<AggregateCreatorAttribute>()?.AggregateType
                ).WithoutNullElements()
                .ToArray();
        }

        return _aggregatesOfAProject;
    }
}
