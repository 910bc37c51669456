/*
 * Wraps the project's base currency in a ProjectCurrencySettings element. That element holds a
 * copy of ProjectBaseCurrency and a ProjectCurrencies list with one entry: the base currency at a
 * rate of 1.0 in both directions. The settings element is inserted with InsertOrderedNode. The
 * existing ProjectBaseCurrency element is only read here and is not removed by this code.
 */
using Calretec.ExpertEstimation.Extensions;
using System.Xml;

namespace Calretec.ExpertEstimation.ImportExport.Migrations.ToVersion13
{
    [Migrator(13)]
    public sealed class AddProjectCurrencies : IExportModelMigration
    {
        private const string Namespace = "http://calretec.com.au/ExpertEstimation";

        public XmlDocument Migrate(XmlDocument source)
        {
            if (source != null && source.DocumentElement != null)
            {
                // Needs a ProjectBaseCurrency element, as written by the version 12 migration. The
                // XmlNodeList indexer yields null when there is none, and reading InnerText would
                // then throw.
                var baseCurrency = source.GetElementsByTagName("ProjectBaseCurrency")[0].InnerText;

                //The order of these elements must be maintained so create
                //separately and insert before.
                var codeSettingsElement = source.CreateElement("ProjectCurrencySettings", Namespace);
                var baseCurrencyElement = source.CreateElement("ProjectBaseCurrency", Namespace);
                baseCurrencyElement.InnerText = baseCurrency;

                // Child order inside the settings element is base currency first, then the
                // currency list.
                var projectCurrenciesElement = CreateProjectCurrenciesElement(source, baseCurrency);
                codeSettingsElement.AppendChild(baseCurrencyElement);
                codeSettingsElement.AppendChild(projectCurrenciesElement);

                source.InsertOrderedNode(codeSettingsElement);
            }
            return source;
        }

        /// <summary>
        /// Builds the list holding only the base currency, for example "AUD" gives one
        /// ProjectCurrency with CurrencyCode AUD and both rates "1.0". A currency converts to
        /// itself at 1.0 either way.
        /// </summary>
        private static XmlElement CreateProjectCurrenciesElement(XmlDocument source, string baseCurrency)
        {
            //<ProjectCurrencies>
            //    <ProjectCurrency>
            //        <BaseCurrencyToCurrency>3.0</BaseCurrencyToCurrency>
            //        <CurrencyCode>USD</CurrencyCode>
            //        <CurrencyToBaseCurrency>1.4</CurrencyToBaseCurrency>
            //    </ProjectCurrency>
            //    <ProjectCurrency>
            //        <BaseCurrencyToCurrency>2.0</BaseCurrencyToCurrency>
            //        <CurrencyCode>EUR</CurrencyCode>
            //        <CurrencyToBaseCurrency>1.1</CurrencyToBaseCurrency>
            //    </ProjectCurrency>
            //</ProjectCurrencies>            
            var projectCurrencies = source.CreateElement("ProjectCurrencies", Namespace);
            var projectCurrency = source.CreateElement("ProjectCurrency", Namespace);

            var currencyCode = source.CreateElement("CurrencyCode", Namespace);
            currencyCode.InnerText = baseCurrency;
            var bcToCurr = source.CreateElement("BaseCurrencyToCurrency", Namespace);
            bcToCurr.InnerText = "1.0";
            var currToBc = source.CreateElement("CurrencyToBaseCurrency", Namespace);
            currToBc.InnerText = "1.0";

            // Children are added in alphabetical order, matching the sample above and the default
            // member order DataContractSerializer expects.
            projectCurrency.AppendChild(bcToCurr);
            projectCurrency.AppendChild(currencyCode);
            projectCurrency.AppendChild(currToBc);
            projectCurrencies.AppendChild(projectCurrency);

            return projectCurrencies;
        }
    }
}
