/*
 * Adds RateOnlyItemsUseSameRoundingRulesAsContributingItems with the value true to the first
 * SpreadOptions element, placed by InsertChildNodeInOrder. A document with no SpreadOptions comes
 * back unchanged.
 */
using System.Xml;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ImportExport.Migrations.ToVersion79
{
    [Migrator(79)]
    public class AddRateOnlyItemRoundingRulesToSpreadOptions : IExportModelMigration
    {
        private readonly string SpreadOptionsName = "SpreadOptions";

        public XmlDocument Migrate(XmlDocument source)
        {
            XmlNodeList spreadOptions = source.GetElementsByTagName(SpreadOptionsName);

            if (spreadOptions.Count == 0)
            {
                return source;
            }
            // Only the first match is changed; any further SpreadOptions elements are left as they
            // are.
            XmlNode spreadOptionsXmlElement = spreadOptions[0];

            XmlElement sellRatesLockElement = XMLHelper.CreateElementWithValue(
                source,
                name: "RateOnlyItemsUseSameRoundingRulesAsContributingItems",
                value: "true"
            );

            spreadOptionsXmlElement.InsertChildNodeInOrder(sellRatesLockElement);

            return source;
        }
    }
}
