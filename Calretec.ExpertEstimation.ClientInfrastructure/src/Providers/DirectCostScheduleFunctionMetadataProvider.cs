/*
 * Loads direct cost schedule function metadata from the query service into the
 * CostScheduleFunctions collection inherited from the base provider. It then runs the base-class
 * merge steps for global defines and for take-off defines.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using static Calretec.ExpertEstimation.ClientInfrastructure.ViewModels.DefineTokenMetadataViewModel;
using Calretec.ExpertEstimation.Dtos.FunctionMetadata;
using Calretec.ExpertEstimation.Dtos.FunctionMetadata.Query;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Providers;

public class DirectCostScheduleFunctionMetadataProvider : CostScheduleFunctionMetadataProvider,
    IDirectCostScheduleFunctionMetadataProvider
{
    public DirectCostScheduleFunctionMetadataProvider(IFunctionMetadataQueryService functionMetadataQueryService,
        IGlobalDefinesProvider globalDefinesProvider,
        ITakeOffDefineQueryService takeOffDefineQueryService,
        GlobalDefineFactory globalDefineMetaDataFactory)
        : base(functionMetadataQueryService, globalDefinesProvider, takeOffDefineQueryService,
            globalDefineMetaDataFactory)
    {
    }

    public override void LoadMetadata()
    {
        var response =
            FunctionMetadataQueryService.GetDirectCostScheduleFunctions(new GetDirectCostScheduleFunctionsRequest());
        List<FunctionTokenMetadataDto> csfdto = response.FunctionMetadata;

        // Incoming DTOs are matched to existing entries by Name. The update callback is empty, so
        // nothing is changed on a match, and each unmatched DTO is added as a new
        // TokenMetadataViewModel.
        CostScheduleFunctions.SyncFrom(csfdto,
            (csfdto, csf) => csf.Name == csfdto.Name,
            (csfdto, csf) => { },
            csfdto => { CostScheduleFunctions.Add(new TokenMetadataViewModel(csfdto)); });

        // The merge steps run after the sync, so they see the function list already populated from
        // this response.
        MergeGlobalDefineMetaData();
        MergeTakeOffDefineMetaData();
    }
}
