/*
 * Appends a new question define with the next order number to the defines of the lock scope.
 */
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.QuestionDefines.Actions
{
    /// <summary>
    /// Adds an empty question define after the last one.
    /// </summary>
    public abstract class AddQuestionDefineActionBase : QuestionDefinesEditModeActionBase
    {
        private readonly QuestionDefineViewModel.Factory _questionDefineFactory;

        protected AddQuestionDefineActionBase(IClientEventBroker clientEventBroker, QuestionDefineViewModel.Factory questionDefineFactory,
            ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, securityProvider, productEditionProvider)
        {
            _questionDefineFactory = questionDefineFactory;
        }

        /// <summary>
        /// Adding works without any selection, so the selection reason from the base does not
        /// apply.
        /// </summary>
        protected override bool RequiresSelection => false;

        public override void OnExecute()
        {
            var items = GetItems();
            // The new number is one past the current maximum, and 1 when there are none. Numbers
            // 1, 2 and 5 give 6.
            var orderNumber = items.Count == 0 ? 1 : items.Max(i => i.OrderNumber) + 1;
            // The define is built from a DTO that only has its order number set.
            items.Add(_questionDefineFactory(LockScope, new QuestionDefineDto { OrderNumber = orderNumber }));
        }
    }
}
