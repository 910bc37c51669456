/*
 * Loads the function metadata for overhead cost schedules from the function metadata query service
 * into the inherited CostScheduleFunctions collection. It then calls the base class to merge in
 * global define metadata and take-off define metadata, in that order.
 */
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.Dtos.FunctionMetadata.Query;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Providers
{
    public class OverheadCostScheduleFunctionMetadataProvider :
        CostScheduleFunctionMetadataProvider, IOverheadCostScheduleFunctionMetadataProvider
    {
        public OverheadCostScheduleFunctionMetadataProvider(
            IFunctionMetadataQueryService functionMetadataQueryService,
            IGlobalDefinesProvider globalDefinesProvider,
            ITakeOffDefineQueryService takeOffDefineQueryService,
            DefineTokenMetadataViewModel.GlobalDefineFactory globalDefineMetaDataFactory)
            : base(functionMetadataQueryService, globalDefinesProvider, takeOffDefineQueryService, globalDefineMetaDataFactory)
        {
        }

        public override void LoadMetadata()
        {
            var dtos = FunctionMetadataQueryService
                .GetOverheadCostScheduleFunctions(new GetOverheadCostScheduleFunctionsRequest())
                .FunctionMetadata;

            // Entries are matched to DTOs by Name; matched entries are left unchanged by the empty
            // update action, and DTOs with no match are added as new TokenMetadataViewModel
            // entries.
            CostScheduleFunctions.SyncFrom(dtos,
                (csfdto, csf) => csf.Name == csfdto.Name,
                (csfdto, csf) => { },
                csfdto => CostScheduleFunctions.Add(new TokenMetadataViewModel(csfdto)),
                null);

            MergeGlobalDefineMetaData();
            MergeTakeOffDefineMetaData();
        }
    }
}
