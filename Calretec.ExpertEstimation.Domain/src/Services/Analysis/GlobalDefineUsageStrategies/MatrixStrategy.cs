/*
 * Finds uses of a global define in the formulas of each matrix cost estimate template in a
 * project. Results nest as a "Matrix" section, then one section per matrix, then one per template,
 * then one entry per formula line with its match count. A matrix that defines the same name itself
 * is skipped whole. Within a template, lines are read only until a formula locally redefines the
 * name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixCostEstimateTemplates;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixDefines;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Dtos.Analysis.GlobalDefines;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Analysis.GlobalDefineUsageStrategies
{
    public class MatrixStrategy : CostEstimateStrategyBase
    {
        private readonly IMatricesRepository _matricesRepository;

        public MatrixStrategy(IMatricesRepository matricesRepository)
        {
            _matricesRepository = matricesRepository;
        }

        public override int Order => 3;

        public override IEnumerable<GlobalDefineUseDto> GetUsage(Guid projectId, string globalDefineName, Regex regex)
        {
            // A new id per call, passed down as the parent id of every matrix section.
            var sectionId = Guid.NewGuid();
            var sectionName = "Matrix";
            return GenerateSectionResult(sectionId, GenerateMatricesResult(sectionId, projectId, globalDefineName, regex), sectionName);
        }

        private List<GlobalDefineUseDto> GenerateMatricesResult(Guid sectionId, Guid projectId, string globalDefineName, Regex regex)
        {
            var allMatrices = _matricesRepository.GetForRead(projectId).ItemsById.Values;
            var result = new List<GlobalDefineUseDto>();
            var globalDefineNameRegExCompatible = globalDefineName.ToRegExCompatibleFormat();
            // Matches the name written as #Name or #[Name], ignoring case; it is tested against
            // matrix define names.
            var regexWithoutHash = new Regex("#{0}|#\\[{0}\\]".FormatWith(globalDefineNameRegExCompatible),
                RegexOptions.IgnoreCase);
            // Matches a local redefinition such as "def(#Rate, 5)" or "DEFINE( #[Rate] , x)": def
            // or define as a whole word, a parenthesis, the name in either form, a comma, then
            // text up to the first closing parenthesis.
            var regexLocalDefine = new Regex("(\\bdef\\b|\\bdefine\\b)\\s*\\(\\s*(#{0}|#\\[{0}\\])\\s*\\,(.+?)\\)"
                .FormatWith(globalDefineNameRegExCompatible), RegexOptions.IgnoreCase);

            allMatrices.ForEach(matrix =>
            {
                result.AddRange(GenerateSectionResult(
                    matrix.Id, 
                    GenerateMatrixResult(matrix, regex, regexWithoutHash, regexLocalDefine),
                    matrix.Name, sectionId));
            });

            return result;
        }

        private List<GlobalDefineUseDto> GenerateMatrixResult(
            IMatrix matrix, 
            Regex regex, 
            Regex regexWithoutHash,
            Regex regexLocalDefine)
        {
            var result = new List<GlobalDefineUseDto>();

            // A matrix-level define with this name shadows the global one, so none of the matrix's
            // templates are scanned.
            if (matrix.MatrixDefineList.Items.Any(i => regexWithoutHash.Match(i.Name).Success))
                return result;

            matrix.MatrixCostEstimateTemplateList.Items.ForEach(template =>
            {
                result.AddRange(GenerateSectionResult(
                    template.Id,
                    GenerateMatrixTemplateResult(template, regex, regexLocalDefine),
                    template.Name,
                    matrix.Id));
            });

            return result;
        }

        private List<GlobalDefineUseDto> GenerateMatrixTemplateResult(
            MatrixCostEstimateTemplate template, 
            Regex regex,
            Regex regexLocalDefine)
        {
            var result = new List<GlobalDefineUseDto>();

            var localDefineDetected = false;

            // Lines are visited in order, and once the flag is set every later line returns early,
            // so only lines before the redefinition count.
            template.CostEstimate.Lines.ForEach(line =>
            {
                if (localDefineDetected || line.Formula.IsNullOrWhiteSpace())
                    return;

                // The redefining line itself is not counted, even if the regex matches it.
                if (regexLocalDefine.Match(line.Formula).Success)
                {
                    localDefineDetected = true;
                    return;
                }

                // The caller's regex defines a use; for example, "#Rate * #Rate" gives matchCount
                // 2, while lines with 0 matches are left out.
                var matchCount = regex.Matches(line.Formula).Count;
                if (matchCount == 0)
                    return;

                result.Add(new GlobalDefineUseDto(line.Id, template.Id, "Cost Estimate Line {0}".FormatWith(line.LineNumber), matchCount, true));
            });

            return result;
        }
    }
}
