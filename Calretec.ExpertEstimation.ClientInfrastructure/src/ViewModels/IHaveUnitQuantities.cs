/*
 * Unit quantities keyed by string, as a decimal dictionary open to modification.
 */
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.ViewModels
{
    public interface IHaveUnitQuantities
    {
        IDictionary<string, decimal> UnitQuantities { get; }
    }
}
