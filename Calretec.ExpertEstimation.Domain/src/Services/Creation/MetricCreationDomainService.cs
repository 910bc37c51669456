/*
 * Adds metrics to a project's metric collection. Each method first fetches that collection for
 * writing through the controller service and the shared unit of work, then adds domain models
 * through the same service. AddMetric builds one new metric with a fresh Guid, while the batch
 * methods convert the given DTOs and also raise a domain fact listing the added models. Each
 * method returns a DTO or the ids of what it added.
 */
using System;
using Calretec.ExpertEstimation.WebServices.Metrics;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Facts.Metrics;
using System.Linq;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Models.Metrics;
using Calretec.ExpertEstimation.Domain.Services.Controller.Metrics;
using Calretec.ExpertEstimation.Domain.Translation.Metrics;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Creation
{
    public class MetricCreationDomainService : DomainServiceThatWritesAggregates, IMetricCreationDomainService
    {
        private readonly IMetricsControllerService _metricsControllerService;
        private readonly IMetricRepository _metricRepository;

        public MetricCreationDomainService(IUnitOfWork unitOfWork, IMetricsControllerService metricsControllerService,
            IMetricRepository metricRepository) : base(unitOfWork)
        {
            _metricsControllerService = metricsControllerService;
            _metricRepository = metricRepository;
        }

        public AddMetricResponse AddMetric(Guid projectId,
            MetricDto dto)
        {
            // The current metric names are the set that ToUniqueString compares against, and
            // uniqueName rather than dto.Name is the name that gets stored.
            var familyNames = _metricsControllerService.GetForWrite(projectId, UnitOfWork).Select(c => c.Name).ToArray();
            var uniqueName = dto.Name.ToUniqueString(familyNames);

            // The calculation sheet starts with a null argument, while minimum, maximum and result
            // type come straight from the DTO.
            var metric = new MetricDomainModel(Guid.NewGuid(), uniqueName, dto.Description, dto.Minimum, dto.Maximum,
                dto.ResultType, new MetricCalculationSheetDomainModel(null));
            _metricsControllerService.Add(projectId, metric);

            return new AddMetricResponse(MetricsDtoTranslation.ToDto(metric));
        }

        public ReinsertMetricsResponse ReinsertMetrics(Guid projectId, IEnumerable<MetricDto> dtos)
        {
            // Only the fetch for writing is wanted here; the returned metrics are discarded.
            var _ = _metricsControllerService.GetForWrite(projectId, UnitOfWork);
            // Unlike AddMetric, no new Guid is created here and names are not passed through
            // ToUniqueString.
            var metricDomainModels = dtos.Select(MetricsDtoTranslation.ToDomainModel).ToList();
            metricDomainModels.ForEach(i =>
            {
                _metricsControllerService.Add(projectId, i);
            });
            DomainFacts.Raise(new MetricsReinserted(projectId, metricDomainModels));
            return new ReinsertMetricsResponse(metricDomainModels.Select(c => c.Id).ToArray());
        }

        public PasteMetricsResponse PasteMetrics(Guid projectId, IEnumerable<MetricDto> models)
        {
            var _ = _metricsControllerService.GetForWrite(projectId, UnitOfWork);
            // Materialised once, so the same instances are added, reported in the fact and
            // returned as ids.
            var domainModels = models.Select(MetricsDtoTranslation.ToDomainModel).ToArray();
            _metricsControllerService.Add(projectId, domainModels.ToArray());
            DomainFacts.Raise(new MetricsPasted(projectId, domainModels.ToList()));
            return new PasteMetricsResponse
            {
                PastedMetricIds = domainModels.Select(c => c.Id).ToArray()
            };
        }
    }
}
