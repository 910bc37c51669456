/*
 * Converts a project's resource calculation templates to plain reinsert models and rebuilds
 * templates from such models. ToReinsertModel walks a template through its calculation sheet,
 * managed defines, template calendar and penalty rate classification list, copying Ids and values
 * into arrays. FromReinsertModels goes the other way. It loads the project's templates aggregate
 * for writing through the shared unit of work and rebuilds each child object from its model. It
 * then hands them to the aggregate's ReinsertTemplate and turns each reinserted template into a
 * DTO for the response. Template, sheet line, calendar line and classification Ids survive the
 * round trip, while the calendar and classification list get new Ids.
 */
using Calretec.ExpertEstimation.Domain.Entities.ResourceCalculationTemplatesAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceCalculationTemplatesAggregate.PenaltyRateClassifications;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Domain.Translation.CostEstimates;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

using Calretec.ExpertEstimation.ReInsert;
using Calretec.ExpertEstimation.WebServices.ResourceCalculationTemplate;

namespace Calretec.ExpertEstimation.Domain.Services.ReInsert
{
    /// <summary>
    /// The base class receives the unit of work and exposes it as UnitOfWork, which
    /// FromReinsertModels passes to the repository when loading the aggregate for writing.
    /// </summary>
    public class ResourceCalculationTemplateReinsertDomainService : DomainServiceThatWritesAggregates, IResourceCalculationTemplateReinsertDomainService
    {
        /// <summary>
        /// Supplies the per-project templates aggregate for writing; only FromReinsertModels uses
        /// it.
        /// </summary>
        private readonly IResourceCalculationTemplatesRepository _resourceCalculationTemplatesRepository;
        /// <summary>
        /// Turns each reinserted template into the DTO returned in the response.
        /// </summary>
        private readonly IResourceCalculationTemplateDtoDomainService _resourceCalculationTemplateDtoDomainService;

        public ResourceCalculationTemplateReinsertDomainService(
            IUnitOfWork unitOfWork,
            IResourceCalculationTemplatesRepository resourceCalculationTemplatesRepository,
            IResourceCalculationTemplateDtoDomainService resourceCalculationTemplateDtoDomainService) : base(unitOfWork)
        {
            _resourceCalculationTemplatesRepository = resourceCalculationTemplatesRepository;
            _resourceCalculationTemplateDtoDomainService = resourceCalculationTemplateDtoDomainService;
        }

        /// <summary>
        /// The template's calculation sheet, calendar and classification list are each dereferenced
        /// without a null check, so all three must be set; the result carries everything
        /// FromReinsertModels needs to rebuild the template.
        /// </summary>
        public ResourceCalculationTemplateReinsertModel ToReinsertModel(IResourceCalculationTemplate resourceCalculationTemplate)
        {
            return new ResourceCalculationTemplateReinsertModel
            {
                Id = resourceCalculationTemplate.Id,
                Name = resourceCalculationTemplate.Name,
                Description = resourceCalculationTemplate.Description,
                CalculationSheet = ToCalculationSheetReinsertModel(resourceCalculationTemplate.CalculationSheet),
                TemplateCalendar = ToTemplateCalendarReinsertModel(resourceCalculationTemplate.TemplateCalendar),
                ClassificationList = ToClassificationList(resourceCalculationTemplate.PenaltyRateClassificationList),
            };
        }

        private TemplateCalendarReinsertModel ToTemplateCalendarReinsertModel(IUpdateableTemplateCalendar templateCalendar)
        {
            return new TemplateCalendarReinsertModel
            {
                Lines = templateCalendar.Lines.Select(ToTemplateCalendarLineReinsertModel).ToArray(),
            };
        }

        /// <summary>
        /// Each entry of the line's classification dictionary becomes one Id/Value pair, in the
        /// dictionary's enumeration order; FromTemplateCalendarLine turns the pairs back into a
        /// dictionary.
        /// </summary>
        private TemplateCalendarLineReinsertModel ToTemplateCalendarLineReinsertModel(ITemplateCalendarLine line)
        {
            return new TemplateCalendarLineReinsertModel
            {
                Id = line.Id,
                LineNumber = line.LineNumber,
                ClassificationValues = line.PenaltyRateClassificationValues.Select(ToClassificationValueReinsertModel).ToArray()
            };
        }

        private TemplateCalendarLineClassificationReinsertModel ToClassificationValueReinsertModel(KeyValuePair<Guid, decimal> kvp)
        {
            return new TemplateCalendarLineClassificationReinsertModel
            {
                Id = kvp.Key,
                Value = kvp.Value
            };
        }

        /// <summary>
        /// Only the classifications are copied; the list's own Id is not kept, and a new one is
        /// generated on the way back in.
        /// </summary>
        private PenaltyRateClassificationListReinsertModel ToClassificationList(IPenaltyRateClassificationList penaltyRateClassificationList)
        {
            return new PenaltyRateClassificationListReinsertModel
            {
                Classifications = penaltyRateClassificationList.Items.Select(ToClassificationReinsertModel).ToArray(),
            };
        }

        private PenaltyRateClassificationReinsertModel ToClassificationReinsertModel(IPenaltyRateClassification classification)
        {
            return new PenaltyRateClassificationReinsertModel
            {
                Id = classification.Id,
                Name = classification.Name,
                Description = classification.Description,
                Factor = classification.Factor
            };
        }

