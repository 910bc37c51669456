/*
 * Reports where a global define is used in a project's resource calculation templates, as a flat
 * list of tree nodes. Each stored calculation result is processed only if its template still
 * exists. Its line results are paired with the template's formulas, and each match count becomes a
 * leaf node. A template node then sums those leaves, and the base class appends one section node
 * over all templates. Within a template the template node comes before its line nodes, and the
 * section node comes last.
 */
using Calretec.ExpertEstimation.Domain.Entities.ResourceCalculationSheetCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceCalculationTemplatesAggregate;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Dtos.Analysis.GlobalDefines;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Calretec.ExpertEstimation.Domain.Services.Analysis.GlobalDefineUsageStrategies
{
    public class ResourceTemplateStrategy : StrategyBase
    {
        private readonly IResourceCalculationTemplatesRepository _resourceCalculationTemplatesRepository;
        private readonly IResourceCalculationSheetCalculationResultsRepository _resourceCalculationSheetCalculationResultsRepository;

        public ResourceTemplateStrategy(
            IResourceCalculationTemplatesRepository resourceCalculationTemplatesRepository,
            IResourceCalculationSheetCalculationResultsRepository resourceCalculationSheetCalculationResultsRepository)
        {
            _resourceCalculationTemplatesRepository = resourceCalculationTemplatesRepository;
            _resourceCalculationSheetCalculationResultsRepository = resourceCalculationSheetCalculationResultsRepository;
        }
        public override int Order => 7;

        public override IEnumerable<GlobalDefineUseDto> GetUsage(Guid projectId, string globalDefineName, Regex regex)
        {
            // A fresh id each call, so the section node's id differs between calls, while template
            // and line nodes use stored ids.
            var sectionId = Guid.NewGuid();
            var sectionName = "Resource Calculation Templates";
            return GenerateSectionResult(sectionId, GetResourceTemplateUsage(projectId, globalDefineName, sectionId, regex), sectionName);
        }

        private List<GlobalDefineUseDto> GetResourceTemplateUsage(
            Guid projectId,
            string globalDefineName,
            Guid parentNodeId,
            Regex regularExpression)
        {
            var results = new List<GlobalDefineUseDto>();

            // Templates are keyed by Id, and ToDictionary throws if two templates share an Id.
            var templatesLookup = _resourceCalculationTemplatesRepository.GetForRead(projectId)
                .Items
                .ToDictionary(i => i.Id);

            _resourceCalculationSheetCalculationResultsRepository.GetForRead(projectId).Items.ForEach(templateResult =>
            {
                // Results whose template is not among the project's templates produce no nodes.
                if (!templatesLookup.TryGetValue(templateResult.TemplateId, out var template))
                {
                    return;
                }
                // The template's formulas are keyed by line number so each line result can find
                // the formula it was calculated from; duplicate line numbers in a sheet make
                // ToDictionary throw.
                var moduleResults = GetCalculationSheetUsage(
                    templateResult.LineResults,
                    template.CalculationSheet.Lines.ToDictionary(i => i.LineNumber, i => i.Formula),
                    globalDefineName,
                    templateResult.TemplateId,
                    regularExpression);

                // Templates with no matching line get no node. Otherwise the template node's total
                // is the sum of its line leaves, e.g. lines with 2 and 1 matches give 3.
                if (moduleResults.Any())
                {
                    var sectionUsage = moduleResults.UsageCount();
                    var name = templatesLookup[templateResult.TemplateId].Name;
                    var section = new GlobalDefineUseDto(
                        templateResult.TemplateId,
                        parentNodeId,
                        name,
                        sectionUsage,
                        false);
                    results.Add(section);
                    results.AddRange(moduleResults);
                }
            });

            return results;
        }


        private IEnumerable<GlobalDefineUseDto> GetCalculationSheetUsage(
            List<IResourceCalculationSheetLineCalculationResult> lineResults,
            Dictionary<int, string> formulaLookup,
            string globalDefineName,
            Guid templateId,
            Regex regularExpression)
        {
            var result = new List<GlobalDefineUseDto>();
            var parentInfo = templateId.ToString();
            lineResults.ForEach(lineResult =>
            {
                // A line counts only if its calculation recorded the define under this calvetro name
                // and in global scope; a local define with the same name is ignored.
                if (lineResult.ReferencedDefines.TryGetValue(globalDefineName, out var globalResult))
                {
                    if (globalResult.Scope != Enums.DefinedValueType.GlobalDefine)
                    {
                        return;
                    }
                    // The use count is the number of regex matches in the line's formula. A line
                    // that recorded the define but whose formula yields no match still becomes a
                    // leaf with 0 uses. A line number absent from formulaLookup makes the indexer
                    // throw KeyNotFoundException.
                    var uses = regularExpression.Matches(formulaLookup[lineResult.LineNumber]).Count;

                    // Line nodes are leaves parented to the template node, so UsageCount totals
                    // them. ActivatorInfo carries the template id, the line id and the line number
                    // as text.
                    var dto = new GlobalDefineUseDto(
                        lineResult.Id,
                        templateId,
                        "Calculation Sheet Line Number {0}".FormatWith(lineResult.LineNumber),
                        uses,
                        true)
                    {
                        ActivatorInfo = new ActivatorInfoDto(
                            ProjectMessageTypes.ProjectMessageSource.ResourceCalculationSheet,
                            templateId,
                            lineResult.Id,
                            parentInfo,
                            lineResult.LineNumber.ToString())
                    };

                    result.Add(dto);
                }
            });
            return result;
        }
    }
}
