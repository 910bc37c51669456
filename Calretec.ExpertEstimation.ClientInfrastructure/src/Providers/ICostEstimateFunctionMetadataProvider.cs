/*
 * Supplies function metadata for cost estimate formulas: LoadMetadata takes a
 * CostEstimateFunctionMetadataContext, FunctionMetadata is inherited from
 * IFunctionMetadataProvider, global and take-off defines come back as GlobalVariables, and a lock
 * scope is carried.
 */
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;
using Calretec.ExpertEstimation.ClientInfrastructure.Functions.FunctionMetadata.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Providers
{
    public interface ICostEstimateFunctionMetadataProvider : IFunctionMetadataProvider, IHaveLockScope
    {
        void LoadMetadata(CostEstimateFunctionMetadataContext context);
        GlobalVariables GetGlobalDefines();
        GlobalVariables GetTakeOffDefines();
    }
}
