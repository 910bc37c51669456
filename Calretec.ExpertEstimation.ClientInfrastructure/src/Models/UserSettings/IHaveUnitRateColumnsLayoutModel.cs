/*
 * Stores the selected unit rate columns as a settable list of strings.
 */
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings
{
    public interface IHaveUnitRateColumnsLayoutModel
    {
        List<string> UnitRateSelection { get; set; }
    }
}
