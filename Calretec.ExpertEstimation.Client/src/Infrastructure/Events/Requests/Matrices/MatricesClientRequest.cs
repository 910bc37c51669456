/*
 * Scoped request whose scope id goes to the base class. Items, a bindable collection of matrix
 * view models, has a public setter and is null until assigned.
 */
using System;
using Calretec.ExpertEstimation.Client.ViewModels.Matrices;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;

namespace Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests.Matrices
{
    public class MatricesClientRequest : ScopedClientRequestBase
    {
        public MatricesClientRequest(Guid scopeId) : base(scopeId)
        {
        }

        public BindableCollectionEx<MatrixViewModel> Items { get; set; }
    }
}
