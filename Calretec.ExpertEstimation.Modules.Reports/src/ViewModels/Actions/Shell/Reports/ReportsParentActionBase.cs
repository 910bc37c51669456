using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.RibbonModels;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions.Shell.Reports
{
    /// <summary>
    /// A drop-down on the shell's Reports group; the report actions naming it in RibbonItemParent
    /// become its items. It has no dynamic items and does nothing itself.
    /// </summary>
    public abstract class ReportsParentActionBase : ActionBase, IDropdownButtonAction
    {
        protected ReportsParentActionBase(ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(securityProvider, productEditionProvider)
        {
        }

        public BindableCollectionEx<RibbonItem> DynamicChildItems { get; } = new BindableCollectionEx<RibbonItem>();
    }
}
