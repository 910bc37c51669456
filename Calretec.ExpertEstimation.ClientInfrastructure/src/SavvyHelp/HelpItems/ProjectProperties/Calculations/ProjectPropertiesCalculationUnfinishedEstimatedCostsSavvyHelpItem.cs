/*
 * Describes the help entry for the unfinished-estimated-costs field on the project properties
 * calculations page as an ISavvyHelpItem. Its content is read from
 * ProjectPropertiesCalculationSavvyDescriptions, and the title is built from the target and
 * element-type descriptions.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.ProjectProperties.Calculations;

public class ProjectPropertiesCalculationUnfinishedEstimatedCostsSavvyHelpItem : ISavvyHelpItem
{
    public string Content => ProjectPropertiesCalculationSavvyDescriptions.ShowUnfinishedEstimatedCosts;

    public SavvyHelpTarget Target => SavvyHelpTarget.ProjectPropertiesCalculationsUnfinishedEstimatedCosts;

    public SavvyHelpElementType ElementType => SavvyHelpElementType.Field;

    public SavvyHelpArea Area => SavvyHelpArea.ProjectProperties;

    public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

    /// <summary>
    /// Points back only to the calculations page item, which in turn lists this field. A new list
    /// is created on every read.
    /// </summary>
    public List<RelatedSavvyHelpTarget> RelatedHelpTargets =>
        new List<SavvyHelpTarget>
        {
            SavvyHelpTarget.ProjectPropertiesCalculationsPage
        }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();

    /// <summary>
    /// Returns an empty string, matching the calculations page item.
    /// </summary>
    public string HelpFilePage => string.Empty;
}
