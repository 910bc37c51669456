/*
 * Describes one function method through reflection. The public constructor builds metadata for
 * each parameter, reads marker attributes into boolean flags, and then calls SetContexts, which
 * ORs in one FunctionMetadataContexts flag for each availability attribute present. The
 * availability and mode checks read the method's attributes again on every call instead of using
 * cached values. The protected constructor sets nothing, and the virtual flag properties let
 * subclasses supply their own values.
 */
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Reflection;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions
{
    [DebuggerDisplay("{Name}, Context={Contexts}")]
    public class FunctionMetadata
    {
        protected FunctionMetadata()
        {

        }

        public FunctionMetadata(MethodInfo method, string name, string[] aliases)
        {
            Method = method;
            Name = name;
            Aliases = aliases;

            // One entry per parameter, in declaration order, context parameters included.
            Parameters = method.GetParameters().Select(p => new FunctionParameterMetadata(p)).ToArray();

            // Short type names of the required parameters that are not contexts; for
            // (ICalculationContext c, decimal x, int y = 0) this gives ["Decimal"], because c is a
            // context and y is optional.
            NonContextParameterTypeNames =
                Parameters
                    .Where(p => !p.ParameterInfo.IsOptional && !p.IsContext)
                    .Select(p => p.ParameterInfo.ParameterType.Name)
                    .ToArray();

            var outputAttribute = method.GetCustomAttribute<FunctionOutputAttribute>();
            // A method without FunctionOutputAttribute gets FunctionOutputs.None.
            Outputs = outputAttribute?.Outputs ?? FunctionOutputs.None;

            ExcludesLineFromOtherFormulas = method.GetCustomAttribute<ExcludesLineFromOtherFormulasAttribute>() != null;
            MutuallyExclusiveWithResource = method.GetCustomAttribute<MutuallyExclusiveWithResourceAttribute>() != null;
            IsSummationFunction = method.GetCustomAttribute<SummationFunctionAttribute>() != null;
            IsRelativeSummationFunction = method.GetCustomAttribute<RelativeSummationFunctionAttribute>() != null;

            Description = method.GetCustomAttribute<DescriptionAttribute>().Coalesce(a => a.Description);

            IsDefineFunction = method.GetCustomAttribute<DefineFunctionAttribute>() != null;

            IsResourceUsageFunction = method.GetCustomAttribute<ResourceUsageFunctionAttribute>() != null;

            // Must run after Method is assigned, because every availability check reads attributes
            // through Method.
            SetContexts();
        }

        /// <summary>
        /// The checks are independent, so a method carrying both the cost-estimate and take-off
        /// attributes ends with CostEstimate | TakeOff, and a method with neither keeps the enum's
        /// default value.
        /// </summary>
        private void SetContexts()
        {
            if (IsFunctionAvailableInCostEstimate())
            {
                Contexts |= FunctionMetadataContexts.CostEstimate;
            }

            if (IsFunctionAvailableInDirectCostSchedule())
            {
                Contexts |= FunctionMetadataContexts.DirectCostSchedule;
            }

            if (IsFunctionAvailableInOverheadCostSchedule())
            {
                Contexts |= FunctionMetadataContexts.OverheadCostSchedule;
            }

            if (IsFunctionAvailableInDirectCostScheduleSpread())
            {
                Contexts |= FunctionMetadataContexts.DirectCostScheduleSpread;
            }

            if (IsFunctionAvailableInDirectCostScheduleEscalation())
            {
                Contexts |= FunctionMetadataContexts.DirectCostScheduleEscalation;
            }

            if (IsFunctionAvailableInOverheadCostScheduleEscalation())
            {
                Contexts |= FunctionMetadataContexts.OverheadCostScheduleEscalation;
            }

            if (IsFunctionAvailableInTakeOff())
            {
                Contexts |= FunctionMetadataContexts.TakeOff;
            }

            if (IsFunctionAvailableInResourceCalculationSheet())
            {
                Contexts |= FunctionMetadataContexts.ResourceCalculationSheet;
            }

            if (IsFunctionAvailableInMetricCalculationSheet())
            {
                Contexts |= FunctionMetadataContexts.MetricCalculationSheet;
            }
        }

        public MethodInfo Method { get; private set; }

        public string Name { get; private set; }

        public ICollection<string> Aliases { get; private set; }

        public ICollection<FunctionParameterMetadata> Parameters { get; private set; }

        /// <summary>
        /// Set only by SetContexts in the public constructor; the private setter keeps it fixed
        /// afterwards.
        /// </summary>
        public FunctionMetadataContexts Contexts { get; private set; }

        public virtual FunctionOutputs Outputs { get; private set; }

        public virtual bool ExcludesLineFromOtherFormulas { get; private set; }
        public virtual bool MutuallyExclusiveWithResource { get; private set; }
        public virtual bool IsSummationFunction { get; private set; }
        public virtual bool IsDefineFunction { get; private set; }
        public virtual bool IsResourceUsageFunction { get; private set; }
        public virtual bool IsRelativeSummationFunction { get; private set; }

        public ICollection<string> NonContextParameterTypeNames { get; private set; }

        /// <summary>
        /// Unlike the other properties, the setter is public, so the text read from the attribute
        /// can be replaced later.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// With no UsedInEstimateModeAttribute the function counts as available in every mode;
        /// otherwise it returns true only when one of the attributes has a Mode equal to mode.
        /// </summary>
        public bool IsModeAvailable(CostEstimateCalculationMode mode)
        {
            var attributes = Method.GetCustomAttributes<UsedInEstimateModeAttribute>();

            if (attributes.None())
            {
                return true;
            }

            return attributes.Any(a => a.Mode == mode);
        }

        /// <summary>
        /// Reversed sense from the checks below: true when the marker attribute is absent.
        /// </summary>
        public bool IsNotAMatrixItemOnlyFunction()
        {
            return Method.GetCustomAttribute<AvailableOnlyInMatrixCostEstimateAttribute>() == null;
        }

        public bool IsFunctionAvailableInTakeOff()
        {
            return Method.GetCustomAttribute<FunctionAvailableInTakeOffAttribute>() != null;
        }

        public bool IsFunctionAvailableInDirectCostSchedule()
        {
            return Method.GetCustomAttribute<FunctionAvailableInDirectCostScheduleAttribute>() != null;
        }

        public bool IsFunctionAvailableInDirectCostScheduleSpread()
        {
            return Method.GetCustomAttribute<FunctionAvailableInDirectCostScheduleSpreadAttribute>() != null;
        }

        public bool IsFunctionAvailableInOverheadCostSchedule()
        {
            return Method.GetCustomAttribute<FunctionAvailableInOverheadCostScheduleAttribute>() != null;
        }

        public bool IsFunctionAvailableInDirectCostScheduleEscalation()
        {
            return Method.GetCustomAttribute<FunctionAvailableInDirectCostScheduleEscalationAttribute>() != null;
        }

        public bool IsFunctionAvailableInOverheadCostScheduleEscalation()
        {
            return Method.GetCustomAttribute<FunctionAvailableInOverheadCostScheduleEscalationAttribute>() != null;
        }

        public bool IsFunctionAvailableInResourceCalculationSheet()
        {
            return Method.GetCustomAttribute<FunctionAvailableInResourceCalculationSheetAttribute>() != null;
        }

        public bool IsFunctionAvailableInMetricCalculationSheet()
        {
            return Method.GetCustomAttribute<FunctionAvailableInMetricsCalculationSheetAttribute>() != null;
        }

        public bool IsFunctionAvailableInCostEstimate()
        {
            return Method.GetCustomAttribute<FunctionAvailableInCostEstimateAttribute>() != null;
        }

        /// <summary>
        /// This check has no matching flag in Contexts, so it is available only by calling the
        /// method.
        /// </summary>
        public bool IsOverheadScheduleCostEstimateOnlyFunction()
        {
            return Method.GetCustomAttribute<AvailableOnlyInOverheadScheduleItemCostEstimateAttribute>() != null;
        }
    }
}
