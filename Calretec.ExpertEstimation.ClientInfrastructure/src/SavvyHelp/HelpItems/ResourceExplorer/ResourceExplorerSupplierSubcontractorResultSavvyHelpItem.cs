/*
 * Supplies a grid column help entry whose text and target are both the SubcontractorSupplier ones.
 * The shared base class adds area, parent, help page and related targets.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.ResourceExplorer
{
    public class ResourceExplorerSupplierSubcontractorResultSavvyHelpItem : ResourceExplorerSavvyHelpItemBase
    {
        public override string Content
        {
            get { return ResourceExplorerSavvyDescriptions.SubcontractorSupplier; }
        }

        public override SavvyHelpTarget Target
        {
            // This value is in the base class list, so the item's related targets are the other 27
            // entries, in list order.
            get { return SavvyHelpTarget.ResourceExplorerSubcontractorSupplier; }
        }

        public override SavvyHelpElementType ElementType
        {
            get { return SavvyHelpElementType.GridColumn; }
        }

        public override string Title
        {
            // Fills "{0} {1}:" with the target description and the element type description.
            get { return "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription()); }
        }
    }
}
