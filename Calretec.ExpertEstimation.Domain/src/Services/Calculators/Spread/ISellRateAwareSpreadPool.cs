/*
 * Splits a pool into resources with sell rates and resources without them, alongside a read-only
 * overall Total.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread
{
    using Calretec.ExpertEstimation.Enums;

    public interface ISellRateAwareSpreadPool
    {
        decimal Total { get; }

        ISpreadPool ResourcesWithSellRates { get; set; }

        ISpreadPool ResourcesWithoutSellRates { get; set; }
    }
}
