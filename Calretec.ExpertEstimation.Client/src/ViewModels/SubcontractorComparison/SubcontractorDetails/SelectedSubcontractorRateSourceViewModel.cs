namespace Calretec.ExpertEstimation.Client.ViewModels.SubcontractorComparison.SubcontractorDetails
{
    using System;
    using Caliburn.Micro;

    /// <summary>
    /// One rate source a subcontractor item can take its rate from: the subcontractor whose quote
    /// supplies the rate and the item rate that subcontractor quoted.
    /// </summary>
    public class SelectedSubcontractorRateSourceViewModel : PropertyChangedBase
    {
        private Decimal? _itemRate;

        public SelectedSubcontractorRateSourceViewModel(Guid rateSourceSubcontractorId, Decimal? itemRate)
        {
            RateSourceSubcontractorId = rateSourceSubcontractorId;
            _itemRate = itemRate;
        }

        public Guid RateSourceSubcontractorId { get; }

        public Decimal? ItemRate
        {
            get => _itemRate;
            set
            {
                if (Equals(_itemRate, value))
                {
                    return;
                }

                _itemRate = value;
                NotifyOfPropertyChange(nameof(ItemRate));
            }
        }
    }
}
