using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.ProjectProperties.Currency
{
    /// <summary>
    /// Savvy help item for the Currency List field on the Project Properties Currency page. 
    /// </summary>
    public class ProjectPropertiesCurrencyCurrencyListSavvyHelpItem : ISavvyHelpItem
    {
        /// <inheritdoc />
        public string Content => ProjectPropertiesCurrencySavvyDescriptions.CurrencyList;

        /// <inheritdoc />
        public SavvyHelpTarget Target => SavvyHelpTarget.ProjectPropertiesCurrencyCurrencyList;

        /// <inheritdoc />
        public SavvyHelpElementType ElementType => SavvyHelpElementType.Field;

        /// <inheritdoc />
        public SavvyHelpArea Area => SavvyHelpArea.ProjectProperties;

        /// <inheritdoc />
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <inheritdoc />
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>()
        {
            SavvyHelpTarget.ProjectPropertiesCurrencyProjectBaseCurrency,
            SavvyHelpTarget.ProjectPropertiesCurrencyCurrencyCode,
            SavvyHelpTarget.ProjectPropertiesCurrencyCurrencyName,
            SavvyHelpTarget.ProjectPropertiesCurrencyBaseCurrencyToCurrency,
            SavvyHelpTarget.ProjectPropertiesCurrencyCurrencyToBaseCurrency,
            SavvyHelpTarget.ProjectPropertiesCurrencyPage
        }
        .Select(t => new RelatedSavvyHelpTarget(t)).ToList();

        /// <inheritdoc />
        public string HelpFilePage => "Project_Properties_-_Currency.htm";
    }
}