        /// <summary>
        /// Managed defines go through the shared ManagedDefineTranslation, and
        /// FromReInsertManagedDefine rebuilds them field by field.
        /// </summary>
        private ResourceCalculationSheetReinsertModel ToCalculationSheetReinsertModel(IUpdatableResourceCalculationSheet calculationSheet)
        {
            return new ResourceCalculationSheetReinsertModel
            {
                Lines = calculationSheet.Lines.Select(ToCalculationSheetLineReinsertModel).ToArray(),
                ManagedDefines = calculationSheet.ManagedDefines.Defines.Select(ManagedDefineTranslation.ToReinsertModel).ToArray(),
            };
        }

        /// <summary>
        /// Each sheet line keeps its Id, number, description, value and formula, the same five
        /// values FromCalculationSheetLineReinsertModel passes back to
        /// ResourceCalculationSheetLine.
        /// </summary>
        private ResourceCalculationSheetLineReinsertModel ToCalculationSheetLineReinsertModel(IResourceCalculationSheetLine line)
        {
            return new ResourceCalculationSheetLineReinsertModel
            {
                Id = line.Id,
                LineNumber = line.LineNumber,
                Description = line.Description,
                Value = line.Value,
                Formula = line.Formula,
            };
        }

        public ReinsertResourceCalculationTemplatesResponse FromReinsertModels(
            Guid projectId, IEnumerable<ResourceCalculationTemplateReinsertModel> models)
        {
            // The aggregate is loaded once per call and shared by every model, so all templates in
            // the batch are reinserted into the same project aggregate.
            var aggregate = _resourceCalculationTemplatesRepository.GetForWrite(projectId, UnitOfWork);
            // Select is lazy, so no ReinsertTemplate call happens here; each template is
            // reinserted when the ToList below enumerates the query, once per model, and
            // enumerating reinsertedModels again would repeat the calls.
            var reinsertedModels = models.Select(m => aggregate.ReinsertTemplate(
                projectId,
                m.Id,
                m.Name,
                m.Description,
                FromCalculationSheetReinsertModel(m.CalculationSheet),
                FromTemplateCalendarReinsertModel(m.TemplateCalendar),
                FromClassificationListReinsertModel(m.ClassificationList)
            ));

            return new ReinsertResourceCalculationTemplatesResponse
            {
                ReinsertedCalculationTemplates = reinsertedModels.Select(_resourceCalculationTemplateDtoDomainService.ToDto).ToList()
            };
        }

        private IUpdateableTemplateCalendar FromTemplateCalendarReinsertModel(TemplateCalendarReinsertModel templateCalendar)
        {
            // The calendar gets a fresh Id on every reinsert, unlike its lines, which keep the Ids
            // from the model.
            return new TemplateCalendar(Guid.NewGuid(), FromTemplateCalendarLines(templateCalendar.Lines));
        }

        private IEnumerable<ITemplateCalendarLine> FromTemplateCalendarLines(TemplateCalendarLineReinsertModel[] lines)
        {
            return lines.Select(FromTemplateCalendarLine);
        }

        private TemplateCalendarLine FromTemplateCalendarLine(TemplateCalendarLineReinsertModel line)
        {
            // ToDictionary throws if a line lists the same classification Id twice, so each Id may
            // appear at most once per line; an empty list gives an empty dictionary.
            return new TemplateCalendarLine(line.Id, line.LineNumber,
                line.ClassificationValues.ToDictionary(c => c.Id,
                    c => c.Value));
        }

        private PenaltyRateClassificationList FromClassificationListReinsertModel(PenaltyRateClassificationListReinsertModel classificationList)
        {
            // A new list Id is generated here, while each classification inside keeps its own Id.
            return new PenaltyRateClassificationList(Guid.NewGuid(),
                classificationList.Classifications.Select(FromClassificationReinsertModel));
        }

        private PenaltyRateClassification FromClassificationReinsertModel(PenaltyRateClassificationReinsertModel classification)
        {
            // The classification keeps the Id from the model, which the calendar lines refer to.
            return new PenaltyRateClassification(classification.Name, classification.Description, classification.Factor) { Id = classification.Id };
        }

        private IUpdatableResourceCalculationSheet FromCalculationSheetReinsertModel(
            ResourceCalculationSheetReinsertModel calculationSheet)
        {
            // The sheet is built without an Id of its own; its lines keep theirs, and the managed
            // defines come from FromReInsertManagedDefine, which accepts a missing define list.
            return new ResourceCalculationSheet(
                calculationSheet.Lines.Select(FromCalculationSheetLineReinsertModel),
                new Entities.ManagedDefines.ManagedDefines(FromReInsertManagedDefine(calculationSheet.ManagedDefines)));
        }

        private IResourceCalculationSheetLine FromCalculationSheetLineReinsertModel(
            ResourceCalculationSheetLineReinsertModel line)
        {
            return new ResourceCalculationSheetLine(line.Id, line.LineNumber, line.Description, line.Value, line.Formula);
        }

        private IEnumerable<IManagedDefine> FromReInsertManagedDefine(IEnumerable<ManagedDefineReInsertModel> managedDefines)
        {
            // A non-null list is copied eagerly with ToArray, in the order given, and each define
            // is rebuilt from eight values including its spreadsheet references.
            var defines = managedDefines?.Select(v => new Entities.ManagedDefines.ManagedDefine(
                v.OrderNumber,
                v.Name,
                v.Description,
                v.Value,
                v.SpreadsheetId,
                v.SpreadsheetNamedReference,
                v.TokenisedSpreadsheetNamedReference,
                v.Reference)).ToArray();

            // A null define list yields an empty array rather than null, so the ManagedDefines
            // constructor always receives a collection.
            return defines ?? new IManagedDefine[] { };
        }
    }
}
