/*
 * Builds project save points, which are snapshots of estimated costs, margin totals, direct cost
 * schedule totals and metric totals for one project. Create can also export the project to a byte
 * array and store it as an attachment. Create loads the project's save point aggregate for writing
 * through the unit of work, does the optional export, gathers the values through
 * CreateSavePointResults, adds the save point and raises a creation fact. CreateSavePointInMemory
 * gathers the same values under a default name with no attachment, and never adds the result to
 * the aggregate. The private mappers turn a missing aggregate into null totals or empty
 * collections instead of throwing.
 */
using System;
using System.Buffers;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.AttachmentAggregate;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.EstimatedCostsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.MarginResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.SavePointsAggregate;
using Calretec.ExpertEstimation.Domain.Facts.ProjectSavePoints;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Controller.Metrics;
using Calretec.ExpertEstimation.Domain.Services.ImportExport;
using Calretec.ExpertEstimation.Dtos.ProjectSavePoints.Command;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Wrappers;
using ExpertEstimationExceptions = Calretec.ExpertEstimation.Exceptions;

namespace Calretec.ExpertEstimation.Domain.Services.Creation
{
    /// <summary>
    /// The UnitOfWork inherited from the base class is used only for the write load in Create;
    /// every other lookup uses GetForRead without it.
    /// </summary>
    public class ProjectSavePointCreationDomainService : DomainServiceThatWritesAggregates, IProjectSavePointCreationDomainService
    {
        private readonly IProjectSavePointsRepository _projectSavePointsRepository;
        private readonly IAttachmentRepository _attachmentRepository;
        private readonly IImportExportDomainService _importExportDomainService;
        private readonly IEstimatedCostsRepository _estimatedCostsRepository;
        private readonly IMarginResultsRepository _marginResultsRepository;
        private readonly IDirectCostScheduleCalculationResultsRepository _directCostScheduleCalculationResultsRepository;
        /// <summary>
        /// Metric definitions come from here, and their calculated totals come from the next field;
        /// CreateMetricResults joins the two by Id.
        /// </summary>
        private readonly IMetricsControllerService _metricControllerService;
        private readonly IMetricsCalculationResultControllerService _metricsCalculationResultControllerService;

        public ProjectSavePointCreationDomainService(
            IUnitOfWork unitOfWork,
            IProjectSavePointsRepository projectSavePointsRepository,
            IAttachmentRepository attachmentRepository,
            IImportExportDomainService importExportDomainService,
            IEstimatedCostsRepository estimatedCostsRepository,
            IMarginResultsRepository marginResultsRepository,
            IDirectCostScheduleCalculationResultsRepository directCostScheduleCalculationResultsRepository,
            IMetricsControllerService metricControllerService,
            IMetricsCalculationResultControllerService metricsCalculationResultControllerService) : base(unitOfWork)
        {
            _projectSavePointsRepository = projectSavePointsRepository;
            _attachmentRepository = attachmentRepository;
            _importExportDomainService = importExportDomainService;
            _estimatedCostsRepository = estimatedCostsRepository;
            _marginResultsRepository = marginResultsRepository;
            _directCostScheduleCalculationResultsRepository = directCostScheduleCalculationResultsRepository;
            _metricControllerService = metricControllerService;
            _metricsCalculationResultControllerService = metricsCalculationResultControllerService;
        }

