/*
 * Converts a resource calculation template, together with the result of calculating its sheet,
 * into a clipboard model tree of plain copies. ToClipboardModel builds an id-to-name map of the
 * template's penalty rate classifications and passes it down, so calendar line values, which the
 * template keys by classification id, are stored against classification names instead. The
 * classification list itself is copied without ids, so the name is the only link between the list
 * and the calendar values. The calculation sheet is paired line by line with the result's line
 * results, from which each line's referenced defines are copied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Clipboard
{
    public class ResourceTemplateClipboardDomainService : DomainService, IResourceTemplateClipboardDomainService
    {
        public ResourceTemplateClipboardModel ToClipboardModel(IResourceCalculationTemplate template, IResourceCalculationSheetCalculationResult result)
        {
            // ToDictionary throws if two classifications share an id.
            Dictionary<Guid, string> classificationNames =
                template.PenaltyRateClassificationList.Items.ToDictionary(i => i.Id, i => i.Name);

            return new ResourceTemplateClipboardModel
            {
                Description = template.Description,
                Name = template.Name,
                CalculationSheet = GetCalculationSheet(template.CalculationSheet, result),
                ClassificationList = GetClassificationList(template.PenaltyRateClassificationList),
                TemplateCalendar = GetCalendar(template.TemplateCalendar, classificationNames)
            };
        }

        public TemplateCalendarClipboardModel GetCalendar(IUpdateableTemplateCalendar templateCalendar, IDictionary<Guid, string> classificationNames)
        {
            return new TemplateCalendarClipboardModel
            {
                Lines = templateCalendar.Lines.Select(i => GetCalendarLineClipboardModel(i, classificationNames)).ToList()
            };
        }

        public TemplateCalendarLineClipboardModel GetCalendarLineClipboardModel(ITemplateCalendarLine line, IDictionary<Guid, string> classificationNames)
        {
            return new TemplateCalendarLineClipboardModel
            {
                LineNumber = line.LineNumber,
                ClassificationValues = GetClassificationValues(line.PenaltyRateClassificationValues, classificationNames)
            };
        }

        /// <summary>
        /// Every value must belong to a listed classification; an id missing from
        /// classificationNames makes the indexer throw KeyNotFoundException.
        /// </summary>
        public TemplateCalendarLineClassificationClipboardModel[] GetClassificationValues(IDictionary<Guid, decimal> values, IDictionary<Guid, string> classificationNames)
        {
            return values.Select(kv => new TemplateCalendarLineClassificationClipboardModel
            {
                ClassificationName = classificationNames[kv.Key],
                Value = kv.Value
            }).ToArray();
        }

        public PenaltyRateClassificationListClipboardModel GetClassificationList(IPenaltyRateClassificationList classificationList)
        {
            return new PenaltyRateClassificationListClipboardModel
            {
                Classifications = classificationList.Items.Select(GetClassification).ToArray()
            };
        }

        public PenaltyRateClassificationClipboardModel GetClassification(IPenaltyRateClassification classification)
        {
            // Name, description and factor are copied, but not the id.
            return new PenaltyRateClassificationClipboardModel
            {
                Name = classification.Name,
                Description = classification.Description,
                Factor = classification.Factor
            };
        }

        public ResourceCalculationSheetClipboardModel GetCalculationSheet(IUpdatableResourceCalculationSheet calculationSheet, IResourceCalculationSheetCalculationResult result)
        {
            // Line results are matched to sheet lines by id. Every sheet line needs a result with
            // its id, or lineResults[i.Id] throws, and duplicate result ids make ToDictionary
            // throw.
            Dictionary<Guid, IResourceCalculationSheetLineCalculationResult> lineResults =
                result.LineResults.ToDictionary(i => i.Id);


            // A new Guid is made on each call, so two copies of the same sheet get different ids.
            return new ResourceCalculationSheetClipboardModel
            {
                Id = Guid.NewGuid(),
                Lines = calculationSheet.Lines.
                                         Select(i => GetCalculationLine(i, lineResults[i.Id])).
                                         ToList()
            };
        }

        /// <summary>
        /// Description, formula, line number and value come from the sheet line, while referenced
        /// defines come only from the calculation result, keeping the result's keys.
        /// </summary>
        public ResourceCalculationSheetLineClipboardModel GetCalculationLine(IResourceCalculationSheetLine line, IResourceCalculationSheetLineCalculationResult result)
        {
            return new ResourceCalculationSheetLineClipboardModel
            {
                Description = line.Description,
                Formula = line.Formula,
                LineNumber = line.LineNumber,
                Value = line.Value,
                ReferencedDefines = result.ReferencedDefines.ToDictionary(k => k.Key, v => new ReferencedDefineClipboardModel
                {
                    Scope = v.Value.Scope,
                    Name = v.Value.Name,
                    Description = v.Value.Description,
                    Reference = v.Value.Reference,
                    Value = v.Value.Value
                })
            };
        }
    }
}
