/*
 * Holds currency conversions as one string that can also be set.
 */
namespace Calretec.ExpertEstimation.Import.Model
{
    public interface IProjectCurrencyConversions
    {
        string CurrConv { get; set; }
    }
}
