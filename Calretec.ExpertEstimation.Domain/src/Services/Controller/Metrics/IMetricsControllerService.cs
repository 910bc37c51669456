/*
 * Declares the metrics operations a controller offers on top of the generic controller contract:
 * reading a project's metrics, and adding or removing them by project.
 */
using JetBrains.Annotations;
using Calretec.ExpertEstimation.Domain.Models.Metrics;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Controller.Metrics;

public interface IMetricsControllerService :
    IControllerService<IMetricDomainModel>
{
    [NotNull]
    [ItemNotNull]
    IMetricDomainModel[] GetForRead(System.Guid      projectId,
                                    bool doNotCache = false);

    void Add([NotNull] [ItemNotNull] System.Guid projectId,
             [NotNull] params IMetricDomainModel[] models);

    /// <summary>
    /// Returns only the metrics that were actually removed, which can be fewer than the ids given.
    /// </summary>
    [NotNull]
    [ItemNotNull]
    IMetricDomainModel[] Remove([NotNull] [ItemNotNull] System.Guid projectId,
                                [NotNull] [ItemNotNull] params
                                System.Guid[] models);
}
