/*
 * Converts one legacy comparison record into a quotation export model. The record's Quotation text
 * is parsed into rows, each tagged by its first element. RES rows become comparison resources and
 * QTR rows become quoters. QTD rows become per-quoter quote lines, QTI rows become per-quoter cost
 * estimate lines, and ORG rows fill the built-in "Original Values" quote. The quoter pass stores
 * the selected quoter name in a shared field that the quote builders read afterwards, so the
 * quoters must be enumerated before the details are built.
 */
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Import.Model;
using Calretec.ExpertEstimation.ImportExport.Migrations.ToVersion81;
using Calretec.ExpertEstimation.ImportExport.Migrations.ToVersion81.Models;
using Calretec.ExpertEstimation.ImportExport.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Import.Mappers
{
    public class ComparisonMapper : IComparisonMapper
    {
        /// <summary>
        /// Called once for each packed array string that has to be read, with that string as its
        /// argument.
        /// </summary>
        private readonly Func<string, IArrayParser> _arrayParser;

        /// <summary>
        /// Holds the selected quoter name for the comparison being mapped, and the private builders
        /// read and write it. Two calls running at once on one instance would overwrite each
        /// other's value.
        /// </summary>
        private string _selectedQuoter = string.Empty;

        public ComparisonMapper(Func<string, IArrayParser> arrayParser)
        {
            _arrayParser = arrayParser;
        }

        public QuotationComparisonExportModel MapQuotationComparision(VOComparison voComparison, ImportResult importResult)
        {
            // The field is reset on every call because it keeps its value from the previous
            // comparison. "Original Values" stays selected when no QTR row carries the selected
            // flag.
            _selectedQuoter = "Original Values";

            var comparisonName = voComparison.CmpName.Trim();
            var legacyComparisonModel = new QuotationComparisonLegacyExportModel { Name = comparisonName };

            var comparisonResources = new List<QuotationComparisonResourceLegacyExportModel>();
            var quotationQuotersList = new List<QuotationComparisonQuoterLegacyExportModel>();
            var legacyQuoteModels = new List<QuoteExportLegacyModel>();

            // Every parsed entry is cast to object[], so a non-array entry throws
            // InvalidCastException once the sequence is enumerated. Each of the five Where filters
            // below enumerates this lazy sequence separately.
            var comparisonCostCode = _arrayParser(voComparison.Quotation).Parse().Cast<object[]>();

            var resElements = comparisonCostCode.Where((object[] ce) => ce[0] as string == "RES");
            var qtrElements = comparisonCostCode.Where((object[] ce) => ce[0] as string == "QTR");
            var qtdElements = comparisonCostCode.Where((object[] ce) => ce[0] as string == "QTD");
            var qtiElements = comparisonCostCode.Where((object[] ce) => ce[0] as string == "QTI");
            var orgElements = comparisonCostCode.Where((object[] ce) => ce[0] as string == "ORG");

            // This line must run first, because enumerating the quoter iterator is what sets
            // _selectedQuoter, and CreateQuotationDetails reads that field to set SelectedQuote.
            quotationQuotersList.AddRange(CreateQuotationQuoters(qtrElements));
            // The RES iterator only runs while AddRange enumerates it, so a RES row with an
            // unknown resource name throws ExpertEstimationException from this line.
            comparisonResources.AddRange(CreateQuotationResources(resElements, comparisonName, importResult));
            legacyQuoteModels.AddRange(CreateQuotationDetails(qtdElements, orgElements, qtiElements, importResult.StubResourceIdByName, importResult));

            legacyComparisonModel.QuotersList = new QuotationComparisonQuotersListLegacyExportModel
            {
                Quoters = quotationQuotersList.ToArray()
            };
            legacyComparisonModel.QuotationComparisonDetails = new QuotationComparisonDetailsLegacyExportModel
            {
                Quotes = legacyQuoteModels.ToArray()
            };

            // The one legacy model and all comparison resources go to the migration together. Only
            // the first quotation of its result is returned below.
            var quotations = MigrateQuotationComparisonModel.GetQuotations(new[] { legacyComparisonModel }, comparisonResources.ToArray());

            // Example: a QTR row named "Subcontractor A" with the selected flag sets the field to
            // that name, so every resource in the RES rows gets IsQuotedRate. A flagged row named
            // "Original values" is first renamed to "Original Values", so it marks nothing.
            if (_selectedQuoter != "Original Values")
            {
                UpdateResourcesAsQuoted(importResult, comparisonResources);
            }

            return quotations.First();
        }

        /// <summary>
        /// Indexes the project's resources by Id and sets IsQuotedRate on each one matching a
        /// comparison resource. Comparison resources with no matching project resource are skipped.
        /// </summary>
        private void UpdateResourcesAsQuoted(ImportResult importResult, List<QuotationComparisonResourceLegacyExportModel> comparisonResources)
        {
            var resourceDictionary = importResult.Project.ResourceSchedule.Resources.ToDictionaryWithCapacity(r => r.Id);

            comparisonResources.ForEach(r =>
            {
                if (resourceDictionary.TryGetValue(r.ResourceId, out var resource))
                {
                    resource.IsQuotedRate = true;
                }
            });
        }

        /// <summary>
        /// Builds one quote for each quoter name found in QTD rows and appends the original-values
        /// quote last. A QTD row is read as tag, quoter, resource name, rate, factor, state and
        /// currency, in index order.
        /// </summary>
        private IEnumerable<QuoteExportLegacyModel> CreateQuotationDetails(
            IEnumerable<object[]> qtdElements,
            IEnumerable<object[]> orgElements,
            IEnumerable<object[]> qtiElements,
            IDictionary<string, Guid> resourceIdsByName,
            ImportResult importResult)
        {
            // This quote is built first, and its SelectedQuote is fixed at this point from
            // _selectedQuoter, which the quoter pass has already set.
            var originalQuoterQuoteExportModel = CreateOriginalQuoterQuoteExportModel(orgElements, importResult);

            var quoteLineExportModelsByQuoterName = new Dictionary<string, List<QuoteLineLegacyExportModel>>();
            var costEstimateLineExportModelsByQuoterName = new Dictionary<string, List<CostEstimateLineExportModel>>();

            // QTD rows are grouped by quoter name. A resource name that is not in
            // StubResourceIdByName throws ExpertEstimationException.
            foreach (var ce in qtdElements)
            {
                var quoterName = (string)ce[1];

                if (!quoteLineExportModelsByQuoterName.ContainsKey(quoterName))
                {
                    quoteLineExportModelsByQuoterName[quoterName] = new List<QuoteLineLegacyExportModel>();
                }

                quoteLineExportModelsByQuoterName[quoterName].Add(new QuoteLineLegacyExportModel
                {
                    CurrencyCode = (string)ce[6],
                    Factor = ce[4].AsDecimal(),
                    OriginalState = ce[5].AsInt().AsResourceState(true),
                    QuotersRate = ce[3].AsDecimal(),
                    ResourceId = RetrieveResourceIdFromName(importResult, ((string)ce[2]).Trim())
                });
            }

            foreach (var ce in qtiElements)
            {
                var quoterName = (string)ce[1];

                if (!costEstimateLineExportModelsByQuoterName.ContainsKey(quoterName))
                {
                    costEstimateLineExportModelsByQuoterName[quoterName] = new List<CostEstimateLineExportModel>();
                }

                var resourceName = ((string)ce[2]).Trim();

                // LineNumber counts from 1 within each quoter, because Count is read before Add
                // runs. Quantity is ce[3] times ce[4], so 2 and 5 give 10. Unlike QTD rows, an
                // unknown resource name here does not throw and goes through GetValueOrDefault
                // instead.
                costEstimateLineExportModelsByQuoterName[quoterName].Add(new CostEstimateLineExportModel
                {
                    LineNumber = costEstimateLineExportModelsByQuoterName[quoterName].Count + 1,
                    ResourceId = resourceIdsByName.GetValueOrDefault(resourceName),
                    Quantity = ce[3].AsDecimal() * ce[4].AsDecimal()
                });
            }

            // Only quoters that have QTD rows get a quote. QTI rows for a quoter with no QTD rows
            // are dropped, and a quoter without QTI rows gets an empty line list.
            var legacyExportModels = quoteLineExportModelsByQuoterName.Select(q => new QuoteExportLegacyModel
            {
                QuoterName = q.Key,
                QuoteLines = q.Value.ToArray(),
                SelectedQuote = q.Key == _selectedQuoter,
                CostEstimate = new CostEstimateExportModel
                {
                    EstimateRepresents = EstimateRepresents.Total,
                    Mode = CostEstimateCalculationMode.Quantity,
                    Lines = costEstimateLineExportModelsByQuoterName.TryGetValue(q.Key, out var lines) ? lines : new List<CostEstimateLineExportModel>()
                }
            }).ToList();

            legacyExportModels.Add(originalQuoterQuoteExportModel);

            return legacyExportModels;
        }

        /// <summary>
        /// This is a lazy iterator, so none of it runs, and _selectedQuoter stays unchanged, until
        /// the caller enumerates it. A QTR row is read as tag, name, factor and selected flag. The
        /// built-in original quoter is yielded last after all rows.
        /// </summary>
        private IEnumerable<QuotationComparisonQuoterLegacyExportModel> CreateQuotationQuoters(IEnumerable<object[]> qtrElements)
        {
            const string originalValues = "Original Values";

            var originalValuesQuoter = CreateOriginalQuoter();
            bool selectedFound = false;
            bool nonOriginalValuesQuoterFound = false;

            foreach (var ce in qtrElements)
            {
                nonOriginalValuesQuoterFound = true;
                var quoterName = (string)ce[1];

                // The lower-case spelling is folded into "Original Values" so it matches the
                // string comparisons used elsewhere in this class.
                if (quoterName == "Original values")
                {
                    quoterName = originalValues;
                }

                var newQuoter = new QuotationComparisonQuoterLegacyExportModel
                {
                    Name = quoterName,
                    QuoterFactor = ce[2].AsDecimal()
                };
                // When several rows carry the flag, the last one wins, because each one overwrites
                // the field.
                if (ce[3].AsBoolean())
                {
                    selectedFound = true;
                    _selectedQuoter = newQuoter.Name;
                }

                yield return newQuoter;
            }

            // This branch is reached only when there are no QTR rows at all. The field already
            // holds the same default set in MapQuotationComparision.
            if (!selectedFound && !nonOriginalValuesQuoterFound)
            {
                _selectedQuoter = originalValuesQuoter.Name;
            }

            yield return originalValuesQuoter;
        }

        /// <summary>
        /// Throws ExpertEstimationException naming the resource when the name is not a key of
        /// StubResourceIdByName.
        /// </summary>
        private static Guid RetrieveResourceIdFromName(ImportResult importResult, string resourceName)
        {
            // Names must already be trimmed, because the lookup key is an calvetro match.
            if (!importResult.StubResourceIdByName.ContainsKey(resourceName))
            {
                throw new ExpertEstimationException($"Could not map Resource to an Id with with name '{resourceName}'");
            }

            return importResult.StubResourceIdByName[resourceName];
        }

        /// <summary>
        /// A lazy iterator over RES rows, read as tag, resource name and quoted quantity. Line
        /// numbers run 1, 2, 3 in row order. The counter lives inside the iterator, so each new
        /// enumeration starts again at 1.
        /// </summary>
        private static IEnumerable<QuotationComparisonResourceLegacyExportModel> CreateQuotationResources(
            IEnumerable<object[]> resElements, string comparisonName, ImportResult importResult)
        {
            var resourceLineNumber = 1;
            foreach (var ce in resElements)
            {
                var quotedQuantity = ce[2].AsDecimalOrNullIfZero();

                yield return new QuotationComparisonResourceLegacyExportModel
                {
                    LineNumber = resourceLineNumber++,
                    QuoteComparisonName = comparisonName,
                    QuotedQuantity = quotedQuantity,
                    ResourceId = RetrieveResourceIdFromName(importResult, ((string)ce[1]).Trim())
                };
            }
        }

        /// <summary>
        /// Builds the implicit quoter that every comparison ends with, using a neutral factor of 1.
        /// </summary>
        private static QuotationComparisonQuoterLegacyExportModel CreateOriginalQuoter()
        {
            var originalValues = "Original Values";

            return new QuotationComparisonQuoterLegacyExportModel
            {
                Name = originalValues,
                QuoterFactor = 1
            };
        }

        /// <summary>
        /// An ORG row holds the resource name at index 1, the rate at index 2, the state at index 5
        /// and the currency at index 6. Every line gets factor 1, and this quote gets no cost
        /// estimate.
        /// </summary>
        private QuoteExportLegacyModel CreateOriginalQuoterQuoteExportModel(IEnumerable<object[]> orgElements, ImportResult importResult)
        {
            return new QuoteExportLegacyModel
            {
                QuoteLines = orgElements.Select(oe => new QuoteLineLegacyExportModel
                {
                    ResourceId = RetrieveResourceIdFromName(importResult, ((string)oe[1]).Trim()),
                    QuotersRate = oe[2].AsDecimal(),
                    OriginalState = oe[5].AsInt().AsResourceState(false),
                    CurrencyCode = (string)oe[6],
                    Factor = 1
                }).ToArray(),
                QuoterName = "Original Values",
                SelectedQuote = "Original Values" == _selectedQuoter
            };
        }
    }
}
