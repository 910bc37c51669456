/*
 * Stores the selected unit columns as a settable list of strings.
 */
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings
{
    public interface IHaveUnitColumnsLayoutModel
    {
        List<string> UnitSelection { get; set; }
    }
}
