/*
 * Supplies take-off function metadata as view models fetched from the function metadata query
 * service. LoadMetadata hands the returned DTOs to SyncFrom with a match test on Name, an empty
 * update action and an add action that wraps a DTO in a new view model. FunctionMetadata sorts the
 * held view models by name on each read.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.FunctionMetadata;
using Calretec.ExpertEstimation.Dtos.FunctionMetadata.Query;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Providers
{
    public class TakeOffFunctionMetadataProvider : ITakeOffFunctionMetadataProvider
    {
        private readonly IFunctionMetadataQueryService _functionMetadataQueryService;
        private readonly BindableCollectionEx<TokenMetadataViewModel> _takeOffFunctions = new BindableCollectionEx<TokenMetadataViewModel>(true);

        public TakeOffFunctionMetadataProvider(IFunctionMetadataQueryService functionMetadataQueryService)
        {
            _functionMetadataQueryService = functionMetadataQueryService;
        }

        public void LoadMetadata()
        {
            var request = new GetTakeOffFunctionsRequest();
            var response = _functionMetadataQueryService.GetTakeOffFunctions(request);

            var takeOffFunctions = response.FunctionMetadata;

            // Matching is by Name alone, so a DTO whose other fields changed is still treated as
            // the same function.
            _takeOffFunctions.SyncFrom(takeOffFunctions, (csfdto, csf) => csf.Name == csfdto.Name,
                (csfdto, csf) => { },
                csfdto => _takeOffFunctions.Add(new TokenMetadataViewModel(csfdto)));
        }

        public IEnumerable<TokenMetadataViewModel> FunctionMetadata =>
            _takeOffFunctions.OrderBy(f => f.Name);
    }
}
