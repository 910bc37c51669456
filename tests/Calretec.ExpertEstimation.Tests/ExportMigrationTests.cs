/*
 * Runs the version 85 margin migration on a minimal project document and reads the margins it
 * produces. Both tests use the same source: corporate 0.05, and overall 0.1 calculated on contract
 * value. The first test checks each margin's percentage and calculation type, found by its name.
 * The second runs the migration under a culture that writes decimals with a comma and checks that
 * the percentage text is unchanged.
 */
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Xml;
using Calretec.ExpertEstimation.ImportExport.Migrations.ToVersion85;
using Xunit;

namespace Calretec.ExpertEstimation.Tests
{
    /// <summary>
    /// Version 85 of the project export moves the Overall and Corporate margin settings into a
    /// collection of margins.
    /// </summary>
    public class ExportMigrationTests
    {
        [Fact]
        public void OverallAndCorporateMarginsBecomeACollection()
        {
            var source = new XmlDocument();
            source.LoadXml("<Project xmlns=\"http://calretec.com.au/ExpertEstimation\"><Margin>" +
                           "<CorporateMarginPercentage>0.05</CorporateMarginPercentage>" +
                           "<OverallMarginCalculationType>OnContractValue</OverallMarginCalculationType>" +
                           "<OverallMarginPercentage>0.1</OverallMarginPercentage>" +
                           "</Margin></Project>");

            var result = new MigrateProjectMarginFromOverallAndCorporateToCollection().Migrate(source);

            // Single demands exactly one ProjectMargins element.
            var margins = result.GetElementsByTagName("ProjectMargins").Cast<XmlNode>().Single();
            // Each margin is keyed by the text of its Name child and maps each child's local name
            // to its text. ToDictionary throws on a repeated name, so two Overall margins would
            // fail the test.
            var byName = margins.ChildNodes.Cast<XmlNode>().ToDictionary(
                m => m.ChildNodes.Cast<XmlNode>().Single(c => c.LocalName == "Name").InnerText,
                m => m.ChildNodes.Cast<XmlNode>().ToDictionary(c => c.LocalName, c => c.InnerText));
            Assert.Equal("0.1", byName["Overall"]["Percentage"]);
            Assert.Equal("OnContractValue", byName["Overall"]["CalculationType"]);
            Assert.Equal("0.05", byName["Corporate"]["Percentage"]);
            // The source has no corporate calculation type, yet the migrated corporate margin must
            // carry OnTotalCost.
            Assert.Equal("OnTotalCost", byName["Corporate"]["CalculationType"]);
        }

        [Fact]
        public void MarginsKeepTheirPercentagesUnderACommaDecimalCulture()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            // Under de-DE the decimal separator is a comma, so culture-bound formatting would
            // write 0.1 as "0,1" instead of keeping "0.1".
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                var source = new XmlDocument();
                source.LoadXml("<Project xmlns=\"http://calretec.com.au/ExpertEstimation\"><Margin>" +
                               "<CorporateMarginPercentage>0.05</CorporateMarginPercentage>" +
                               "<OverallMarginCalculationType>OnContractValue</OverallMarginCalculationType>" +
                               "<OverallMarginPercentage>0.1</OverallMarginPercentage>" +
                               "</Margin></Project>");

                var result = new MigrateProjectMarginFromOverallAndCorporateToCollection().Migrate(source);

                // Sorted so the assertion does not depend on the order the margins are written in.
                var percentages = result.GetElementsByTagName("Percentage").Cast<XmlNode>().Select(n => n.InnerText).OrderBy(p => p).ToArray();
                Assert.Equal(new[] { "0.05", "0.1" }, percentages);
            }
            finally
            {
                // Restores the thread's culture so tests that run later on this thread are not
                // affected.
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
