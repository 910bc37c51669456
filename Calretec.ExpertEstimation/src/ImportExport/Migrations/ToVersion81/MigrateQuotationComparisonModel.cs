/*
 * Rewrites legacy quotation comparison data into the newer export model shape. Migrate
 * deserializes each child of the first QuotationComparisons element and the first
 * QuotationComparisonResources element into the legacy data contracts, then joins resources to
 * quotations by name. It builds new models in which every resource gets a fresh Guid and each
 * quote line points at that Guid. The QuotationComparisons element is then emptied and refilled
 * with the serialized new models, while the resources element is left as it was. A failure while
 * building the models leaves the document unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ImportExport.Migrations.ToVersion81.Models;
using Calretec.ExpertEstimation.ImportExport.Model;

namespace Calretec.ExpertEstimation.ImportExport.Migrations.ToVersion81
{
    /// <summary>
    /// Migrates the legacy quotation comparison xml nodes to the new xml node
    /// </summary>
    [Migrator(81)]
    // ReSharper disable once UnusedType.Global
    public sealed class MigrateQuotationComparisonModel : IExportModelMigration
    {
        private const string QuotationComparisonsName = "QuotationComparisons";
        private const string QuotationComparisonResourcesName = "QuotationComparisonResources";

        public XmlDocument Migrate(XmlDocument source)
        {
            XmlNodeList quotationComparisons = source.GetElementsByTagName(QuotationComparisonsName);
            XmlNodeList resources = source.GetElementsByTagName(QuotationComparisonResourcesName);

            bool containsNoQuotationComparisonsXml = quotationComparisons.Count == 0 && resources.Count == 0;

            if (containsNoQuotationComparisonsXml)
            {
                return source;
            }

            XmlNode quotationComparisonsNode = quotationComparisons.GetFirstNodeOrNull();
            XmlNode quotationComparisonResourcesNode = resources.GetFirstNodeOrNull();

            // ToArray reads every child now; the iterators are lazy and would find nothing once
            // RemoveAll clears the node further down.
            QuotationComparisonLegacyExportModel[] legacyQuotations = GetLegacyQuotations(quotationComparisonsNode).ToArray();
            QuotationComparisonResourceLegacyExportModel[] legacyResources =
                GetLegacyResources(quotationComparisonResourcesNode).ToArray();

            // Both elements may exist but have no children, such as an empty QuotationComparisons
            // element; the document is then returned as is.
            bool containsNoQuotationComparisonsData = legacyResources.Length == 0 && legacyQuotations.Length == 0;

            if (containsNoQuotationComparisonsData)
            {
                return source;
            }

            // Resources with no QuotationComparisons element have nowhere to be written, so they
            // stay untouched.
            if (quotationComparisonsNode == null)
            {
                return source;
            }
            // The models are built before the node is cleared, so a missing quoter or resource
            // throws while the old data is still in place.
            var quotationComparisonsExportModels = GetQuotations(legacyQuotations, legacyResources);
            quotationComparisonsNode.RemoveAll();
            WriteQuotationComparisons(quotationComparisonsNode, quotationComparisonsExportModels);

            return source;
        }

        private static void WriteQuotationComparisons(XmlNode quotationComparisons, IReadOnlyCollection<QuotationComparisonExportModel> quotations)
        {
            // All quotations append to this one builder, each through its own writer, so the
            // result is a run of sibling root elements.
            StringBuilder sb = new StringBuilder();

            // Omit the declaration since we are only inserting into the xml doc.
            var xws = new XmlWriterSettings() { OmitXmlDeclaration = true };

            foreach (var quotation in quotations)
            {
                using (var writer = XmlWriter.Create(sb, xws))
                {
                    DataContractSerializer testDataContractSerializer = new DataContractSerializer(quotation.GetType());
                    testDataContractSerializer.WriteObject(writer, quotation);
                    writer.Flush();
                }
            }

            // Setting InnerXml parses the joined fragments as the node's new children. An empty
            // list leaves the node empty, as when QuotationComparisons had no children but
            // resources existed.
            quotationComparisons.InnerXml = sb.ToString();
        }

        /// <summary>
        /// Gets the quotations from the given parameters
        /// </summary>
        public static IReadOnlyCollection<QuotationComparisonExportModel> GetQuotations(QuotationComparisonLegacyExportModel[] legacyQuotations, QuotationComparisonResourceLegacyExportModel[] legacyResources)
        {
            var result = new List<QuotationComparisonExportModel>();

            foreach (var legacyQuotation in legacyQuotations)
            {
                // Resources join on name with ordinal, case-sensitive ==. A resource whose
                // QuoteComparisonName matches no quotation is dropped, and quotations sharing a
                // name each get those resources with separate new ids.
                var resources = legacyResources.Where(item => item.QuoteComparisonName == legacyQuotation.Name).ToArray();
                var quotationComparisonExportModel = CreateQuotationComparisonExportModel(legacyQuotation, resources);
                result.Add(quotationComparisonExportModel);

            }

            return result;
        }

        /// <summary>
        /// The sequence is lazy, so nodes are deserialized only while the caller enumerates; a null
        /// element yields an empty sequence.
        /// </summary>
        private static IEnumerable<QuotationComparisonResourceLegacyExportModel> GetLegacyResources(XmlNode xmlNode)
        {
            if (xmlNode == null)
            {
                yield break;
            }
            foreach (XmlNode node in xmlNode.ChildNodes)
            {
                yield return GetQuotationComparisionResourceLegacyExportModel(node);
            }
        }

        private static IEnumerable<QuotationComparisonLegacyExportModel> GetLegacyQuotations(XmlNode node)
        {
            if (node == null)
            {
                yield break;
            }
            foreach (XmlNode childNode in node.ChildNodes)
            {
                yield return GetQuotationComparisionLegacyExportModel(childNode);
            }
        }

        /// <summary>
        /// ReadObject expects the element name and namespace from the model's DataContract
        /// attribute and throws SerializationException when they differ.
        /// </summary>
        private static QuotationComparisonLegacyExportModel GetQuotationComparisionLegacyExportModel(XmlNode node)
        {
            var serializer = new DataContractSerializer(typeof(QuotationComparisonLegacyExportModel));
            var reader = new XmlNodeReader(node);
            return (QuotationComparisonLegacyExportModel)serializer.ReadObject(reader);
        }

        private static QuotationComparisonResourceLegacyExportModel GetQuotationComparisionResourceLegacyExportModel(XmlNode node)
        {
            var serializer = new DataContractSerializer(typeof(QuotationComparisonResourceLegacyExportModel));
            var reader = new XmlNodeReader(node);
            return (QuotationComparisonResourceLegacyExportModel)serializer.ReadObject(reader);
        }

        private static QuotationComparisonExportModel CreateQuotationComparisonExportModel(QuotationComparisonLegacyExportModel quotation, QuotationComparisonResourceLegacyExportModel[] resources)
        {
            // ResourceLockId starts as Guid.Empty. ToArray fixes each resource's new Guid once, so
            // every later read of Resources sees the same ids.
            var result = new QuotationComparisonExportModel()
            {
                Name = quotation.Name,
                Description = quotation.Description,
                ResourceLockId = Guid.Empty,
                Resources = CreateQuotationComparisonResourceExportModels(resources).ToArray(),
            };

            // Quoters is built only after Resources is assigned, because GetQuoteLines maps each
            // line's ResourceId to the Id generated there.
            result.Quoters = CreateQuotersExportModel(result.Resources, quotation.QuotersList, quotation.QuotationComparisonDetails);
            return result;
        }

        private static QuoterExportModel[] CreateQuotersExportModel(
            QuotationResourceExportModel[] modelResources,
            QuotationComparisonQuotersListLegacyExportModel quotersList,
            QuotationComparisonDetailsLegacyExportModel quotationComparisonDetails)
        {
            // Quotes can be null after deserialization because DataContractSerializer does not run
            // property initializers. Null or empty gives a quotation with no quoters.
            if (quotationComparisonDetails?.Quotes == null
                || quotationComparisonDetails.Quotes.Length == 0) { return Array.Empty<QuoterExportModel>();}

            var quoters = new List<QuoterExportModel>();
            foreach (QuoteExportLegacyModel quote in quotationComparisonDetails.Quotes)
            {
                var quoter = new QuoterExportModel();
                quoter.Name = quote.QuoterName;
                quoter.SelectedQuote = quote.SelectedQuote;
                quoter.SelectedQuoteConfirmed = quote.SelectedQuoteConfirmed;
                quoter.QuoteLines = GetQuoteLines(modelResources, quote.QuoteLines).ToArray();
                quoter.IndependentCostEstimate = quote.CostEstimate;
                quoter.AutomaticProportioning = quote.AutomaticProportioning;
                quoter.QuoterFactor = 1m;

                // The quoter is matched by name, and the first hit wins. A quote whose quoter is
                // absent from QuotersList, or whose QuotersList is null, throws and aborts the
                // migration. When a match is found, its Notes and QuoterFactor are copied over.
                QuotationComparisonQuoterLegacyExportModel legacyQuoter = quotersList?.Quoters?.FirstOrDefault(item => item.Name == quote.QuoterName);
                if (legacyQuoter == null)
                {
                    throw new ExpertEstimationException($"Unable to find quoter {quote.QuoterName} for quotation comparison.");
                }
                quoter.Notes = legacyQuoter.Notes;
                quoter.QuoterFactor = legacyQuoter.QuoterFactor;

                quoters.Add(quoter);
            }

            return quoters.ToArray();
        }

        private static IEnumerable<QuoteLineExportModel> GetQuoteLines(QuotationResourceExportModel[] modelResources, QuoteLineLegacyExportModel[] quoteLines)
        {
            foreach (var quoteLine in quoteLines)
            {
                // First throws InvalidOperationException when a line's ResourceId matches no
                // resource of the same quotation.
                var resource = modelResources.First(item => item.ResourceId == quoteLine.ResourceId);

                // QuotationResourceId takes the newly generated Id, not the legacy ResourceId.
                // Percentages are divided by 100, so a TaxImpost of 10 becomes 0.10 and a
                // PercentageAllocated of 50 becomes 0.5. A null QuoteFactor gives a QuantityFactor
                // of 1.
                yield return new QuoteLineExportModel
                {
                    QuotationResourceId = resource.Id,
                    QuotersRate = quoteLine.QuotersRate,
                    CurrencyCode = quoteLine.CurrencyCode,
                    Factor = quoteLine.Factor,
                    TaxImpost = quoteLine.TaxImpost / 100, // to be stored the same format as in cost estimate model
                    Comments = quoteLine.Comments,
                    PercentageAllocated = quoteLine.PercentageAllocated / 100, // to be stored the same format as in cost estimate model
                    QuoterId = quoteLine.QuoterId,
                    QuantityFactor = quoteLine.QuoteFactor.GetValueOrDefault(1m),
                    OriginalRateAdjustment = quoteLine.OriginalRateAdjustment,
                    OriginalSupplier = quoteLine.OriginalSupplier,
                    OriginalResourceState = quoteLine.OriginalState
                };
            }
        }

        /// <summary>
        /// The sequence is lazy and draws a new Guid on every enumeration, so callers must
        /// enumerate once and keep the result. QuotedQuantity, ResourceId and LineNumber are copied
        /// unchanged.
        /// </summary>
        private static IEnumerable<QuotationResourceExportModel> CreateQuotationComparisonResourceExportModels(QuotationComparisonResourceLegacyExportModel[] legacyResources)
        {
            foreach (var legacyResource in legacyResources)
            {
                yield return new QuotationResourceExportModel () {
                    Id = Guid.NewGuid(),
                    QuotedQuantity = legacyResource.QuotedQuantity,
                    ResourceId = legacyResource.ResourceId,
                    LineNumber = legacyResource.LineNumber
                };
            }
        }
    }
}
