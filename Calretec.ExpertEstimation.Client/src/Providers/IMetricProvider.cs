/*
 * Project data provider for metrics, with the Items sequence, a GetMetrics listing, and lookups of
 * one or several metric models by id.
 */
#nullable enable

using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Client.Models.Metrics;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;

namespace Calretec.ExpertEstimation.Client.Providers
{
    public interface IMetricProvider : IProjectModelDataProvider
    {
        IEnumerable<MetricDataModel> Items { get; }
        IEnumerable<MetricDataModel> GetModelsForIds(IEnumerable<Guid> ids);
        MetricDataModel GetModelForId(Guid id);
        IEnumerable<MetricDataModel> GetMetrics();
    }
}
