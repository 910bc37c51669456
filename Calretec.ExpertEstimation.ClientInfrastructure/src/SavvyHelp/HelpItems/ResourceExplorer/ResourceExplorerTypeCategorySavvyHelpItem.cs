/*
 * Gives the help entry for the type category column of the resource explorer grid. It overrides
 * the base item's content, target and element type. The title is rebuilt on each read from the two
 * descriptions, joined by a space, with a closing colon.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.ResourceExplorer
{
    public class ResourceExplorerTypeCategorySavvyHelpItem : ResourceExplorerSavvyHelpItemBase
    {
        public override string Content => ResourceExplorerSavvyDescriptions.TypeCategory;
        public override SavvyHelpTarget Target => SavvyHelpTarget.ResourceExplorerTypeCategory;
        public override SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;

        public override string Title =>
            "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());
    }
}
