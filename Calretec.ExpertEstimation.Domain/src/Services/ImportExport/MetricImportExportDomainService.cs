/*
 * Moves a project's metrics between the metrics controller service and the export model. Export
 * maps each metric and the lines of its calculation sheet one-to-one. Import rebuilds each metric,
 * with new ids for the metric and for every sheet line. It then adds the metric through the same
 * controller service, inside this service's unit of work.
 */
using System.Collections.Generic;
using System.Linq;

using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Models.Metrics;
using Calretec.ExpertEstimation.Domain.Services.Controller.Metrics;
using Calretec.ExpertEstimation.Domain.Services.ImportExport.Context;
using Calretec.ExpertEstimation.ImportExport.Model;

using System;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.ImportExport
{
    /// <summary>
    /// <see cref="MetricImportExportDomainService"/> is responsible for importing and exporting <see cref="Metrics"/>.
    /// We use the same services as the Web-API.
    /// </summary>
    public class MetricImportExportDomainService : DomainServiceThatWritesAggregates, IMetricImportExportDomainService, IImportAndExport
    {
        private readonly IMetricsControllerService _metricsControllerService;

        public MetricImportExportDomainService(IUnitOfWork unitOfWork, IMetricsControllerService metricsControllerService) : base(unitOfWork)
        {
            _metricsControllerService = metricsControllerService;
        }

        public MetricExportModel[] Export(Guid projectId)
        {
            // The export model carries no metric or line ids, so import always creates new ones.
            return _metricsControllerService.GetForRead(projectId, true).Select(m => new MetricExportModel
            {
                Name = m.Name,
                Description = m.Description,
                Minimum = m.Minimum,
                Maximum = m.Maximum,
                ResultType = m.ResultType,
                CalculationSheet = ExportCalculationSheet(m.CalculationSheet)
            }).ToArray();
        }

        private MetricCalculationSheetExportModel ExportCalculationSheet(IMetricCalculationSheetDomainModel calculationSheet)
        {
            return new MetricCalculationSheetExportModel
            {
                Lines = ExportCalculationSheetLines(calculationSheet.Lines)
            };
        }

        private MetricCalculationSheetLineExportModel[] ExportCalculationSheetLines(IEnumerable<IMetricCalculationSheetLineDomainModel> lines)
        {
            // LineNumber is copied as stored rather than recomputed from the line's position, and
            // the formatting flags and highlight are copied unchanged.
            return lines.Select(l => new MetricCalculationSheetLineExportModel
            {
                LineNumber = l.LineNumber,
                Description = l.Description,
                Formula = l.Formula,
                IsItalics = l.IsItalics,
                IsBold = l.IsBold,
                Highlight = l.Highlight,
                IsUnderlined = l.IsUnderlined
            }).ToArray();
        }

        public void Import(IProjectImportContext importContext)
        {
            // Nothing to import when the metrics list is null or empty.
            if (importContext.ExportModel.Metrics.IsNullOrEmpty())
            {
                return;
            }

            // Called once with the unit of work before any Add below; its return value is not
            // used.
            _metricsControllerService.GetForWrite(importContext.ProjectId, UnitOfWork);
            foreach (var metricModel in importContext.ExportModel.Metrics)
            {
                Import(importContext, metricModel);
            }
        }

        private void Import(IProjectImportContext importContext, MetricExportModel model)
        {
            var calculationSheet = ImportCalculationSheet(model.CalculationSheet);
            var metricDomainModel = new MetricDomainModel(Guid.NewGuid(), model.Name, model.Description, model.Minimum, model.Maximum, model.ResultType, calculationSheet);
            // Each metric is added on its own, as a one-element array.
            _metricsControllerService.Add(importContext.ProjectId, new IMetricDomainModel[] { metricDomainModel });
        }

        private IMetricCalculationSheetDomainModel ImportCalculationSheet(MetricCalculationSheetExportModel model)
        {
            // The line constructor takes IsUnderlined before Highlight, the reverse of the export
            // model's property order. Cast turns the concrete lines into the interface array the
            // sheet constructor receives.
            return new MetricCalculationSheetDomainModel(model.Lines.Select(l => new MetricCalculationSheetLineDomainModel(Guid.NewGuid(), l.LineNumber, l.Description, l.Formula, l.IsItalics, l.IsBold, l.IsUnderlined, l.Highlight)).Cast<IMetricCalculationSheetLineDomainModel>().ToArray());
        }
    }
}
