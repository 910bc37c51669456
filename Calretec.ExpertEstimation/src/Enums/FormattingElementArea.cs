using System.ComponentModel;

namespace Calretec.ExpertEstimation.Enums
{
    /// <summary>
    /// Represents a discrete areas of an project that can have first level of hierarchy formatting applied to its contents
    /// </summary>
    public enum FormattingElementArea
    {
        /// <summary>
        /// Cost Schedule Area
        /// </summary>
        [Description("Cost Schedule")]
        CostSchedule,

        /// <summary>
        /// Cost Estimate Area
        /// </summary>
        [Description("Cost Estimate")]
        CostEstimate,

        /// <summary>
        /// Resource Area
        /// </summary>
        [Description("Resource")]
        Resource,

        /// <summary>
        /// Project Summary Area
        /// </summary>
        [Description("Project Summary")]
        ProjectSummary,

        /// <summary>
        /// Global Defines Area
        /// </summary>
        [Description("Global")]
        Global,

        /// <summary>
        /// Spread Allocations Area
        /// </summary>
        [Description("Spread Allocations")]
        SpreadAllocations,

        /// <summary>
        /// Project Messages Area
        /// </summary>
        [Description("Project Messages")]
        ProjectMessages,

        /// <summary>
        /// Take Offs Area
        /// </summary>
        [Description("Take Off")]
        TakeOff,

        /// <summary>
        /// Metrics Calculations Area
        /// </summary>
        [Description("Metrics Calculations")]
        MetricsCalculations,

        /// <summary>
        /// Resource Calculations Area
        /// </summary>
        [Description("Resource Calculations")]
        ResourceCalculations
    }
}
