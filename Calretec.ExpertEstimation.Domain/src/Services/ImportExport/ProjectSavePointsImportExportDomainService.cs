/*
 * Converts a project's save points to and from export models, carrying each save point's
 * attachment bytes inline. Export reads the save-points aggregate and, for every save point,
 * fetches its attachment by id and maps the nested result groups (project, cost with a
 * per-resource-type breakdown, margin and metrics) into plain export objects. Import walks the
 * incoming save points, stores each data blob as a new attachment under a fresh Guid, then builds
 * a domain SavePoint that points at that attachment and adds it to the aggregate loaded for
 * writing. The attachment has to exist first because the save point needs its id and data length.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.AttachmentAggregate;
using Calretec.ExpertEstimation.Domain.Entities.SavePointsAggregate;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.ImportExport.Context;
using Calretec.ExpertEstimation.ImportExport.Model;

namespace Calretec.ExpertEstimation.Domain.Services.ImportExport
{
    public class ProjectSavePointsImportExportDomainService: DomainServiceThatWritesAggregates, IProjectSavePointsImportExportDomainService
    {
        private readonly IProjectSavePointsRepository _projectSavePointsRepository;
        private readonly IAttachmentRepository _attachmentRepository;

        public ProjectSavePointsImportExportDomainService(IUnitOfWork unitOfWork,
                                                              IProjectSavePointsRepository projectSavePointsRepository,
                                                              IAttachmentRepository attachmentRepository) : base(unitOfWork)
        {
            _projectSavePointsRepository = projectSavePointsRepository;
            _attachmentRepository = attachmentRepository;
        }

        public ProjectSavePointsExportModel ExportSavePoints(Guid projectId)
        {
            var projectSavePoints = _projectSavePointsRepository.GetForRead(projectId, true);
            var exportModel = new ProjectSavePointsExportModel();

            // A missing aggregate and an empty list are treated alike: the model goes back
            // untouched, so SavePoints keeps whatever default the model's constructor gives it.
            if (projectSavePoints == null || projectSavePoints.SavePoints.IsNullOrEmpty())
            {
                return exportModel;
            }
            
            exportModel.SavePoints = projectSavePoints.SavePoints.Select(CreateSavePointExportModel).ToArray();
            return exportModel;
        }

        /// <summary>
        /// Id is exported, but CreateSavePoint never passes it on during Import.
        /// </summary>
        private ProjectSavePointExportModel CreateSavePointExportModel(ISavePoint savePoint)
        {
            var attachmentData = GetAttachmentData(savePoint);
            var savePointExportModel = new ProjectSavePointExportModel
            {
                Id = savePoint.Id,
                Data = attachmentData,
                Name = savePoint.Name,
                Description = savePoint.Description,
                Results = CreateResultExportModel(savePoint.Results),
                UtcCreatedDate = savePoint.UtcCreatedDate,
                DataIncludesSavePoints = savePoint.AttachmentIncludesSavePoints
            };

            return savePointExportModel;
        }

        private byte[] GetAttachmentData(ISavePoint savePoint)
        {
            var attachment = _attachmentRepository.Get(savePoint.AttachmentId);
            // When no attachment is found the exported Data is an empty array rather than null;
            // importing that entry then records a data length of 0.
            return attachment == null ? Array.Empty<byte>() : attachment.Data;
        }

        /// <summary>
        /// The four groups are read without null checks here. On import, cost, margin and metric
        /// groups may be null, but project results may not.
        /// </summary>
        private SavePointValuesExportModel CreateResultExportModel(ISavePointValues savePointResults)
        {
            return new SavePointValuesExportModel
            {
                ProjectResults = CreateProjectResultsExportModel(savePointResults.ProjectResults),
                CostResults = CreateCostResultExportModel(savePointResults.CostResults),
                MarginResults = CreateMarginResultsModel(savePointResults.MarginResults),
                MetricResults = CreateSavePointMetricResultsExportModel(savePointResults.MetricResults)
            };
        }

        private SavePointMetricResultsExportModel CreateSavePointMetricResultsExportModel(ISavePointMetricResults metricResults)
        {
            // MetricName is exported under the property Name, and CreateSavePointMetricResults
            // reads it back from there.
            return new SavePointMetricResultsExportModel
            {
                Results = metricResults.Results.Select(r => new SavePointMetricResultExportModel
                {
                    Name = r.MetricName,
                    Result = r.Result,
                    ResultType = r.ResultType,
                }).ToArray()
            };
        }

        private SavePointProjectResultsExportModel CreateProjectResultsExportModel(ISavePointProjectResults projectResults)
        {
            return new SavePointProjectResultsExportModel
            {
                ProjectTotal = projectResults.ProjectTotal,
                PostadjustmentsTotal = projectResults.PostadjustmentsTotal,
                ProvisionalSumTotal = projectResults.ProvisionalSumTotal
            };
        }

        private ProjectEstimatedCostResultsExportModel CreateCostResultExportModel(ISavePointEstimatedCostResults costs)
        {
            // TotalCost is copied as stored rather than summed from the other totals.
            return new ProjectEstimatedCostResultsExportModel
            {
                DirectTotal = costs.DirectTotal,
                OverheadTotal = costs.OverheadTotal,
                RiskAndOpportunitiesTotal = costs.RiskAndOpportunitiesTotal,
                PremarginAdjustmentsTotal = costs.PremarginAdjustmentsTotal,
                TotalCost = costs.TotalCost,
                ResourceTypeCostResults = CreateResourceTypeResultModels(costs.ResourceTypeResults).ToArray()
            };
        }

        private IEnumerable<ResourceTypeEstimatedCostResultsExportModel> CreateResourceTypeResultModels(IEnumerable<ISavePointResourceTypeEstimatedCostsResults> costsResourceTypeCosts)
        {
            return costsResourceTypeCosts.Select(r => new ResourceTypeEstimatedCostResultsExportModel
            {
                Type = r.Type,
                DirectTotalWithSellRates = r.DirectTotalWithSellRates,
                DirectTotalWithoutSellRates = r.DirectTotalWithoutSellRates,
                OverheadTotalWithSellRates = r.OverheadTotalWithSellRates,
                OverheadTotalWithoutSellRates = r.OverheadTotalWithoutSellRates,
                RiskAndOpportunitiesTotal = r.RiskAndOpportunitiesTotal,
                PremarginAdjustmentsTotal = r.PremarginAdjustmentsTotal
            }).ToArray();
        }

        private ProjectMarginResultsExportModel CreateMarginResultsModel(ISavePointMarginResults margin)
        {
            return new ProjectMarginResultsExportModel
            {
                MarginTotal = margin.MarginTotal,
                MarginTotalFromResourcesWithSellRates = margin.MarginTotalFromResourcesWithSellRates
            };
        }

        public void Import(IProjectImportContext importContext)
        {
            // Returns before loading the aggregate or creating any attachment when there is
            // nothing to add.
            if (importContext.ExportModel.ProjectSavePoints == null || importContext.ExportModel.ProjectSavePoints.SavePoints.IsNullOrEmpty())
            {
                return;
            }

            var projectSavePoints = _projectSavePointsRepository.GetForWrite(importContext.ProjectId, UnitOfWork);

            foreach (var savePointModel in importContext.ExportModel.ProjectSavePoints.SavePoints)
            {
                // Each import gets a new Guid, so importing the same export twice produces two
                // separate attachments. The attachment takes the save point's name, and an empty
                // string is passed as the third argument.
                var attachment = new Attachment(Guid.NewGuid(), savePointModel.Name, "", savePointModel.Data);
                _attachmentRepository.Add(attachment);

                // The length is read from the attachment just built, so it matches the bytes
                // added; a 2048-byte blob records 2048.
                var savePoint = CreateSavePoint(savePointModel, attachment.Id, attachment.Data.Length);
                projectSavePoints.AddSavePoint(savePoint);
            }
        }

        private ISavePoint CreateSavePoint(ProjectSavePointExportModel savePointModel, Guid attachmentId, int dataLength)
        {
            var resultValues = CreateNewSavePointValues(savePointModel.Results);
            // UtcCreatedDate, name, description and the attachment-includes-save-points flag come
            // straight from the model, so the original creation time carries over.
            var savePoint = new SavePoint(savePointModel.UtcCreatedDate, 
                                          savePointModel.Name,
                                          savePointModel.Description,
                                          resultValues,
                                          attachmentId,
                                          dataLength,
                                          savePointModel.DataIncludesSavePoints);
            return savePoint;
        }

        private ISavePointValues CreateNewSavePointValues(SavePointValuesExportModel result)
        {
            // Each result group is rebuilt separately. A missing cost or margin group becomes zero
            // values and a missing metric group becomes an empty result set, while ProjectResults
            // is dereferenced directly.
            var savePointCostResults = CreateSavePointCostResults(result.CostResults);

            var savePointMarginResults = CreateSavePointMarginResults(result.MarginResults);

            var savePointProjectResults = CreateSavePointProjectResults(result.ProjectResults);

            var savePointMetricResults = CreateSavePointMetricResults(result.MetricResults);

            var savePointValues = new SavePointValues(savePointCostResults, savePointMarginResults, 
                                                      savePointProjectResults, savePointMetricResults);

            return savePointValues;
        }

        private ISavePointMetricResults CreateSavePointMetricResults(SavePointMetricResultsExportModel results)
        {
            // Each exported metric becomes a SavePointMetricResult whose constructor takes name,
            // then type, then result. This differs from the order in which Export sets those
            // properties.
            return results == null ? new SavePointMetricResults() : new SavePointMetricResults(results?.Results.Select(res => new SavePointMetricResult(res.Name, res.ResultType, res.Result)).ToArray());
        }

        private ISavePointProjectResults CreateSavePointProjectResults(SavePointProjectResultsExportModel projectResults)
        {
            return new SavePointProjectResults(projectResults.ProjectTotal,
                                               projectResults.PostadjustmentsTotal,
                                              projectResults.ProvisionalSumTotal);
        }

        private ISavePointEstimatedCostResults CreateSavePointCostResults(ProjectEstimatedCostResultsExportModel resultCostResults)
        {
            if (resultCostResults == null)
            {
                // An export with no cost group still imports, with five zero totals and no
                // resource-type rows.
                return new SavePointEstimatedCostResults(0, 0, 0, 0, 0, Array.Empty<ISavePointResourceTypeEstimatedCostsResults>());
            }

            // Each resource-type row maps field for field, with sell-rate and non-sell-rate totals
            // kept apart as in Export.
            var savePointResourceTypeCosts = resultCostResults.ResourceTypeCostResults.Select(r => new SavePointResourceTypeEstimatedCostsResults(
                                                                                                  r.Type,
                                                                                                  r.DirectTotalWithSellRates,
                                                                                                  r.DirectTotalWithoutSellRates,
                                                                                                  r.OverheadTotalWithSellRates,
                                                                                                  r.OverheadTotalWithoutSellRates,
                                                                                                  r.RiskAndOpportunitiesTotal,
                                                                                                  r.PremarginAdjustmentsTotal))
                                                                                              .ToArray();

            return new SavePointEstimatedCostResults(resultCostResults.DirectTotal,
                                                    resultCostResults.OverheadTotal,
                                                    resultCostResults.RiskAndOpportunitiesTotal,
                                                    resultCostResults.PremarginAdjustmentsTotal,
                                                    resultCostResults.TotalCost,
                                                    savePointResourceTypeCosts);
        }

        private ISavePointMarginResults CreateSavePointMarginResults(ProjectMarginResultsExportModel resultMarginResults)
        {
            if (resultMarginResults == null)
            {
                // A missing margin becomes a zero total, and the with-sell-rates total is passed
                // as null rather than 0.
                return new SavePointMarginResults(0, null);
            }

            return new SavePointMarginResults(resultMarginResults.MarginTotal, resultMarginResults.MarginTotalFromResourcesWithSellRates);
        }
    }
}
