/*
 * Describes the help entry for the currency-to-base-currency grid column on the project properties
 * currency page as an ISavvyHelpItem. All members are computed on access. The content comes from
 * ProjectPropertiesCurrencySavvyDescriptions, and the related list ties this column to the other
 * currency fields and to the page itself. The help page file name is shared by the three currency
 * items.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.ProjectProperties.Currency;

public class ProjectPropertiesCurrencyCurrencyToBaseCurrencySavvyHelpItem : ISavvyHelpItem
{
    public string Content => ProjectPropertiesCurrencySavvyDescriptions.CurrencyToBaseCurrency;

    public SavvyHelpTarget Target => SavvyHelpTarget.ProjectPropertiesCurrencyCurrencyToBaseCurrency;

    public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;

    public SavvyHelpArea Area => SavvyHelpArea.ProjectProperties;

    /// <summary>
    /// Descriptions A and B for the target and element type produce the title "A B:".
    /// </summary>
    public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

    /// <summary>
    /// Lists the other five currency targets and then the currency page, but not this column's own
    /// target. The page item lists this column in return. A new list is built per read.
    /// </summary>
    public List<RelatedSavvyHelpTarget> RelatedHelpTargets =>
        new List<SavvyHelpTarget>
        {
            SavvyHelpTarget.ProjectPropertiesCurrencyProjectBaseCurrency,
            SavvyHelpTarget.ProjectPropertiesCurrencyCurrencyList,
            SavvyHelpTarget.ProjectPropertiesCurrencyCurrencyCode,
            SavvyHelpTarget.ProjectPropertiesCurrencyCurrencyName,
            SavvyHelpTarget.ProjectPropertiesCurrencyBaseCurrencyToCurrency,
            SavvyHelpTarget.ProjectPropertiesCurrencyPage
        }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();

    /// <summary>
    /// This file name is shared with the currency page and base-currency field items.
    /// </summary>
    public string HelpFilePage => "Project_Properties_-_Currency.htm";
}
