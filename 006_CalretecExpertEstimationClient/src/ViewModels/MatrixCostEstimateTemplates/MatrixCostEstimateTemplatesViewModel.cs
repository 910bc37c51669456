using System;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests.Matrices.CostEstimateTemplates;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.MatrixCostEstimateTemplates
{
    /// <summary>
    /// The cost estimate templates of one matrix (opened from the matrix detail with its id and
    /// name), read from the matrix provider; it answers the screen's requests for its templates.
    /// </summary>
    [ViewId("105310F7-D569-4E22-9585-4632E77E264A")]
    public class MatrixCostEstimateTemplatesViewModel : ViewModel, IHandle<MatrixCostEstimateTemplatesClientRequest>
    {
        private readonly IMatrixProvider _matrixProvider;

        public MatrixCostEstimateTemplatesViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IMatrixProvider matrixProvider, Guid matrixId, string matrixName)
            : base(clientEventBroker, securityProvider)
        {
            _matrixProvider = matrixProvider;
            MatrixId = matrixId;
            MatrixName = matrixName;
            DisplayName = $"{matrixName} - Cost Estimate Templates";
            Items = new BindableCollectionEx<CostEstimateTemplateViewModel>();
        }

        public Guid MatrixId { get; }

        public string MatrixName { get; }

        public BindableCollectionEx<CostEstimateTemplateViewModel> Items { get; }

        public override void PopulateData()
        {
            var templates = _matrixProvider.TryGetMatrix(MatrixId, out var matrix)
                ? matrix.MatrixCostEstimateTemplates.OrderBy(template => template.Name).Select(template => new CostEstimateTemplateViewModel(template)).ToArray()
                : new CostEstimateTemplateViewModel[0];

            Items.ReplaceWith(templates);
            IsReady = true;
        }

        public void Handle(MatrixCostEstimateTemplatesClientRequest message)
        {
            if (message.ScopeId != LockScope)
            {
                return;
            }

            message.Items = Items.ToArray();
            message.IsHandled = true;
        }
    }
}
