// Stands in for the vendor's online knowledge base (its extranet, which can't be reached here):
// loading always ends as Failed, and the article list stays empty.
using System.Threading;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Architecture.ExternalServices;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp;

namespace Calretec.ExpertEstimation.Client.Providers.ExternalDataProviders
{
    /// <summary>
    /// The knowledge base articles Savvy help links to. Loading reports its status as it goes
    /// (Loading, then Loaded or Failed); without the vendor's online service it ends as Failed
    /// with no articles.
    /// </summary>
    public class KnowledgeBaseProvider : IExternalServiceDataProvider<CalretecKnowledgeBaseArticlesModel>
    {
        private readonly IClientEventBroker _clientEventBroker;

        public KnowledgeBaseProvider(IClientEventBroker clientEventBroker)
        {
            _clientEventBroker = clientEventBroker;
        }

        public CalretecKnowledgeBaseArticlesModel Data { get; private set; } = new CalretecKnowledgeBaseArticlesModel();

        public bool IsLoaded { get; private set; }

        public bool IsLoading { get; private set; }

        public void Load(CancellationToken cancelToken)
        {
            IsLoading = true;
            _clientEventBroker.PublishClientMessage(new KnowledgeBaseOnlineInformationStatusChangedClientMessage(OnlineInformationLoadedStatus.Loading));

            // No online knowledge base is reachable: nothing is loaded.
            Data = new CalretecKnowledgeBaseArticlesModel();
            IsLoading = false;
            IsLoaded = false;
            _clientEventBroker.PublishClientMessage(new KnowledgeBaseOnlineInformationStatusChangedClientMessage(OnlineInformationLoadedStatus.Failed));
        }

        public void Clear()
        {
            Data = new CalretecKnowledgeBaseArticlesModel();
            IsLoaded = false;
        }
    }
}
