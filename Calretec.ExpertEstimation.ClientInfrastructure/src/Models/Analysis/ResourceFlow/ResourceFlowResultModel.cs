/*
 * Holds one period's totals for a resource flow, built from that period's result DTOs. The
 * constructor sums the resource units and spreads the factored units over the period's working
 * days. Each setter raises a property change notification only when the value really changes.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.Analysis.ResourceFlow;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Analysis.ResourceFlow
{
    public class ResourceFlowResultModel : ValidatedModelBase
    {
        private Guid? _resourceId;
        private int _periodNumber;
        private DateTime _periodEndDate;
        private decimal _resourceUnits;
        private decimal _cumulativeResourceUnits;
        private decimal _factoredUnits;

        public ResourceFlowResultModel(
            int periodNumber,
            DateTime periodEndDate,
            ResourceFlowResultDto[] results,
            int workingDaysInPeriod,
            Guid? resourceId = null)
        {
            PeriodNumber = periodNumber;
            ResourceId = resourceId;
            PeriodEndDate = periodEndDate;
            // Sums over the given results; an empty array gives 0.
            ResourceUnits = results.Sum(r => r.ResourceUnits);
            var adjustUnits = results.Sum(r => r.FactoredUnits);

            // Factored units are per working day: results with FactoredUnits 10 and 20 over 5
            // working days give 30 / 5 = 6. Zero working days yields 0 instead of dividing by
            // zero.
            FactoredUnits = workingDaysInPeriod == 0 || adjustUnits.IsZero() ? 0M : adjustUnits / workingDaysInPeriod;
        }

        public Guid? ResourceId
        {
            get => _resourceId;
            set
            {
                // Skipping equal values stops repeated assignments from raising notifications.
                if (Equals(_resourceId, value)) return;

                _resourceId = value;
                NotifyOfPropertyChange(nameof(ResourceId));
            }
        }

        public int PeriodNumber
        {
            get => _periodNumber;
            set
            {
                if (Equals(_periodNumber, value)) return;

                _periodNumber = value;
                NotifyOfPropertyChange(nameof(PeriodNumber));
            }
        }

        public DateTime PeriodEndDate
        {
            get => _periodEndDate;
            // With private setters, the period end date, resource units and factored units can
            // change only in the constructor.
            private set
            {
                if (Equals(_periodEndDate, value)) return;

                _periodEndDate = value;
                NotifyOfPropertyChange(nameof(PeriodEndDate));
            }
        }

        public decimal ResourceUnits
        {
            get => _resourceUnits;
            private set
            {
                if (Equals(_resourceUnits, value)) return;

                _resourceUnits = value;
                NotifyOfPropertyChange(nameof(ResourceUnits));
            }
        }

        /// <summary>
        /// The constructor does not set this, so it stays 0 until a caller assigns the running
        /// total.
        /// </summary>
        public decimal CumulativeResourceUnits
        {
            get => _cumulativeResourceUnits;
            set
            {
                if (Equals(_cumulativeResourceUnits, value)) return;

                _cumulativeResourceUnits = value;
                NotifyOfPropertyChange(nameof(CumulativeResourceUnits));
            }
        }

        public decimal FactoredUnits
        {
            get => _factoredUnits;
            private set
            {
                if (Equals(_factoredUnits, value)) return;

                _factoredUnits = value;
                NotifyOfPropertyChange(nameof(FactoredUnits));
            }
        }
    }
}
