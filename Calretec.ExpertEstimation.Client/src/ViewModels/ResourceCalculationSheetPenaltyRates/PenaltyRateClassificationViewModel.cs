using System;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Client.ViewModels.ResourceCalculationSheetPenaltyRates
{
    /// <summary>
    /// One row of a calculation sheet's penalty rate classifications grid. A new row gets a fresh
    /// id and belongs to the lock scope of the grid it is added to.
    /// </summary>
    public class PenaltyRateClassificationViewModel : ValidatedModelBase, IPenaltyRateClassificationViewModel, IIdentifiable
    {
        public delegate PenaltyRateClassificationViewModel Factory(Guid lockScope);

        public PenaltyRateClassificationViewModel(Guid lockScope)
        {
            Id = Guid.NewGuid();
            LockScope = lockScope;
        }

        public Guid LockScope { get; }

        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public decimal Factor { get; set; }

        /// <summary>
        /// Set for classifications whose name may not be changed (nor the row removed).
        /// </summary>
        public bool IsNameReadOnly { get; set; }
    }
}
