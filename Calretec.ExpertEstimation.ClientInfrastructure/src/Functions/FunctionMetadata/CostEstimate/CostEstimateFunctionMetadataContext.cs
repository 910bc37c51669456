namespace Calretec.ExpertEstimation.ClientInfrastructure.Functions.FunctionMetadata.CostEstimate
{
    /// <summary>
    /// What a cost estimate's function metadata depends on (its parent and the defines in scope);
    /// each kind of estimate supplies its own.
    /// </summary>
    public abstract class CostEstimateFunctionMetadataContext
    {
    }
}
