/*
 * Shows the help panel's contents by reading them from the help provider each time they are
 * requested; it keeps no values of its own. When a panel-updated message arrives it raises change
 * notifications for all four values. Bound views then read the provider's current title, content,
 * related targets and articles again.
 */
using System.Collections.Generic;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.SavvyHelp
{
    /// <summary>
    /// The Savvy help panel: shows the help topic the help provider holds now, its related topics
    /// and the knowledge base articles tagged with it, and follows the provider's updates.
    /// </summary>
    public class SavvyHelpViewModel : ViewModel, IHandle<SavvyHelpPanelInformationUpdatedClientMessage>
    {
        private readonly ISavvyHelpProvider _savvyHelpProvider;

        public SavvyHelpViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, ISavvyHelpProvider savvyHelpProvider)
            : base(clientEventBroker, securityProvider)
        {
            _savvyHelpProvider = savvyHelpProvider;
            DisplayName = "Savvy Help";
        }

        public string Title => _savvyHelpProvider.CurrentTitle;

        public string Content => _savvyHelpProvider.CurrentContent;

        public List<RelatedSavvyHelpTarget> RelatedTargets => _savvyHelpProvider.CurrentRelatedTargets;

        public List<CalretecKnowledgeBaseArticleSummaryModel> KnowledgeBaseArticles => _savvyHelpProvider.CurrentKnowledgeBaseArticles;

        /// <summary>
        /// The message's contents are not read; its arrival is enough to signal that the provider
        /// now holds new values.
        /// </summary>
        public void Handle(SavvyHelpPanelInformationUpdatedClientMessage message)
        {
            NotifyOfPropertyChange(nameof(Title));
            NotifyOfPropertyChange(nameof(Content));
            NotifyOfPropertyChange(nameof(RelatedTargets));
            NotifyOfPropertyChange(nameof(KnowledgeBaseArticles));
        }
    }
}
