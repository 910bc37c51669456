/*
 * Base for buttons that open the schedule estimate question defines view. On execute it first asks
 * the screen, under this action's LockScope, for the id of the parent schedule item. It then
 * requests the view with the current project id, that item id and the lock scope. It derives from
 * ReadyAwareDirectActionBase and overrides none of the read-only or locked-project flags, so when
 * it is available is left to that base.
 */
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.QuestionDefines;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions
{
    /// <summary>
    /// Opens the question defines of the schedule item whose estimate this is (the screen tells
    /// the item through GetParentIdClientRequest), in the current project.
    /// </summary>
    [RibbonCaption("Question Defines")]
    [RibbonKeyTip("QD")]
    [RibbonGlyph("QuestionDefines", IconSize.S16x16)]
    [RibbonToolTip("Edit the Question Defines of the cost estimate.")]
    public abstract class ViewScheduleQuestionDefinesActionBase : ReadyAwareDirectActionBase, IButtonAction
    {
        /// <summary>
        /// The project id is read at execution, not at construction, so the project current at
        /// click time is used.
        /// </summary>
        private readonly ICurrentProjectInformationProvider _currentProjectInformationProvider;

        protected ViewScheduleQuestionDefinesActionBase(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            ICurrentProjectInformationProvider currentProjectInformationProvider, IProductEditionProvider productEditionProvider)
            : base(securityProvider, productEditionProvider)
        {
            ClientEventBroker = clientEventBroker;
            _currentProjectInformationProvider = currentProjectInformationProvider;
        }

        protected IClientEventBroker ClientEventBroker { get; }

        public override void OnExecute()
        {
            var parent = new GetParentIdClientRequest(LockScope);
            // parent.Id is read straight after this publish, so it holds whatever the screen set
            // during the call. The id is not checked before it is passed on.
            ClientEventBroker.PublishClientRequest(parent);

            // The parent lock scope is passed along so the opened view knows which estimate lock
            // it works under. The named parameters must match what
            // ScheduleEstimateQuestionDefinesViewModel reads.
            ClientEventBroker.PublishClientRequest(new ViewClientRequest(typeof(ScheduleEstimateQuestionDefinesViewModel),
                new ViewRequestParameter("projectId", _currentProjectInformationProvider.ProjectId),
                new ViewRequestParameter("costScheduleItemId", parent.Id),
                new ViewRequestParameter("parentLockScope", LockScope)));
        }
    }
}
