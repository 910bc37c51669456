/*
 * Scoped request answered with a BindableCollectionEx of items that implement
 * INotifyPropertyChanged.
 */
using System;
using System.ComponentModel;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests
{
    public class GetLineItemsClientRequest<TItem> : ScopedClientRequestBase where TItem : INotifyPropertyChanged
    {
        public GetLineItemsClientRequest(Guid scopeId) : base(scopeId)
        {
        }

        public BindableCollectionEx<TItem> Items { get; set; }
    }
}
