/*
 * Creates resource calculation templates in a project's template aggregate, either as new
 * templates or rebuilt from clipboard models. Both public methods load the aggregate for writing
 * through the inherited unit of work and hand the new parts to it. When pasting, penalty
 * classifications are converted first, because calendar lines name their classifications and must
 * be given the new classification ids. Sheet line formulas are rewritten so that references to
 * pasted global defines use the names those defines were resolved to. Each converted
 * classification list, calendar, calendar line and sheet line gets a new Guid.
 */
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.ClipboardModel;

using System;
using System.Collections.Generic;
using System.Linq;

using Calretec.ExpertEstimation.Calculations;
using Calretec.ExpertEstimation.Domain.Entities.ManagedDefines;
using Calretec.ExpertEstimation.Domain.Entities.ResourceCalculationTemplatesAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceCalculationTemplatesAggregate.PenaltyRateClassifications;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Dtos.GlobalDefines;
using Calretec.ExpertEstimation.Dtos.ResourceCalculationTemplates;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.ResourceCalculationTemplate;

namespace Calretec.ExpertEstimation.Domain.Services.Creation
{
    public class ResourceCalculationTemplateCreationDomainService : DomainServiceThatWritesAggregates, IResourceCalculationTemplateCreationDomainService
    {
        private readonly IResourceCalculationTemplatesRepository _resourceCalculationTemplatesRepository;
        /// <summary>
        /// Renames define references inside formula text; used only when pasting sheet lines.
        /// </summary>
        private readonly IFormulaTransformer<ResourceCalculationSheetLineCalculationContext> _formulaTransformer;
        private readonly IResourceCalculationTemplateDtoDomainService _resourceCalculationTemplateDtoDomainService;

        public ResourceCalculationTemplateCreationDomainService(IUnitOfWork unitOfWork, IResourceCalculationTemplatesRepository resourceCalculationTemplatesRepository, IFormulaTransformer<ResourceCalculationSheetLineCalculationContext> formulaTransformer, IResourceCalculationTemplateDtoDomainService resourceCalculationTemplateDtoDomainService) : base(unitOfWork)
        {
            _resourceCalculationTemplatesRepository = resourceCalculationTemplatesRepository;
            _formulaTransformer = formulaTransformer;
            _resourceCalculationTemplateDtoDomainService = resourceCalculationTemplateDtoDomainService;
        }

        /// <summary>
        /// Adds one template to the project's aggregate and returns it converted to a dto.
        /// </summary>
        public AddResourceCalculationTemplateResponse Create(Guid projectId, string templateName = null)
        {
            var aggregate = _resourceCalculationTemplatesRepository.GetForWrite(projectId, UnitOfWork);
            var template = aggregate.AddTemplate(projectId);
            var dto = _resourceCalculationTemplateDtoDomainService.ToDto(template);

            return new AddResourceCalculationTemplateResponse
            {
                NewTemplate = dto
            };
        }

        public PasteTemplatesResponse PasteTemplates(
            System.Guid projectId, 
            IEnumerable<ResourceTemplatePasteRequest> requests, 
            IEnumerable<GlobalDefinePasteRequestDto> newGlobalDefines = null)
        {
            var aggregate = _resourceCalculationTemplatesRepository.GetForWrite(projectId, UnitOfWork);

            // Requests are handled in order, and each gets its own classification list, sheet and
            // calendar, so names only need to be unique within one request.
            foreach (var request in requests)
            {
                var newPenaltyClassications = FromPenaltyRatesClipboardModel(request.ClipboardModel.ClassificationList);

                // ToDictionary throws if two classifications in one request share a name. For
                // example, a classification "Night" that is given id G1 maps "Night" to G1 here,
                // so calendar values for "Night" are stored under G1.
                var penaltyLookups = newPenaltyClassications.Items.ToDictionary(i => i.Name, i => i.Id);

                var newCalculationSheet = FromCalculationSheetClipboardModel(request.ClipboardModel.CalculationSheet, newGlobalDefines);

                var newCalenadar = FromCalendardClipboardModel(request.ClipboardModel.TemplateCalendar, penaltyLookups);

                // All three parts are built before this call, and the calendar already holds the
                // classification ids from this request's list.
                aggregate.PasteTemplate(projectId, request.ClipboardModel.Name, request.ClipboardModel.Description, newCalculationSheet, newCalenadar, newPenaltyClassications);
            }

            return new PasteTemplatesResponse();
        }

