using System;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes
{
    /// <summary>
    /// Attribute marking a method as available in a specific estimate mode
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class UsedInEstimateModeAttribute : Attribute
    {
        /// <summary>
        /// AllowMultiple is set, so one method can carry several modes, each as its own attribute
        /// instance.
        /// </summary>
        public UsedInEstimateModeAttribute(CostEstimateCalculationMode mode)
        {
            Mode = mode;
        }

        public CostEstimateCalculationMode Mode { get; private set; }
    }

    /// <summary>
    /// Attribute marking a method as only available in the matrix cost estimate
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class AvailableOnlyInMatrixCostEstimateAttribute : Attribute
    {
    }
    
    /// <summary>
    /// Attribute marking a method as only avilable in overhead schedule items in cost estimates
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class AvailableOnlyInOverheadScheduleItemCostEstimateAttribute : Attribute
    {
    }

    /// <summary>
    /// Attribute marking a method as a user defined function
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class DefineFunctionAttribute : Attribute
    {
    }

    /// <summary>
    /// Attribute marking a method as a function that excludes the line item from being used as resources
    /// within other line items
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ExcludesLineFromOtherFormulasAttribute : Attribute
    {
    }

    /// <summary>
    ///     Attribute marking a method as only available in the cost estimate
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class FunctionAvailableInCostEstimateAttribute : Attribute
    {
    }

    /// <summary>
    ///     Attribute marking a method as only available in the direct cost schedule
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class FunctionAvailableInDirectCostScheduleAttribute : Attribute
    {
    }

    /// <summary>
    /// Attribute marking a method as available in the DCS escalation rates
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class FunctionAvailableInDirectCostScheduleEscalationAttribute : Attribute
    {
    }
    
    /// <summary>
    /// Attribute marking a method as available in the DCS spread rules
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class FunctionAvailableInDirectCostScheduleSpreadAttribute : Attribute
    {
    }

    /// <summary>
    ///     Attribute marking a method as only available in the metrics calculation sheet
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class FunctionAvailableInMetricsCalculationSheetAttribute : Attribute
    {
    }

    /// <summary>
    ///     Attribute marking a method as only available in the overhead cost schedule
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class FunctionAvailableInOverheadCostScheduleAttribute : Attribute
    {
    }
    
    /// <summary>
    /// Attribute marking a method as available in the OCS escalation rates
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class FunctionAvailableInOverheadCostScheduleEscalationAttribute : Attribute
    {
    }

    /// <summary>
    ///     Attribute marking a method as only available in the resource calculation sheet
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class FunctionAvailableInResourceCalculationSheetAttribute : Attribute
    {
    }
    
    /// <summary>
    /// Attribute making a method as only available in the take off
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class FunctionAvailableInTakeOffAttribute : Attribute
    {
    }

    /// <summary>
    ///     Attribute marking a method as a function that provides the given outputs
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class FunctionOutputAttribute : Attribute
    {
        /// <summary>Ctor</summary>
        /// <param name="outputs">The type of value the function returns</param>
        public FunctionOutputAttribute(FunctionOutputs outputs)
        {
            // The outputs value is fixed at construction; the setter is private.
            Outputs = outputs;
        }

        /// <summary>
        ///     Gets/sets the type of value the function returns
        /// </summary>
        public FunctionOutputs Outputs { get; private set; }
    }

    /// <summary>
    /// Attribute marking a method as a function does not work with a ResourceParameter used in RCS
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class MutuallyExclusiveWithResourceAttribute : Attribute
    {
    }

    /// <summary>
    /// Attribute marking a method as a summation function that requires a ParentFieldReferencesNode
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class RelativeSummationFunctionAttribute : Attribute
    {
    }
    
    /// <summary>
    /// Attribute marking a method as a summation function that requires a ResourceUsageReferenceNode
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ResourceUsageFunctionAttribute : Attribute
    {
    }

    /// <summary>
    ///     Attribute marking a method as a summation function
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class SummationFunctionAttribute : Attribute
    {
    }
}
