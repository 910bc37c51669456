/*
 * Holds one direct cost schedule line for the nominations grid. Every figure is copied from the
 * DTO once in the constructor and stays read-only. SpreadGroupId is the only settable value, and
 * it raises a change notification only when the value really differs.
 */
using System;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Spreading.SpreadGroups.Nominations;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Client.ViewModels.Spreading.SpreadGroupNomination
{
    /// <summary>
    /// One direct cost schedule line in the spread group nominations grid, as loaded with the
    /// spread group (SpreadGroupLoadedClientMessage); SpreadGroupId is the group the line is
    /// nominated to (null when none).
    /// </summary>
    public class SpreadGroupNominationItemViewModel : PropertyChangedBaseEx, IIdentifiable
    {
        private Guid? _spreadGroupId;

        public SpreadGroupNominationItemViewModel(SpreadGroupNominationItemDto dto)
        {
            Id = dto.Id;
            LineNumber = dto.LineNumber;
            ItemNumber = dto.ItemNumber;
            Description = dto.Description;
            Quantity = dto.Quantity;
            Unit = dto.Unit;
            EstimatedRate = dto.EstimatedRate;
            EstimatedTotal = dto.EstimatedTotal;
            SellRate = dto.SellRate;
            SellTotal = dto.SellTotal;
            ZeroSellText = dto.ZeroSellText;
            // The backing field is written directly, so building a row raises no property change.
            _spreadGroupId = dto.SpreadGroupId;
        }

        public Guid Id { get; }

        public int LineNumber { get; }

        public string ItemNumber { get; }

        public string Description { get; }

        public decimal? Quantity { get; }

        public string Unit { get; }

        public decimal? EstimatedRate { get; }

        public decimal? EstimatedTotal { get; }

        public decimal? SellRate { get; }

        public decimal? SellTotal { get; }

        public string ZeroSellText { get; }

        public Guid? SpreadGroupId
        {
            get => _spreadGroupId;
            set
            {
                // Equals on two Guid? values treats two nulls as equal. Clearing an already empty
                // nomination, or setting the same group again, therefore raises nothing.
                if (Equals(_spreadGroupId, value)) return;
                _spreadGroupId = value;
                NotifyOfPropertyChange();
            }
        }
    }
}
