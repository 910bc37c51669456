/*
 * Gives the help entry for the value-in-project column of the resource explorer grid. It overrides
 * the base item's content, target and element type. The title joins the target and element type
 * descriptions with a space and closes with a colon.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.ResourceExplorer
{
    public class ResourceExplorerValueInProjectResultSavvyHelpItem : ResourceExplorerSavvyHelpItemBase
    {
        public override string Content => ResourceExplorerSavvyDescriptions.ValueInProject;

        public override SavvyHelpTarget Target => SavvyHelpTarget.ResourceExplorerValueInProject;

        public override SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;

        public override string Title =>
            "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());
    }
}
