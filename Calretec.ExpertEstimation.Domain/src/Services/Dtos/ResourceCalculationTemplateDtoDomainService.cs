/*
 * Converts resource calculation template domain objects into web service transfer objects. It
 * produces template metadata with its penalty rate classifications and calendar, the calculation
 * sheet with its lines and managed defines, and calendar totals. ToDto builds its classification
 * list and calendar through ToClassificationDto and ToTemplateCalendarDto. ToCalculationSheetDto
 * maps sheet lines through ToLineDto and passes the defines, with the project id, to the injected
 * managed-defines service. Calendar line values are keyed by classification id, and their names
 * are looked up in the same template's classification list.
 */
using System.Collections.Generic;
using System.Linq;

using Calretec.ExpertEstimation.Dtos.ResourceCalculationTemplates;
using Calretec.ExpertEstimation.Interfaces;

using calc = Calretec.ExpertEstimation.WebServices.ResourceCalculationTemplate;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos
{
    public class ResourceCalculationTemplateDtoDomainService : DomainService, IResourceCalculationTemplateDtoDomainService
    {
        /// <summary>
        /// Injected in the constructor and used only by ToCalculationSheetDto to build the managed
        /// defines list.
        /// </summary>
        private readonly IManagedDefinesDtoDomainService _managedDefinesDtoDomainService;

        public ResourceCalculationTemplateDtoDomainService
            (IManagedDefinesDtoDomainService managedDefinesDtoDomainService)
        {
            _managedDefinesDtoDomainService = managedDefinesDtoDomainService;
        }

        /// <summary>
        /// The two lock ids are read separately from the classification list and from the calendar,
        /// not from the template itself, so each part keeps its own value in the DTO.
        /// </summary>
        public ResourceCalculationTemplateDto ToDto(IResourceCalculationTemplate template)
        {
            var dto = new ResourceCalculationTemplateDto
                      {
                          Id = template.Id,
                          Name = template.Name,
                          Description = template.Description,

                          PenaltyRateClassificationsLockId = template.PenaltyRateClassificationList.LockId,
                          TemplateCalendarLockId = template.TemplateCalendar.LockId,

                          Classifications = template.PenaltyRateClassificationList.Items
                                                    .Select(ToClassificationDto)
                                                    .ToList(),

                          TemplateCalendar = ToTemplateCalendarDto(template)
                      };
            return dto;
        }

        /// <summary>
        /// The project id is not written to the result; it is only handed to CreateDefinesListDto
        /// along with the sheet's managed defines.
        /// </summary>
        public ResourceCalculationSheetDto
            ToCalculationSheetDto
                (System.Guid projectId,
                 IResourceCalculationTemplate template)
        {
            var dto = new ResourceCalculationSheetDto
                          {
                              Id = template.Id,
                              Name = template.Name,
                              Description = template.Description,

                              Lines = template.CalculationSheet.Lines.Select(ToLineDto).ToList(),

                              ManagedDefines =
                                  _managedDefinesDtoDomainService.CreateDefinesListDto(projectId, template.CalculationSheet.ManagedDefines)
                          }; 
                   
            return dto;
        }

        /// <summary>
        /// Public and also passed as a method group in ToDto; Factor is copied unchanged, with no
        /// rounding or validation.
        /// </summary>
        public calc.PenaltyRateClassificationMetadataDto ToClassificationDto
                                                        (IPenaltyRateClassification penaltyRateClassification)
            => new calc.PenaltyRateClassificationMetadataDto
               {
                   Id = penaltyRateClassification.Id,
                   Name = penaltyRateClassification.Name,
                   Description = penaltyRateClassification.Description,
                   Factor = penaltyRateClassification.Factor
               };

        /// <summary>
        /// The calendar DTO takes Id, Name and Description from the template, not from the calendar
        /// object, so it carries the same identity as the template DTO.
        /// </summary>
        public TemplateCalendarDto ToTemplateCalendarDto(IResourceCalculationTemplate resourceCalculationTemplate)
        {
            // ToDictionary throws ArgumentException if two classifications share an Id. The map is
            // built once and reused for every calendar line.
            var classificationNamesById = resourceCalculationTemplate.PenaltyRateClassificationList
                                                                     .Items
                                                                     .ToDictionary(k => k.Id, v => v.Name);
            var dto = new TemplateCalendarDto
                      {
                          Id = resourceCalculationTemplate.Id,
                          Name = resourceCalculationTemplate.Name,
                          Description = resourceCalculationTemplate.Description,

                          Lines = resourceCalculationTemplate.TemplateCalendar.Lines
                                                             .Select(l => ToTemplateCalendarLineDto(l,
                                                                                                    classificationNamesById))
                                                             .ToList()
                      };

            return dto;
        }

        /// <summary>
        /// Each calculated total is copied field by field; nothing is computed or checked here.
        /// </summary>
        public TemplateCalendarTotalsDto ToTemplateCalendarTotalsDto
                                             (ITemplateCalendarCalculatedTotals templateCalendarTotals)
            => new TemplateCalendarTotalsDto
               {
                   Total = templateCalendarTotals.Total,
                   TotalEquivalentOrdinaryHours = templateCalendarTotals.TotalEquivalentOrdinaryHours,
                   TotalOrdinaryHours = templateCalendarTotals.TotalOrdinaryHours,
                   WorkingDays = templateCalendarTotals.WorkingDays,
                   CycleDays = templateCalendarTotals.CycleDays,
                   CycleWeeks = templateCalendarTotals.CycleWeeks,
                   WorkingWeeks = templateCalendarTotals.WorkingWeeks
               };

        /// <summary>
        /// Values whose key is not in the template's classification map are silently dropped. For
        /// example, a line with values for classifications A, B and an unknown C yields two
        /// entries, A and B, each named from the map.
        /// </summary>
        private calc.TemplateCalendarLineRequestDto
            ToTemplateCalendarLineDto
                (ITemplateCalendarLine line,
                 Dictionary<System.Guid, string> classificationNamesById)
            => new calc.TemplateCalendarLineRequestDto
               {
                   Id = line.Id,
                   LineNumber = line.LineNumber,
                   PenaltyRateClassifications = line.PenaltyRateClassificationValues
                                                    .Where(classificationValue
                                                               => classificationNamesById
                                                                   .ContainsKey(classificationValue.Key))
                                                    .Select(classificationValue
                                                                => new calc.
                                                                    TemplateCalendarLinePenaltyRateClassificationRequestDto
                                                                    {
                                                                        Id = classificationValue.Key,
                                                                        Name =
                                                                            classificationNamesById[classificationValue.Key],
                                                                        Value = classificationValue.Value
                                                                    })
                                                    .ToList()
               };

        /// <summary>
        /// Value and Formula are copied side by side; nothing here evaluates the formula or checks
        /// it against the value.
        /// </summary>
        private calc.LineDto
            ToLineDto
                (IResourceCalculationSheetLine line)
            => new calc.LineDto
               {
                   Id = line.Id,
                   LineNumber = line.LineNumber,
                   Description = line.Description,
                   Value = line.Value,
                   Formula = line.Formula
               };
    }
}
