/*
 * Setters supply a callback for the chosen resource, a cancel routine, a resource name and a
 * DevExpress filter criterion. Execute then runs the interaction.
 */
using System;
using DevExpress.Data.Filtering;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources;

namespace Calretec.ExpertEstimation.Client.HelperServices.AddResource
{
    public interface IInteractiveAddResourceHelper
    {
        void SetResourceForItemAction(Action<ResourceModel> action);
        void SetCancelledRoutine(System.Action action);
        void SetResourceName(string name);
        void SetFilter(CriteriaOperator filter);

        void Execute();
    }
}