        private PenaltyRateClassificationList FromPenaltyRatesClipboardModel(PenaltyRateClassificationListClipboardModel classificationList)
        {
            return new PenaltyRateClassificationList(
                Guid.NewGuid(),
                classificationList.Classifications.Select(FromClassificationReinsertModel));
        }

        private PenaltyRateClassification FromClassificationReinsertModel(PenaltyRateClassificationClipboardModel classification)
        {
            return new PenaltyRateClassification(classification.Name, classification.Description, classification.Factor);
        }

        private IUpdateableTemplateCalendar FromCalendardClipboardModel(TemplateCalendarClipboardModel templateCalendar, IDictionary<string, Guid> penaltyLookups)
        {
            return new TemplateCalendar(
                Guid.NewGuid(),
                FromTemplateCalendarLines(templateCalendar.Lines.ToArray(), penaltyLookups));
        }

        /// <summary>
        /// Select is deferred, so the lines, and their new Guids, are created only when
        /// TemplateCalendar enumerates the result.
        /// </summary>
        private IEnumerable<ITemplateCalendarLine> FromTemplateCalendarLines(TemplateCalendarLineClipboardModel[] lines, IDictionary<string, Guid> penaltyLookups)
        {
            return lines.Select(i => FromTemplateCalendarLine(i, penaltyLookups));
        }

        private TemplateCalendarLine FromTemplateCalendarLine(TemplateCalendarLineClipboardModel line, IDictionary<string, Guid> penaltyLookups)
        {
            // Keys are the new classification ids looked up by name. A name missing from this
            // request's classifications throws KeyNotFoundException, and a name listed twice on
            // one line makes ToDictionary throw.
            var lineClassifictionValues = line.ClassificationValues.ToDictionary(c => penaltyLookups[c.ClassificationName], c => c.Value);
            return new TemplateCalendarLine(Guid.NewGuid(), line.LineNumber, lineClassifictionValues);
        }

        private IUpdatableResourceCalculationSheet FromCalculationSheetClipboardModel(ResourceCalculationSheetClipboardModel calculationSheets, IEnumerable<GlobalDefinePasteRequestDto> newGlobalDefines)
        {
            // Like the calendar lines, these sheet lines are built lazily when the sheet
            // enumerates them, and each enumeration would create new Guids.
            var newCalculationSheetLines = calculationSheets.Lines.Select(i => FromCalculationSheetLineClipboardModel(i, newGlobalDefines));
            var defines = new ManagedDefines(calculationSheets.ManagedDefines);

            return new ResourceCalculationSheet(newCalculationSheetLines, defines);
        }

        private IResourceCalculationSheetLine FromCalculationSheetLineClipboardModel(ResourceCalculationSheetLineClipboardModel line, IEnumerable<GlobalDefinePasteRequestDto> newGlobalDefines)
        {
            return new ResourceCalculationSheetLine(
                Guid.NewGuid(),
                line.LineNumber,
                line.Description,
                line.Value,
                ProcessPastedDefines(line.Formula, newGlobalDefines));
        }

        /// <summary>
        /// Returns the formula with each pasted define name replaced by its resolved name.
        /// </summary>
        private string ProcessPastedDefines(string formula, IEnumerable<GlobalDefinePasteRequestDto> newGlobalDefines)
        {
            // A blank formula, or a paste with no define renames, is returned unchanged.
            if (string.IsNullOrWhiteSpace(formula) || newGlobalDefines == null)
            {
                return formula;
            }

            // Each rename is applied to the result of the previous one, so order matters. If
            // pasted "Rate" resolves to "Rate_1" and a later entry renames "Rate_1", references
            // first become "Rate_1" and are then renamed again.
            newGlobalDefines.ForEach(conflict => formula = _formulaTransformer.TransformDefineReferences(formula, conflict.PastedName, conflict.ResolvedName));

            return formula;
        }
    }
}
