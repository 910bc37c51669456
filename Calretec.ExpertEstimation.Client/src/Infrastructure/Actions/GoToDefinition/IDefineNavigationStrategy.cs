/*
 * Contract for navigating from a referenced define to items of type T; each strategy reports its
 * DefinedValueType and whether it can open a view.
 */
#nullable enable

using System;
using Calretec.ExpertEstimation.ClientInfrastructure.Models;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Client.Infrastructure.Actions.GoToDefinition
{
    public interface IDefineNavigationStrategy<T>
    {
        void NavigateTo(ReferencedDefineDataModel dto, T[] selectedItems, Guid lockScope);
        bool CanOpenView { get; }
        DefinedValueType DefineType { get; }
    }
}
