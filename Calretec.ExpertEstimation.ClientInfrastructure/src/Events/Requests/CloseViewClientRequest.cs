/*
 * Request holding the view model whose view is to be closed.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests
{
	public class CloseViewClientRequest : ClientRequestBase
	{
		public CloseViewClientRequest(ViewModel viewModel)
		{
			ViewModel = viewModel;
		}

		public ViewModel ViewModel { get; set; }
	}
}
