/*
 * Scoped request holding a settable bindable collection of take-off line view models. The
 * constructor sets only the lock scope id, so Items is null until assigned.
 */
using System;
using Calretec.ExpertEstimation.Client.ViewModels.TakeOffs;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;

namespace Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests.TakeOffs
{
    public class TakeOffLinesClientRequest : ScopedClientRequestBase
    {
        public TakeOffLinesClientRequest(Guid lockScope) : base(lockScope)
        {
        }

        public BindableCollectionEx<TakeOffLineViewModel> Items { get; set; }
    }
}
