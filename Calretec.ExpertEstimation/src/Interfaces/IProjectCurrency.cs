/*
 * Currency code with conversion factors both to and from the base currency.
 */
namespace Calretec.ExpertEstimation.Interfaces
{
    public interface IProjectCurrency : IGetPersisted
    {
        string CurrencyCode { get; }
        decimal BaseCurrencyToCurrency { get; }
        decimal CurrencyToBaseCurrency { get; }
    }
}
