/*
 * Stores the selected factor columns as a settable list of strings.
 */
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings
{
    public interface IHaveFactorColumnsLayoutModel
    {
        List<string> FactorSelection { get; set; }
    }
}
