/*
 * Removes each item of SelectedItems from the list that GetItems returns, then hands that same
 * list to Renumber. GetItems, Renumber and the selection all come from the edit-mode action base,
 * so the removal acts on whatever list GetItems gives back.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.QuestionDefines.Actions
{
    /// <summary>
    /// Removes the selected question defines; the others are numbered again without gaps.
    /// </summary>
    public abstract class RemoveQuestionDefinesActionBase : QuestionDefinesEditModeActionBase
    {
        protected RemoveQuestionDefinesActionBase(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }

        public override void OnExecute()
        {
            var items = GetItems();
            foreach (var item in SelectedItems)
            {
                items.Remove(item);
            }

            // Renumber runs once, after every removal, so it sees only the defines that remain.
            Renumber(items);
        }
    }
}
