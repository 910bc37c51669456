/*
 * Describes the help entry for the project base currency field on the project properties currency
 * page as an ISavvyHelpItem. The content comes from ProjectPropertiesCurrencySavvyDescriptions,
 * and the title is composed from enum descriptions. The related list connects the field to the
 * other currency targets and the page, and it is rebuilt on each read.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.ProjectProperties.Currency;

public class ProjectPropertiesCurrencyProjectBaseCurrencySavvyHelpItem : ISavvyHelpItem
{
    public string Content => ProjectPropertiesCurrencySavvyDescriptions.ProjectBaseCurrency;

    public SavvyHelpTarget Target => SavvyHelpTarget.ProjectPropertiesCurrencyProjectBaseCurrency;

    public SavvyHelpElementType ElementType => SavvyHelpElementType.Field;

    public SavvyHelpArea Area => SavvyHelpArea.ProjectProperties;

    /// <summary>
    /// Target description A and element-type description B yield the title "A B:".
    /// </summary>
    public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

    /// <summary>
    /// Holds the five other currency targets followed by the currency page, and leaves out this
    /// field's own target. The currency page item lists this field back. Entries are wrapped in
    /// RelatedSavvyHelpTarget in this order, and a new list is built per access.
    /// </summary>
    public List<RelatedSavvyHelpTarget> RelatedHelpTargets =>
        new List<SavvyHelpTarget>
        {
            SavvyHelpTarget.ProjectPropertiesCurrencyCurrencyList,
            SavvyHelpTarget.ProjectPropertiesCurrencyCurrencyCode,
            SavvyHelpTarget.ProjectPropertiesCurrencyCurrencyName,
            SavvyHelpTarget.ProjectPropertiesCurrencyBaseCurrencyToCurrency,
            SavvyHelpTarget.ProjectPropertiesCurrencyCurrencyToBaseCurrency,
            SavvyHelpTarget.ProjectPropertiesCurrencyPage
        }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();

    /// <summary>
    /// Uses the same file name as the other currency items.
    /// </summary>
    public string HelpFilePage => "Project_Properties_-_Currency.htm";
}
