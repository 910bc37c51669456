/*
 * Describes the help entry for the project properties currency page itself as an ISavvyHelpItem of
 * element type Page. The content is read from ProjectPropertiesCurrencySavvyDescriptions. The
 * related list holds the field and column targets that belong to the page, and every member is
 * recomputed on access.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.ProjectProperties.Currency;

public class ProjectPropertiesCurrencyPageSavvyHelpItem : ISavvyHelpItem
{
    public string Content => ProjectPropertiesCurrencySavvyDescriptions.Page;

    public SavvyHelpTarget Target => SavvyHelpTarget.ProjectPropertiesCurrencyPage;

    public SavvyHelpElementType ElementType => SavvyHelpElementType.Page;

    public SavvyHelpArea Area => SavvyHelpArea.ProjectProperties;

    /// <summary>
    /// Filling the two placeholders with descriptions A and B gives "A B:".
    /// </summary>
    public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

    /// <summary>
    /// Lists the six currency field and column targets and leaves out the page itself. Each field
    /// item shown here for the currency page lists the page back. The returned list is new on each
    /// read.
    /// </summary>
    public List<RelatedSavvyHelpTarget> RelatedHelpTargets =>
        new List<SavvyHelpTarget>
        {
            SavvyHelpTarget.ProjectPropertiesCurrencyProjectBaseCurrency,
            SavvyHelpTarget.ProjectPropertiesCurrencyCurrencyList,
            SavvyHelpTarget.ProjectPropertiesCurrencyCurrencyCode,
            SavvyHelpTarget.ProjectPropertiesCurrencyCurrencyName,
            SavvyHelpTarget.ProjectPropertiesCurrencyBaseCurrencyToCurrency,
            SavvyHelpTarget.ProjectPropertiesCurrencyCurrencyToBaseCurrency
        }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();

    /// <summary>
    /// Returns the same file as the two currency field items.
    /// </summary>
    public string HelpFilePage => "Project_Properties_-_Currency.htm";
}
