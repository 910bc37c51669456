/*
 * Sell-unit quantities as a string-keyed decimal dictionary that callers may also modify.
 */
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.ViewModels
{
    public interface IHaveSellUnitQuantities
    {
        IDictionary<string, decimal> SellUnitQuantities { get; }
    }
}
