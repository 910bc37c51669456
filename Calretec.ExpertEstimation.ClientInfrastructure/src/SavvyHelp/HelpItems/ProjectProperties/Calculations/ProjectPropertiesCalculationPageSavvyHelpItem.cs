/*
 * Describes the help entry for the project properties calculations page as an ISavvyHelpItem of
 * element type Page. Its content comes from ProjectPropertiesCalculationSavvyDescriptions, and
 * every member is computed on read.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.ProjectProperties.Calculations;

public class ProjectPropertiesCalculationPageSavvyHelpItem : ISavvyHelpItem
{
    public string Content => ProjectPropertiesCalculationSavvyDescriptions.Page;

    public SavvyHelpTarget Target => SavvyHelpTarget.ProjectPropertiesCalculationsPage;

    public SavvyHelpElementType ElementType => SavvyHelpElementType.Page;

    public SavvyHelpArea Area => SavvyHelpArea.ProjectProperties;

    public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

    /// <summary>
    /// Holds only the unfinished-estimated-costs field, and that field's item lists this page in
    /// return, so the two entries reference each other. A new single-entry list is returned per
    /// read.
    /// </summary>
    public List<RelatedSavvyHelpTarget> RelatedHelpTargets =>
        new List<SavvyHelpTarget>
        {
            SavvyHelpTarget.ProjectPropertiesCalculationsUnfinishedEstimatedCosts
        }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();

    /// <summary>
    /// Returns an empty string rather than a file name, as the calculations field item does.
    /// </summary>
    public string HelpFilePage => string.Empty;
}
