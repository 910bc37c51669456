using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.ManagedDefines;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Functions.FunctionMetadata.CostEstimate
{
    /// <summary>
    /// What the formula editor of a cost schedule item's estimate may offer: the parent item's
    /// quantities and duration, the estimate's question and managed defines and its mode.
    /// </summary>
    public class CostScheduleCostEstimateFunctionMetadataContext : CostEstimateFunctionMetadataContext
    {
        public CostScheduleCostEstimateFunctionMetadataContext(decimal? parentQuantity, decimal? parentEstimatedQuantity,
            bool isDirectCostSchedule, IQuestionDefinesDataModel questionDefines, IManagedDefinesDataModel managedDefines,
            decimal? parentDuration, CostEstimateCalculationMode mode)
        {
            ParentQuantity = parentQuantity;
            ParentEstimatedQuantity = parentEstimatedQuantity;
            IsDirectCostSchedule = isDirectCostSchedule;
            QuestionDefines = questionDefines;
            ManagedDefines = managedDefines;
            ParentDuration = parentDuration;
            Mode = mode;
        }

        public decimal? ParentQuantity { get; }

        public decimal? ParentEstimatedQuantity { get; }

        public bool IsDirectCostSchedule { get; }

        /// <summary>
        /// Null when the estimate has no question defines.
        /// </summary>
        public IQuestionDefinesDataModel QuestionDefines { get; }

        /// <summary>
        /// Null when the estimate has no managed defines.
        /// </summary>
        public IManagedDefinesDataModel ManagedDefines { get; }

        public decimal? ParentDuration { get; }

        public CostEstimateCalculationMode Mode { get; }
    }
}
