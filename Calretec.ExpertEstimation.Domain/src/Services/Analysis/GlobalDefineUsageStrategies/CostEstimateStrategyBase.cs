/*
 * Builds usage records for one global define across cost estimate lines. Each line whose
 * referenced defines hold that name with global-define scope yields one GlobalDefineUseDto. The
 * DTO is labelled by line number and carries how many times the supplied regex matches that line's
 * formula text.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Calretec.ExpertEstimation.Dtos.Analysis.GlobalDefines;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Analysis.GlobalDefineUsageStrategies
{
    public abstract class CostEstimateStrategyBase : StrategyBase
    {
        protected List<GlobalDefineUseDto> GenerateCostEstimateResult(Guid parentId, Dictionary<int, string> formulaLookup, IEnumerable<ICostEstimateLineCalculationResult> lineResults, string globalDefineName, Regex regularExpression, ActivatorInfoDto activatorInfo = null)
        {
            var results = new List<GlobalDefineUseDto>();

            lineResults.ForEach(lineResult =>
            {
                if (!lineResult.ReferencedDefines.TryGetValue(globalDefineName, out var globalDefine))
                {
                    return;
                }

                if (globalDefine.Scope != DefinedValueType.GlobalDefine)
                {
                    return;
                }

                // formulaLookup must hold every qualifying line number, or the indexer throws
                // KeyNotFoundException. For example, a formula text with two regex matches gives a
                // count of 2.
                var count = regularExpression.Matches(formulaLookup[lineResult.LineNumber]).Count;

                var globalDefineUseDto = new GlobalDefineUseDto(lineResult.Id, parentId, "Cost Estimate Line {0}".FormatWith(lineResult.LineNumber), count, true);

                if (activatorInfo != null)
                {
                    // ChildId and OldChildId are set on the Clone() result, not on the shared
                    // activatorInfo, so each DTO gets its own child id and line number string.
                    var info = activatorInfo.Clone();
                    info.ChildId = lineResult.Id;
                    info.OldChildId = lineResult.LineNumber.ToString();

                    globalDefineUseDto.ActivatorInfo = info;
                }

                results.Add(globalDefineUseDto);
            });

            return results;
        }
    }
}
