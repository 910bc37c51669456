using System;
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.QuestionDefines;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;

namespace Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests.QuestionDefines
{
    /// <summary>
    /// Asks the question defines screen of the lock scope for the defines it shows (the live
    /// collection, so changes made to it show in the grid) and the version it loaded.
    /// </summary>
    public class QuestionDefinesClientRequest : ScopedClientRequestBase
    {
        public QuestionDefinesClientRequest(Guid lockScope) : base(lockScope)
        {
        }

        public BindableCollectionEx<QuestionDefineViewModel> Items { get; set; }

        public int VersionHash { get; set; }
    }
}
