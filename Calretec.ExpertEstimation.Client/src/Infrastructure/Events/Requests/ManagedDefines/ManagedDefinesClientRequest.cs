using System;
using Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;

namespace Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests.ManagedDefines
{
    /// <summary>
    /// Asks the managed defines screen of the lock scope for its rows. Items stays null until the
    /// screen answers.
    /// </summary>
    public class ManagedDefinesClientRequest : ScopedClientRequestBase
    {
        public ManagedDefinesClientRequest(Guid lockScope) : base(lockScope)
        {
        }

        public BindableCollectionEx<ManagedDefineViewModel> Items { get; set; }
    }
}
