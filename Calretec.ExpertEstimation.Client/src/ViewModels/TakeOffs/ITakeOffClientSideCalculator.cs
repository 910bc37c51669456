/*
 * Contract for client-side take-off calculation: SetTakeOffId sets the take-off it works on, and
 * Calculate takes the view model and global defines and may invoke an optional callback that
 * defaults to null.
 */
using System;
using System.Collections.Generic;
using FluentValidation.Results;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.GlobalDefines;
using Calretec.ExpertEstimation.ProjectMessageTypes;

namespace Calretec.ExpertEstimation.Client.ViewModels.TakeOffs
{
    public interface ITakeOffClientSideCalculator
    {
        ProjectMessageSource ProjectMessageSource { get; set; }

        void SetTakeOffId(Guid takeOffId);

        void Calculate(TakeOffViewModel takeOffViewModel, IEnumerable<IGlobalDefineDataModel> globalDefines, Action onCompletion = null);
    }
}
