/*
 * An abstract direct-action base for removing item notes. It adds no members of its own and passes
 * the security and product edition providers straight to DirectActionBase.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Actions.ItemNotes
{
    public abstract class RemoveItemNoteActionBase : DirectActionBase
    {
        protected RemoveItemNoteActionBase(ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(securityProvider, productEditionProvider)
        {

        }
    }
}
