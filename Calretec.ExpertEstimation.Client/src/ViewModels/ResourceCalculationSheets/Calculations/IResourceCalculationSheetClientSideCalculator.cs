/*
 * Calculates a calculation sheet view model on the client for an id given through SetId, using a
 * set of global define data models, with an optional completion callback.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.GlobalDefines;

namespace Calretec.ExpertEstimation.Client.ViewModels.ResourceCalculationSheets.Calculations
{
    public interface IResourceCalculationSheetClientSideCalculator
    {
        void SetId(Guid id);

        void Calculate(CalculationSheetViewModel calculationSheet,
                       IEnumerable<IGlobalDefineDataModel> globalDefines,
                       Action onCompletion = null);
    }
}
