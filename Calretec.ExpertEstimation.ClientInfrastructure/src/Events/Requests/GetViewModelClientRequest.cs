/*
 * Scoped request for a view model, optionally narrowed by type; handling is optional, so ViewModel
 * may stay null.
 */
using System;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests
{
    public class GetViewModelClientRequest : ScopedClientRequestBase
    {
        public GetViewModelClientRequest(Guid scopeId, Type viewModelType = null) : base(scopeId)
        {
            ViewModelType = viewModelType;
            MustBeHandled = false;
        }

        public Type ViewModelType { get; }

        public ViewModel ViewModel { get; set; }
    }
}
