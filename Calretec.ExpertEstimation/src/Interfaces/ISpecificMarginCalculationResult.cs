namespace Calretec.ExpertEstimation.Interfaces
{
    using Calretec.ExpertEstimation.Enums;

    /// <summary>
    /// Specific margin calculation result interface.
    /// </summary>
    public interface ISpecificMarginCalculationResult : IGetPersisted
    {
        /// <summary>
        /// Gets a type of scheduled item (aggregate or cost_schedule_item).
        /// </summary>
        ApplyMarginToItemType ApplyToItemType { get; }

        /// <summary>
        /// Gets the calculated margin total of a schedule item.
        /// </summary>
        decimal MarginTotal { get; }
    }
}