        /// <summary>
        /// Returns the new save point after it has been added to the project's save point
        /// aggregate. Its attachment id and length are set only when ExportProject is true.
        /// </summary>
        public ISavePoint Create(Calretec.ExpertEstimation.Dtos.RequestBase<CreateProjectSavePointRequest> request)
        {
            var savePoints = _projectSavePointsRepository.GetForWrite(request.CurrentContext.ProjectId, UnitOfWork);

            // When no export is requested, these defaults (Guid.Empty and 0) are stored on the
            // save point, meaning it has no attachment.
            int attachmentByteLength = 0;
            var attachmentId = Guid.Empty;

            if (request.Request.ExportProject)
            {
                byte[] buffer;
                using (var recyclableMemoryStream = MemoryStreamManager.GetRecyclableMemoryStreamInstance())
                {
                    // Check for a potential size problem for any savepoints included in the export
                    if (request.Request.ExportProjectIncludesSavePoints
                        && savePoints.SavePoints.Sum(savePoint => savePoint.AttachmentByteLength) > int.MaxValue)
                    {
                        throw ExpertEstimationExceptions.SavePointTooLargeException.CreateException(request.Request.ExportProjectIncludesSavePoints);
                    }

                    // When withProjectSavePoints is true, the existing save points go into the
                    // export, which is why their stored attachment sizes are checked first.
                    _importExportDomainService.ExportToStream(recyclableMemoryStream, request.CurrentContext.ProjectId, null, false, true, withProjectSavePoints:request.Request.ExportProjectIncludesSavePoints);

                    // ensure the length of the export itself doesn't exceed the byte (4) limit.
                    if (recyclableMemoryStream.Length > int.MaxValue)
                    {
                        throw ExpertEstimationExceptions.SavePointTooLargeException.CreateException(request.Request.ExportProjectIncludesSavePoints);
                    }

                    // Copies the pooled stream's contents into one array while the stream is still
                    // open. The copy must happen before the using block disposes the stream. The
                    // length check above keeps it within a single byte array and an int length.
                    buffer = recyclableMemoryStream.GetReadOnlySequence().ToArray();
                }

                // The attachment gets a fresh id and reuses the save point's name. Its id and byte
                // length are then recorded on the save point so the export can be found from it.
                var exportAttachment = new Attachment(Guid.NewGuid(), request.Request.Name, string.Empty, buffer);
                attachmentId = exportAttachment.Id;

                _attachmentRepository.Add(exportAttachment);
                attachmentByteLength = buffer.Length;
            }

            // Values are read after any export, so they reflect the aggregates as they stand when
            // this runs. They do not depend on the export.
            var savePointResults = CreateSavePointResults(request.CurrentContext.ProjectId);
            var savePoint = new SavePoint(request.Request.Name, request.Request.Description, savePointResults, attachmentId, attachmentByteLength, request.Request.ExportProjectIncludesSavePoints);

            // Adding to the aggregate loaded with GetForWrite is what attaches the new save point
            // to the project.
            savePoints.AddSavePoint(savePoint);

            // Raised only after the save point is in the aggregate, and it carries the same
            // instance that is returned.
            DomainFacts.Raise(new ProjectSavePointCreatedFact(request.CurrentContext.ProjectId, savePoint));

            return savePoint;
        }

        /// <summary>
        /// Builds a transient save point from the current values. The save point collection is read
        /// only to pick a name, and it is neither changed nor written. For example, if "Current
        /// Project Values" already exists in any letter case, ToUniqueString is asked for a variant
        /// that avoids it.
        /// </summary>
        public ISavePoint CreateSavePointInMemory(Guid projectId)
        {
            var savePointResults = CreateSavePointResults(projectId);
            var allExistingSavePoints = _projectSavePointsRepository.GetForRead(projectId)
                .SavePoints
                .Select(sp => sp.Name)
                .ToHashSet();

            var name = "Current Project Values".ToUniqueString(allExistingSavePoints, StringComparison.CurrentCultureIgnoreCase);
            var savePoint = new SavePoint(
                name,
                "A collection of the current project values.",
                savePointResults,
                Guid.Empty,
                0,
                false);
            return savePoint;
        }

        /// <summary>
        /// Reads each aggregate once. The margin results feed both the margin snapshot and the
        /// project totals, so they are fetched once and passed to both mappers.
        /// </summary>
        private ISavePointValues CreateSavePointResults(Guid projectId)
        {
            var estimatedCosts = _estimatedCostsRepository.GetForRead(projectId);
            var estimatedCostResult = CreateSavePointEstimatedCostResults(estimatedCosts);
            var marginResults = _marginResultsRepository.GetForRead(projectId);
            var marginResult = CreateSavePointMarginResults(marginResults);
            var metrics = _metricControllerService.GetForRead(projectId);
            var metricCalculationResults = _metricsCalculationResultControllerService.GetForRead(projectId);
            var metricResult = CreateMetricResults(metrics, metricCalculationResults);
            var directCostScheduleCalculationResults = _directCostScheduleCalculationResultsRepository.GetForRead(projectId);
            var projectResults = CreateTheProjectResults(marginResults, directCostScheduleCalculationResults);

            return new SavePointValues(estimatedCostResult, marginResult, projectResults, metricResult);
        }

