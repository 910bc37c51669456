/*
 * Adds LockedSellRatesNominatedValuesAreSubjectToRounding with the value true to the first
 * SpreadOptions element, at the position InsertChildNodeInOrder chooses. Documents with no
 * SpreadOptions element are returned as given.
 */
using System.Xml;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ImportExport.Migrations.ToVersion80
{
    [Migrator(80)]
    public sealed class AddLockedSellRatesNominatedValuesAreSubjectToRounding : IExportModelMigration
    {
        private readonly string SpreadOptionsName = "SpreadOptions";

        public XmlDocument Migrate(XmlDocument source)
        {
            // GetElementsByTagName searches the whole document, so SpreadOptions is found at any
            // depth; source must not be null.
            XmlNodeList spreadOptions = source.GetElementsByTagName(SpreadOptionsName);

            if (spreadOptions.Count == 0)
            {
                return source;
            }

            XmlNode spreadOptionsXmlElement = spreadOptions[0];

            XmlElement roundingElement = XMLHelper.CreateElementWithValue(
                source,
                "LockedSellRatesNominatedValuesAreSubjectToRounding",
                "true",
                null,
                null
            );

            spreadOptionsXmlElement.InsertChildNodeInOrder(roundingElement);

            return source;
        }
    }
}
