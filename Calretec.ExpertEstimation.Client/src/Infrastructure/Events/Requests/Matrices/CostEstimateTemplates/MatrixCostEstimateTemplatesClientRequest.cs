/*
 * Scoped request whose scope id goes to the base class. Items, an array of cost estimate template
 * view models, has a public setter and starts out null.
 */
using System;
using Calretec.ExpertEstimation.Client.ViewModels.MatrixCostEstimateTemplates;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;

namespace Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests.Matrices.CostEstimateTemplates
{
    public class MatrixCostEstimateTemplatesClientRequest : ScopedClientRequestBase
    {
        public MatrixCostEstimateTemplatesClientRequest(Guid scopeId) : base(scopeId)
        {
        }
        public CostEstimateTemplateViewModel[] Items { get; set; }
    }
}