        /// <summary>
        /// The null-conditional chain lets a missing margin or direct cost aggregate, or missing
        /// ProjectMarginResults, give null totals instead of an exception.
        /// </summary>
        private static ISavePointProjectResults CreateTheProjectResults(
            MarginResults marginResults,
            DirectCostScheduleCalculationResults directResults)
        {
            var projectTotal = marginResults?.ProjectMarginResults?.ProjectTotal;
            var postmarginAdjustment = marginResults?.ProjectMarginResults?.PostmarginAdjustment;
            var provisionalSumTotal = directResults?.ProvisionalSumTotal;

            return new SavePointProjectResults(
                projectTotal,
                postmarginAdjustment,
                provisionalSumTotal);
        }

        private ISavePointEstimatedCostResults CreateSavePointEstimatedCostResults(EstimatedCosts costs)
        {
            // With no project estimated costs, every total is null and the resource type list is
            // an empty array, so callers still get a non-null collection.
            if (costs?.ProjectEstimatedCosts == null)
            {
                return new SavePointEstimatedCostResults(null, null, null, null, null, Array.Empty<SavePointResourceTypeEstimatedCostsResults>());
            }

            var resourceTypeCosts = CreateResourceTypeCostResults(costs.ProjectEstimatedCosts.ResourceTypeCosts);

            return new SavePointEstimatedCostResults(
                costs.ProjectEstimatedCosts.DirectTotal,
                costs.ProjectEstimatedCosts.OverheadTotal,
                costs.ProjectEstimatedCosts.RiskAndOpportunitiesTotal,
                costs.ProjectEstimatedCosts.PremarginAdjustmentsTotal,
                costs.ProjectEstimatedCosts.Total,
                resourceTypeCosts);
        }

        /// <summary>
        /// Produces one entry per resource type key. ToArray runs the projection now, so the
        /// snapshot holds copied values rather than a deferred query over the live dictionary.
        /// </summary>
        private IEnumerable<ISavePointResourceTypeEstimatedCostsResults> CreateResourceTypeCostResults(
            IDictionary<ResourceType, ResourceTypeEstimatedCosts> resourceTypeCosts)
        {
            return resourceTypeCosts.Select(kvp => new SavePointResourceTypeEstimatedCostsResults(
                kvp.Key,
                kvp.Value.DirectTotalWithSellRates,
                kvp.Value.DirectTotalWithoutSellRates,
                kvp.Value.OverheadTotalWithSellRates,
                kvp.Value.OverheadTotalWithoutSellRates,
                kvp.Value.RiskAndOpportunitiesTotal,
                kvp.Value.PremarginAdjustmentsTotal)).ToArray();
        }

        private ISavePointMarginResults CreateSavePointMarginResults(MarginResults margin)
        {
            // A missing aggregate or missing project margin results gives both margin totals as
            // null.
            if (margin?.ProjectMarginResults == null)
            {
                return new SavePointMarginResults(null, null);
            }

            return new SavePointMarginResults(
                margin.ProjectMarginResults.MarginTotal,
                margin.ProjectMarginResults.MarginTotalFromResourcesWithSellRates);
        }

        private SavePointMetricResults CreateMetricResults(
            Models.Metrics.IMetricDomainModel[] metrics,
            Models.Metrics.IMetricCalculationSheetCalculationResultDomainModel[] metricResults)
        {
            // Null or empty metric definitions give an empty result list. A null calculation
            // results array alone does not end the method early.
            if ((metrics == null) || metrics.IsNullOrEmpty())
            {
                return new SavePointMetricResults(Array.Empty<SavePointMetricResult>());
            }

            // Each metric takes the Total of the first calculation result with the same Id. A null
            // results array, no match or a null Total gives 0. For example, metrics with Ids 1 and
            // 2 and a single result {Id 1, Total 50} give totals 50 and 0.
            return new SavePointMetricResults(
                metrics.Select(metric => new SavePointMetricResult(
                    metric.Name,
                    metric.ResultType,
                    metricResults?.FirstOrDefault(mr => mr.Id == metric.Id)?.Total ?? 0)).ToArray());
        }
    }
}
