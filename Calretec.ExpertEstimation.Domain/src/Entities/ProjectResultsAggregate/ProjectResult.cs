/*
 * Stores one project's calculation state: the last modification time, two calculated flags and an
 * optional total. Only SetLastModifiedDate and SetProjectTotal raise domain facts. The flag
 * setters, the public property setters and the JSON constructor change values silently, so callers
 * that need ProjectModifiedDateChanged or ProjectTotalChanged must go through those two Set
 * methods.
 */
using System;
using Newtonsoft.Json;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Entities.ProjectResultsAggregate;

[ProtoContract(Surrogate = typeof(ProjectResultSurrogate))]
public class ProjectResult : OneToOneAggregateOfAProject
{
    public ProjectResult()
    {
    }

    public ProjectResult(System.Guid projectId)
        : base(projectId)
    {
    }

    /// <summary>
    /// Restores every field directly after chaining to the projectId constructor, and raises no
    /// facts.
    /// </summary>
    [JsonConstructor]
    public ProjectResult(Guid projectId, DateTimeOffset lastModifiedDate, bool isCalculatedForResources, bool isCalculated, decimal? projectTotal)
        : this(projectId)
    {
        LastModifiedDate = lastModifiedDate;
        IsCalculatedForResources = isCalculatedForResources;
        IsCalculated = isCalculated;
        ProjectTotal = projectTotal;
    }

    public DateTimeOffset LastModifiedDate { get; set; }
    public bool IsCalculatedForResources { get; private set; }
    public bool IsCalculated { get; private set; }
    public decimal? ProjectTotal { get; set; }

    public void SetLastModifiedDate(DateTimeOffset lastModified)
    {
        LastModifiedDate = lastModified;
        DomainFacts.Raise(new ProjectModifiedDateChanged(this));
    }

    public void SetIsCalculatedForResources(bool isCalculatedForResources)
    {
        IsCalculatedForResources = isCalculatedForResources;
    }

    public void SetIsCalculated(bool isCalculated)
    {
        IsCalculated = isCalculated;
    }

    /// <summary>
    /// With isImportingProject true, the total is stored but ProjectTotalChanged is suppressed. A
    /// null total is stored and raised like any other value.
    /// </summary>
    public void SetProjectTotal(decimal? projectTotal, bool isImportingProject = false)
    {
        ProjectTotal = projectTotal;
        if (isImportingProject)
        {
            return;
        }

        DomainFacts.Raise(new ProjectTotalChanged(Id, projectTotal));
    }
}
