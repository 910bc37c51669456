/*
 * Converts a project's resource calculation templates to export models and rebuilds them from
 * those models on import. Each template's calculation sheet, calendar and penalty rate
 * classifications are mapped separately, and managed defines are handed to the managed-defines
 * service. In the domain, calendar values are keyed by classification Id, but in the export model
 * they are keyed by classification name. Export therefore turns Ids into names using the
 * template's own classification list, and import turns names back into the Ids of the newly
 * created classifications. Import writes through the repository's write aggregate inside the unit
 * of work held by the base class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.ResourceCalculationTemplatesAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceCalculationTemplatesAggregate.PenaltyRateClassifications;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.ImportExport.Context;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ImportExport.Model;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.ImportExport
{
    public class ResourceCalculationTemplateImportExportDomainService : DomainServiceThatWritesAggregates, IResourceCalculationTemplateImportExportDomainService, IImportAndExport
    {
        private readonly IResourceCalculationTemplatesRepository _resourceCalculationTemplatesRepository;
        private readonly IManagedDefinesImportExportDomainService _managedDefinesImportExportDomainService;

        public ResourceCalculationTemplateImportExportDomainService(IResourceCalculationTemplatesRepository resourceCalculationTemplatesRepository,
            IManagedDefinesImportExportDomainService managedDefinesImportExportDomainService, IUnitOfWork unitOfWork) : base(unitOfWork)
        {
            _resourceCalculationTemplatesRepository = resourceCalculationTemplatesRepository;
            _managedDefinesImportExportDomainService = managedDefinesImportExportDomainService;
        }

        /// <summary>
        /// Loads the project's templates for reading and maps each one. withSpreadsheetLinks is
        /// used only by the managed-defines export inside the calculation sheet.
        /// </summary>
        public ResourceCalculationTemplateExportModel[] Export(Guid projectId, bool withSpreadsheetLinks)
        {
            return _resourceCalculationTemplatesRepository.GetForRead(projectId, true)
                .Items.Select(t => ToExportModel(t, withSpreadsheetLinks)).ToArray();
        }

        private ResourceCalculationTemplateExportModel ToExportModel(IResourceCalculationTemplate template, bool withSpreadsheetLinks)
        {
            // The Id-to-name map is built once per template and shared by every calendar line.
            // ToDictionary throws if two classifications share an Id.
            var classificationNameLookup = template.PenaltyRateClassificationList.Items.ToDictionary(c => c.Id, c => c.Name);
            return new ResourceCalculationTemplateExportModel
            {
                Name = template.Name,
                Description = template.Description,
                CalculationSheet = ToCalculationSheetExportModel(template.CalculationSheet, withSpreadsheetLinks),
                TemplateCalendar = ToTemplateCalendarExportModel(template.TemplateCalendar, classificationNameLookup),
                ClassificationList = ToClassificationList(template.PenaltyRateClassificationList)
            };
        }

        private TemplateCalendarExportModel ToTemplateCalendarExportModel(IUpdateableTemplateCalendar templateCalendar, Dictionary<Guid, string> classificationNameLookup)
        {
            return new TemplateCalendarExportModel
            {
                Lines = templateCalendar.Lines.Select(l => ToCalendarLineExportModel(l, classificationNameLookup)).ToArray()
            };
        }

        /// <summary>
        /// Indexing the lookup throws KeyNotFoundException if a calendar value refers to a
        /// classification Id that is not in the template's list, so every calendar key must belong
        /// to that list. Example: a value keyed by the Id of the classification named Overtime is
        /// exported with ClassificationName Overtime.
        /// </summary>
        private TemplateCalendarLineExportModel ToCalendarLineExportModel(ITemplateCalendarLine line, Dictionary<Guid, string> classificationNameLookup)
        {
            return new TemplateCalendarLineExportModel
            {
                LineNumber = line.LineNumber,
                ClassificationValues = line.PenaltyRateClassificationValues.Select(c => new TemplateCalendarLineClassificationExportModel { ClassificationName = classificationNameLookup[c.Key], Value = c.Value }).ToArray()
            };
        }

        private PenaltyRateClassificationListExportModel ToClassificationList(IPenaltyRateClassificationList penaltyRateClassificationList)
        {
            return new PenaltyRateClassificationListExportModel()
            {
                Classifications = penaltyRateClassificationList.Items.Select(ToClassificationExportModel).ToArray()
            };
        }

        private PenaltyRateClassificationExportModel ToClassificationExportModel(IPenaltyRateClassification classification)
        {
            return new PenaltyRateClassificationExportModel
            {
                Name = classification.Name,
                Description = classification.Description,
                Factor = classification.Factor
            };
        }

        private ResourceCalculationSheetExportModel ToCalculationSheetExportModel(IResourceCalculationSheet calculationSheet, bool withSpreadsheetLinks)
        {
            // Sheet lines are copied field by field. Managed defines are exported by the separate
            // service, which is the only receiver of the spreadsheet-link flag.
            return new ResourceCalculationSheetExportModel
            {
                Lines = calculationSheet.Lines.Select(ToCalculationSheetLineExportModel).ToArray(),
                ManagedDefines = _managedDefinesImportExportDomainService.Export(calculationSheet.ManagedDefines, withSpreadsheetLinks)
            };
        }

        private ResourceCalculationSheetLineExportModel ToCalculationSheetLineExportModel(IResourceCalculationSheetLine line)
        {
            return new ResourceCalculationSheetLineExportModel
            {
                LineNumber = line.LineNumber,
                Description = line.Description,
                Value = line.Value,
                Formula = line.Formula
            };
        }

        public void Import(IProjectImportContext importContext)
        {
            // When the template section is missing, the project's templates are left untouched.
            if (importContext.ExportModel.ResourceCalculationTemplates == null) return;

            // The write aggregate is fetched once with the unit of work, so every imported
            // template is added to the same instance.
            var templates = _resourceCalculationTemplatesRepository.GetForWrite(importContext.ProjectId, UnitOfWork);

            importContext.ExportModel.ResourceCalculationTemplates.Templates.ForEach(c =>
            {
                // The classification list is built before the calendar because the calendar lines
                // need its classification Ids. The same list instance is then passed to
                // ImportTemplate, so the calendar keys match the stored classifications.
                var classificationList = ImportClassificationsList(c.ClassificationList);
                templates.ImportTemplate(importContext.ProjectId, c.Name, c.Description, ImportCalculationSheet(c.CalculationSheet), ImportTemplateCalendar(c.TemplateCalendar, classificationList), classificationList);
            });
        }

        private IUpdateableTemplateCalendar ImportTemplateCalendar(TemplateCalendarExportModel templateCalendar, PenaltyRateClassificationList classificationList)
        {
            // The calendar and each of its lines get new Ids, so exported Ids are never reused.
            return new TemplateCalendar(Guid.NewGuid(), templateCalendar.Lines.Select(l => FromTemplateCalendarLine(l, classificationList)).ToArray());
        }

        private TemplateCalendarLine FromTemplateCalendarLine(TemplateCalendarLineExportModel line, PenaltyRateClassificationList classificationList)
        {
            var calendarLine = new TemplateCalendarLine(Guid.NewGuid(), line.LineNumber, new Dictionary<Guid, decimal>());

            // This name-to-Id map over the imported classifications is rebuilt for every line.
            // ToDictionary throws if two classifications in the template share a name, because
            // names are the only link between calendar values and classifications in the export
            // model.
            var classificationNameLookup = classificationList.Items.ToDictionary(a => a.Name, a => a.Id);

            foreach (var classificationValue in line.ClassificationValues)
            {
                // A value naming a classification that is absent from the imported list is dropped
                // rather than failing the import. Example: with classifications Normal and
                // Overtime, a value for Weekend is skipped.
                if(!classificationNameLookup.ContainsKey(classificationValue.ClassificationName)) continue;

                var classificationId = classificationNameLookup[classificationValue.ClassificationName];
                calendarLine.PenaltyRateClassificationValues.Add(classificationId, classificationValue.Value);
            }

            return calendarLine;
        }

        private PenaltyRateClassificationList ImportClassificationsList(PenaltyRateClassificationListExportModel classificationList)
        {
            // The list gets a new Id. Each classification's Id is whatever its constructor
            // assigns, and those are the Ids FromTemplateCalendarLine later finds by name.
            return new PenaltyRateClassificationList(Guid.NewGuid(), classificationList.Classifications.Select(ImportClassification));
        }

        private PenaltyRateClassification ImportClassification(PenaltyRateClassificationExportModel classification)
        {
            return new PenaltyRateClassification(classification.Name, classification.Description, classification.Factor);
        }


        private IUpdatableResourceCalculationSheet ImportCalculationSheet(ResourceCalculationSheetExportModel calculationSheet)
        {
            // A template exported without a calculation sheet is imported with an empty sheet
            // instead of failing.
            return calculationSheet != null
                ? new ResourceCalculationSheet(calculationSheet.Lines.Select(ToCalculationSheetLineImportModel), _managedDefinesImportExportDomainService.Import(calculationSheet.ManagedDefines))
                : new ResourceCalculationSheet();
        }

        private IResourceCalculationSheetLine ToCalculationSheetLineImportModel(ResourceCalculationSheetLineExportModel line)
        {
            return new ResourceCalculationSheetLine(line.LineNumber, line.Description, line.Value, line.Formula);
        }
    }
}
