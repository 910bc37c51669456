/*
 * Base contract for the cost estimate, cost schedule, take-off, metric and resource calculation
 * metadata providers, exposing FunctionMetadata as an enumerable of TokenMetadataViewModel.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.FunctionMetadata;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces
{
    public interface IFunctionMetadataProvider
    {
        IEnumerable<TokenMetadataViewModel> FunctionMetadata { get; }
    }
}
