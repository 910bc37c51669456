using Calretec.ExpertEstimation.Client.ViewModels.MatrixDetail;
using Calretec.ExpertEstimation.Client.Views;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;

namespace Calretec.ExpertEstimation.Client.ViewActivators.Matrices
{
    /// <summary>
    /// Opens the matrix detail screen of the context's matrix (or brings the open one forward),
    /// highlighting the context's matrix item.
    /// </summary>
    public class MatrixDetailViewActivator : ContextualViewActivator<MatrixDetailActivationContext, MatrixDetailViewModel>
    {
        public MatrixDetailViewActivator(IClientEventBroker clientEventBroker)
            : base(clientEventBroker)
        {
        }

        protected override ViewRequestParameter[] CreateParameters(MatrixDetailActivationContext context)
        {
            return new[] { new ViewRequestParameter("matrixId", context.MatrixId) };
        }
    }
}
