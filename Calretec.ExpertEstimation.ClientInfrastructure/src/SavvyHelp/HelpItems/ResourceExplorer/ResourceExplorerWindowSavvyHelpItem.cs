/*
 * Gives the help entry for the resource explorer window as a whole. Its element type is Window
 * rather than GridColumn, so the title uses the window description. The title is the target
 * description, a space, that element description and a colon.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.ResourceExplorer
{
    public class ResourceExplorerWindowSavvyHelpItem : ResourceExplorerSavvyHelpItemBase
    {
        public override string Content => ResourceExplorerSavvyDescriptions.Window;

        public override SavvyHelpTarget Target => SavvyHelpTarget.ResourceExplorerWindow;

        public override SavvyHelpElementType ElementType => SavvyHelpElementType.Window;

        public override string Title =>
            "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());
    }
}
