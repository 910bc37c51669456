using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.BaseActions
{
    /// <summary>
    /// Ribbon split button holding a screen's report actions (cost estimate, notes, to-do list);
    /// reports can be viewed in read-only screens too.
    /// </summary>
    public abstract class ViewReportsParentActionBase : ScopedActionBase, ISplitButtonAction
    {
        protected ViewReportsParentActionBase(ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(securityProvider, productEditionProvider)
        {
        }
    }
}
