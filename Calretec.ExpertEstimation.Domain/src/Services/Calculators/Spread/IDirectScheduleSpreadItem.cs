/*
 * Adds a line number, a root flag, and an item-specific margin type and target to the general
 * spread item.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread
{
    using Calretec.ExpertEstimation.Enums;
    using Calretec.ExpertEstimation.Interfaces;

    public interface IDirectScheduleSpreadItem : ISpreadItem, IAccumulateResourceUsage
    {
        int LineNumber { get; }

        bool IsRoot { get; }

        MarginType SpecificMarginType { get; }

        ApplyMarginToItemType SpecificMarginAppliesTo { get; }
    }
}
