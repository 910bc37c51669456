/*
 * Builds a nested report tree from a flat dictionary of codes and their allocation results, where
 * each code points to its parent through ParentId. MapCodes picks the entries under a given parent
 * and recurses into any that have children. Each node gets resource usage and carbon factor totals
 * rolled up from its own result and those of all its descendants. Paths are built by joining names
 * with a backslash, and only leaf codes carry unit, quantity and income.
 */
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Domain.Entities.CodeSetAllocationAggregate;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.CodeSets;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos
{
    public class CodeReportDtoDomainService : DomainService, ICodeReportDtoDomainService
    {
        private readonly IResourceUsageReportDtoDomainService _resourceUsageReportDtoDomainService;

        public CodeReportDtoDomainService(IResourceUsageReportDtoDomainService resourceUsageReportDtoDomainService)
        {
            _resourceUsageReportDtoDomainService = resourceUsageReportDtoDomainService;
        }

        /// <summary>
        /// Callers pass the parent id of the wanted roots, and a blank codePath so that root paths
        /// are the bare code name.
        /// </summary>
        public List<CodeForCodeSetReportDto> MapCodes(IDictionary<ICode, ICodeAllocationResult> codeResultsByCode, Guid parentLevelId, string codePath, ResourceUsageCalculator resourceUsageCalculator)
        {
            if (codeResultsByCode is null)
            {
                throw new ArgumentNullException(nameof(codeResultsByCode));
            }

            var codeForCodeSetReport = new List<CodeForCodeSetReportDto>();

            foreach (var codeResultByCode in codeResultsByCode.Where(c => c.Key.ParentId == parentLevelId))
            {
                var code = codeResultByCode.Key;
                var result = codeResultByCode.Value;
                // A code is a level only if some other entry names it as parent, which decides
                // between recursing and filling leaf fields.
                var isLevel = codeResultsByCode.Any(i => i.Key.ParentId == code.Id);

                var currentCodePath = GetPath(codePath, code.Name);

                var codeForCodeSetReportDto = new CodeForCodeSetReportDto
                {
                    Name = code.Name,
                    Description = code.Description,
                    IsLevel = isLevel,
                    CodeSetPath = currentCodePath
                };

                // The rolled-up totals cover the code's whole subtree, so a level shows the sum of
                // everything beneath it.
                var combinedResourceUsage = CombineResourceUsage(code.Id, result, codeResultsByCode);

                codeForCodeSetReportDto.ResourceUsage = _resourceUsageReportDtoDomainService.Map(combinedResourceUsage, resourceUsageCalculator);
                codeForCodeSetReportDto.CarbonFactorTotals = CombineCarbonFactorUsage(code.Id, result, codeResultsByCode);

                // code set level doesnt have unit, quantity or income so leave blank
                if (isLevel)
                {
                    codeForCodeSetReportDto.Codes = MapCodes(codeResultsByCode, code.Id, currentCodePath, resourceUsageCalculator);
                }    
                else
                {
                    codeForCodeSetReportDto.Unit = code.Unit;
                    codeForCodeSetReportDto.Quantity = code.Quantity;
                    codeForCodeSetReportDto.Income = result?.Income;
                }

                codeForCodeSetReport.Add(codeForCodeSetReportDto);
            }

            return codeForCodeSetReport;
        }


        /// <summary>
        /// Recursive: gathers the code's own usage, when present, plus one combined usage per child
        /// built the same way, then wraps them in a new ResourceUsage.
        /// </summary>
        private ResourceUsage CombineResourceUsage(Guid codeId, ICodeAllocationResult codeResult, IDictionary<ICode, ICodeAllocationResult> codeResultsByCode)
        {
            var resourceUsages = new List<ResourceUsage>();

            if (codeResult != null && codeResult.ResourceUsage != null)
            {
                resourceUsages.Add(codeResult.ResourceUsage);
            }

            var childCodes = codeResultsByCode.Keys.Where(c => c.ParentId == codeId).ToArray();
            
            if (childCodes.Any())
            {
                // A child's result may be null, and the child call then adds only that child's
                // descendants.
                resourceUsages.AddRange(childCodes.Select(c => CombineResourceUsage(c.Id, codeResultsByCode[c], codeResultsByCode)));
            }

            return new ResourceUsage(resourceUsages, decimal.One, false);
        }

        private static Dictionary<Guid, decimal> CombineCarbonFactorUsage(Guid codeId, ICodeAllocationResult codeResult, IDictionary<ICode, ICodeAllocationResult> codeResultsByCode)
        {
            var totals = new Dictionary<Guid, decimal>();

            // Walks the subtree depth-first, merging every non-null CarbonFactorUsage into the
            // single shared totals dictionary.
            void AddResult(Guid id, ICodeAllocationResult result)
            {
                if (result?.CarbonFactorUsage != null)
                {
                    totals.MergeDecimalLookups(result.CarbonFactorUsage);
                }

                var childCodes = codeResultsByCode.Keys.Where(c => c.ParentId == id).ToArray();

                if (childCodes.Any())
                {
                    foreach (var childCode in childCodes)
                    {
                        AddResult(childCode.Id, codeResultsByCode[childCode]);
                    }
                }
            }

            AddResult(codeId, codeResult);

            return totals;
        }

        /// <summary>
        /// For example, GetPath("Walls", "Brick") gives "Walls\Brick", while a path that
        /// IsNullOrWhiteSpace treats as blank returns the name alone.
        /// </summary>
        public static string GetPath(string existingPath, string itemName)
        {
            if (existingPath.IsNullOrWhiteSpace())
            {
                return itemName;
            }

            return existingPath + "\\" + itemName;
        }
    }
}
