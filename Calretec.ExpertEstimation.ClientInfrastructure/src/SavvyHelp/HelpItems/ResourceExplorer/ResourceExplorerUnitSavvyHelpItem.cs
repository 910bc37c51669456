/*
 * Gives the help entry for the unit column of the resource explorer grid. It overrides the base
 * item's content, target and element type. The title joins the target and element type
 * descriptions with a space and ends with a colon.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.ResourceExplorer
{
    public class ResourceExplorerUnitSavvyHelpItem : ResourceExplorerSavvyHelpItemBase
    {
        public override string Content => ResourceExplorerSavvyDescriptions.Unit;
        public override SavvyHelpTarget Target => SavvyHelpTarget.ResourceExplorerUnit;
        public override SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;

        public override string Title =>
            "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());
    }
}
