namespace Calretec.ExpertEstimation.Interfaces
{
    /// <summary>
    /// Marks a service that the quotation comparison calculation is built from; the server
    /// registers every class carrying it.
    /// </summary>
    public interface IAmAQuotationComparisonCalculatorDependency
    {
    }
}
