namespace Calretec.ExpertEstimation.Interfaces
{
    using Calretec.ExpertEstimation.Enums;

    /// <summary>
    /// Schedule item margin settings interface.
    /// </summary>
    public interface IScheduleItemMarginSettigs
    {
        /// <summary>
        /// Gets type of scheduled item(aggregate or cost_schedule_item).
        /// </summary>
        ApplyMarginToItemType ApplyToItemType { get;  }

        /// <summary>
        /// Gets the margin type (sell rates, fixed, specific).
        /// </summary>
        MarginType MarginType { get;  }

        /// <summary>
        /// Gets the margin value.
        /// </summary>
        decimal MarginValue { get; }
    }
}
