using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.CarbonProfiles;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.CarbonProfiles;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Client.ViewModels.CarbonFactors
{
    /// <summary>
    /// The carbon factors window: the project's carbon factors in a grid (grouped by their
    /// Grouping text), edited here and saved to the server as a whole.
    /// </summary>
    [ViewId(ViewIdReference.CarbonFactorsViewModelViewId)]
    public class CarbonFactorsViewModel : WindowViewModel
    {
        private readonly ICarbonProfilesProvider _carbonProfilesProvider;
        private readonly ICarbonProfileCommandService _carbonProfileCommandService;

        public CarbonFactorsViewModel(IClientEventBroker clientEventBroker,
            ISecurityProvider securityProvider,
            ICarbonProfilesProvider carbonProfilesProvider,
            ICarbonProfileCommandService carbonProfileCommandService)
            : base(clientEventBroker, securityProvider)
        {
            _carbonProfilesProvider = carbonProfilesProvider;
            _carbonProfileCommandService = carbonProfileCommandService;
            DisplayName = "Carbon Factors";
        }

        public BindableCollectionEx<CarbonFactorViewModel> Items { get; } = new BindableCollectionEx<CarbonFactorViewModel>(true);

        /// <summary>
        /// Loads the project's factors, ordered by grouping and name.
        /// </summary>
        public override void PopulateData()
        {
            Items.Clear();
            Items.AddRange(_carbonProfilesProvider.GetAllFactors()
                .OrderBy(f => f.Grouping)
                .ThenBy(f => f.Name)
                .Select(f => new CarbonFactorViewModel(f)));
            IsReady = true;
        }

        /// <summary>
        /// Sends every factor as shown in the grid.
        /// </summary>
        public void Save()
        {
            _carbonProfileCommandService.SaveFactors(new SaveCarbonFactorsRequest
            {
                Factors = Items.Select(f => new CarbonFactorDto(f.Id, f.FactorName, f.Description, f.Unit, f.Grouping)).ToArray()
            });
        }
    }
}
