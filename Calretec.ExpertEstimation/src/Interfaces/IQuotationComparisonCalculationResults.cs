namespace Calretec.ExpertEstimation.Interfaces
{
    using System.Collections.Generic;

    /// <summary>
    /// Quotation comparison calculation results interface.
    /// </summary>
    public interface IQuotationComparisonCalculationResults : IGetPersisted
    {
        /// <summary>
        /// Gets the list of <see cref="IQuotationComparisonCalculationResult"/>.
        /// </summary>
        List<IQuotationComparisonCalculationResult> Results { get; }
    }
}
