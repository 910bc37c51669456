/*
 * Applies batch edits to a project's metrics and to the stored calculation result of a single
 * metric. Each metric method loads the project's metrics through the metrics controller service
 * with the base class's UnitOfWork. It looks up each target by Id, throws
 * ExpertEstimationException when one is missing, and passes the change with the project id to the
 * metric model's setter. Nothing is saved in these methods, and the returned response objects
 * carry no data. UpdateMetricResult works separately on calculation results, which are matched to
 * a metric through the result's Id.
 */
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Models.Metrics;
using Calretec.ExpertEstimation.Domain.Services.Controller.Metrics;
using Calretec.ExpertEstimation.Domain.Translation.Metrics;
using Calretec.ExpertEstimation.Dtos.Metrics;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.WebServices.Metrics;
using System;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Translation.CostEstimates;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    /// <summary>
    /// Defines a Domain Service that handling updating Metrics.
    /// </summary>
    public class MetricUpdateDomainService : DomainServiceThatWritesAggregates, IMetricUpdateDomainService
    {
        private readonly IMetricsControllerService _metricsControllerService;
        /// <summary>
        /// Holds the per-metric calculation results, whose Id is compared with the metric Id in
        /// UpdateMetricResult.
        /// </summary>
        private readonly IMetricsCalculationResultControllerService _metricsCalculationResultControllerService;

        public MetricUpdateDomainService(
            IUnitOfWork unitOfWork,
            IMetricsControllerService metricsControllerService,
            IMetricsCalculationResultControllerService metricsCalculationResultControllerService) 
            : base(unitOfWork)
        {
            _metricsControllerService = metricsControllerService;
            _metricsCalculationResultControllerService = metricsCalculationResultControllerService;
        }

        public UpdateMetricNamesResponse UpdateMetricNames(Guid projectId, UpdateNameRequestDto[] requestDtos)
        {
            IMetricDomainModel[] metrics = _metricsControllerService.GetForWrite(projectId, UnitOfWork);

            // Rejects a batch where any two requests share a name, ignoring case with invariant
            // culture. For example, "Cost" and "COST" in one request array throw before any metric
            // is changed. Each request is compared with every other request, so the work grows
            // with the square of the batch size.
            if (requestDtos.Any(r => requestDtos.Except(new[] { r }).Any(dto => string.Equals(dto.Name, r.Name, StringComparison.InvariantCultureIgnoreCase))))
            {
                throw new ExpertEstimationException("Metric names must be unique.");
            }

            // Requests are applied in order, so if a later request throws, the setters of earlier
            // requests have already run on the loaded models.
            foreach (UpdateNameRequestDto request in requestDtos)
            {
                // SingleOrDefault throws InvalidOperationException rather than returning null if
                // two loaded metrics share an Id.
                IMetricDomainModel metric = metrics.SingleOrDefault(m => m.Id == request.Id);
                if (metric == null)
                {
                    throw new ExpertEstimationException($"Metric with Id {request.Id} does not exist.");
                }
                // Compares against the loaded metrics' names with case-sensitive equality,
                // including the metric being renamed. Renaming a metric to its current name
                // throws. Swapping "A" and "B" between two metrics throws on the first request,
                // because "B" still exists. Unlike the batch check above, "cost" passes here when
                // a metric is named "Cost".
                if (metrics.Any(m => m.Name == request.Name))
                {
                    throw new ExpertEstimationException($"Metric names must be unique");
                }

                metric.SetName(projectId, request.Name);
            }

            return new UpdateMetricNamesResponse();
        }

        public UpdateMetricDescriptionsResponse UpdateMetricDescriptions(Guid projectId, UpdateDescriptionRequestDto[] requestDtos)
        {
            IMetricDomainModel[] metrics = _metricsControllerService.GetForWrite(projectId, UnitOfWork);

            foreach (UpdateDescriptionRequestDto request in requestDtos)
            {
                IMetricDomainModel metric = metrics.SingleOrDefault(m => m.Id == request.Id);
                if (metric == null)
                {
                    throw new ExpertEstimationException($"Metric with Id {request.Id} does not exist.");
                }

                metric.SetDescription(projectId, request.Description);
            }

            return new UpdateMetricDescriptionsResponse();
        }

        /// <summary>
        /// Minimums and maximums are set by separate methods, and neither method compares one
        /// against the other.
        /// </summary>
        public UpdateMetricMinimumsResponse UpdateMetricMinimums(Guid projectId, UpdateMinimumRequestDto[] requestDtos)
        {
            IMetricDomainModel[] metrics = _metricsControllerService.GetForWrite(projectId, UnitOfWork);

            foreach (UpdateMinimumRequestDto request in requestDtos)
            {
                IMetricDomainModel metric = metrics.SingleOrDefault(m => m.Id == request.Id);
                if (metric == null)
                {
                    throw new ExpertEstimationException($"Metric with Id {request.Id} does not exist.");
                }

                metric.SetMinimum(projectId, request.Minimum);
            }

            return new UpdateMetricMinimumsResponse();
        }

        public UpdateMetricMaximumsResponse UpdateMetricMaximums(Guid projectId, UpdateMaximumRequestDto[] requestDtos)
        {
            IMetricDomainModel[] metrics = _metricsControllerService.GetForWrite(projectId, UnitOfWork);

            foreach (UpdateMaximumRequestDto request in requestDtos)
            {
                IMetricDomainModel metric = metrics.SingleOrDefault(m => m.Id == request.Id);
                if (metric == null)
                {
                    throw new ExpertEstimationException($"Metric with Id {request.Id} does not exist.");
                }

                metric.SetMaximum(projectId, request.Maximum);
            }

            return new UpdateMetricMaximumsResponse();
        }

        public UpdateMetricResultTypeResponse UpdateMetricResultTypes(Guid projectId, UpdateResultTypeRequestDto[] requestDtos)
        {
            IMetricDomainModel[] metrics = _metricsControllerService.GetForWrite(projectId, UnitOfWork);

            foreach (UpdateResultTypeRequestDto request in requestDtos)
            {
                IMetricDomainModel metric = metrics.SingleOrDefault(m => m.Id == request.Id);
                if (metric == null)
                {
                    throw new ExpertEstimationException($"Metric with Id {request.Id} does not exist.");
                }

                metric.SetResultType(projectId, request.ResultType);
            }

            return new UpdateMetricResultTypeResponse();
        }

        public UpdateMetricCalculationSheetResponse UpdateMetricCalculationSheet(Guid projectId, Guid metricId, MetricCalculationSheetDto metricCalculationSheet)
        {
            // The DTO is translated before the metric is looked up, so a sheet that fails to
            // translate fails even when the metric Id is unknown.
            IMetricCalculationSheetDomainModel calculationSheetDomainModel = MetricsDtoTranslation.ToDomainModel(metricCalculationSheet);

            IMetricDomainModel metric = _metricsControllerService.GetForWrite(projectId, UnitOfWork).SingleOrDefault(m => m.Id == metricId);
            if (metric == null)
            {
                throw new ExpertEstimationException($"Metric with Id {metricId} does not exist.");
            }

            // Only the translated sheet's Lines are passed on; the metric replaces its calculation
            // sheet lines with them.
            metric.ResetCalculationSheet(projectId, calculationSheetDomainModel.Lines);

            return new UpdateMetricCalculationSheetResponse();
        }

        /// <summary>
        /// Creates a result for the metric if none exists, otherwise overwrites only its Total. A
        /// null result is stored as given. The metric Id is not checked against the project's
        /// metrics here.
        /// </summary>
        public UpdateMetricResultResponse UpdateMetricResult(Guid projectId, Guid metricId, decimal? result)
        {
            IMetricCalculationSheetCalculationResultDomainModel calcResult = _metricsCalculationResultControllerService.GetForWrite(projectId, UnitOfWork)
                .SingleOrDefault(r => r.Id == metricId);
            if (calcResult == null) 
            {
                // A new result starts with no line results, so only the total is set.
                calcResult = new MetricCalculationSheetCalculationResultDomainModel(metricId, result, Array.Empty<IMetricCalculationSheetLineCalculationResultDomainModel>());
                _metricsCalculationResultControllerService.Add(projectId, new IMetricCalculationSheetCalculationResultDomainModel[] { calcResult });
            }
            else 
            {
                calcResult.Total = result;
            }

            return new UpdateMetricResultResponse();
        }
    }
}
