/*
 * Produces the four built-in resource types, Labour, Material, Plant and Subcontract, in that
 * fixed order. The RoMar and AdjMar arrays are parsed into decimals and divided by 100. The values
 * at index 0 to 3 supply the risk-and-opportunities and pre-margin adjustment percentages of the
 * type in the same position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Import.Model;
using Calretec.ExpertEstimation.ImportExport.Model;

namespace Calretec.ExpertEstimation.Import.Mappers
{
    public class ResourceTypeMarginMapper : IResourceTypeMarginMapper
    {
        private readonly Func<string, IArrayParser> _arrayParser;
        private readonly Func<string, IResourceTypeMarginParser> _resourceTypeMarginParserFactory;

        public ResourceTypeMarginMapper
        (
            Func<string, IArrayParser> arrayParser,
            Func<string, IResourceTypeMarginParser> resourceTypeMarginParserFactory
        )
        {
            _arrayParser = arrayParser;
            _resourceTypeMarginParserFactory = resourceTypeMarginParserFactory;
        }

        public IEnumerable<ResourceTypeExportModel> Map(IResourceTypeMargins vobase)
        {
            // A stored 5 becomes 0.05. Each parsed element must be a boxed decimal, or Cast
            // throws. A blank string gives four zeros.
            var roMargins = vobase.RoMar.IsNullOrWhiteSpace() == false
                ? _arrayParser(vobase.RoMar).Parse().Cast<decimal>().Select(v => v / 100.0M).ToArray()
                : new decimal[4];

            var pmMargins = vobase.AdjMar.IsNullOrWhiteSpace() == false
                ? _arrayParser(vobase.AdjMar).Parse().Cast<decimal>().Select(v => v / 100.0M).ToArray()
                : new decimal[4];

            // Map is an iterator, so parsing runs only when the result is enumerated, and again on
            // each enumeration.
            yield return GetResourceType("Labour", vobase.DcLabMar, vobase.OhLabMar, roMargins.GetValueAtIndexOrDefault(0), pmMargins.GetValueAtIndexOrDefault(0));
            yield return GetResourceType("Material", vobase.DcMatMar, vobase.OhMatMar, roMargins.GetValueAtIndexOrDefault(1), pmMargins.GetValueAtIndexOrDefault(1));
            yield return GetResourceType("Plant", vobase.DcPltMar, vobase.OhPltMar, roMargins.GetValueAtIndexOrDefault(2), pmMargins.GetValueAtIndexOrDefault(2));
            yield return GetResourceType("Subcontract", vobase.DcSubMar, vobase.OhSubMar, roMargins.GetValueAtIndexOrDefault(3), pmMargins.GetValueAtIndexOrDefault(3));
        }

        private ResourceTypeExportModel GetResourceType(string name, string direct, string overhead, decimal ro, decimal pm)
        {
            return new ResourceTypeExportModel
            {
                IsBuiltIn = true,
                Name = name,
                RiskOpportunitiesMarginPercentage = ro,
                PremarginAdjustmentsMarginPercentage = pm
            };
        }

        /// <summary>
        /// Reads the OVERALL margin through a parser built for the given array and turns the
        /// percentage into a fraction.
        /// </summary>
        private decimal GetOverallPercentage(string array)
        {
            return _resourceTypeMarginParserFactory.Invoke(array).OverallMargin / 100.0M;
        }
    }
}
