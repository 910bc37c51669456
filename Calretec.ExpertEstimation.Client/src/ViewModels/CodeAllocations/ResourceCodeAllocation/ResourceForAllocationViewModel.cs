/*
 * Wraps one resource model as a grid row whose Id and Name read straight from that model, which is
 * set once and never replaced.
 */
using System;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Client.ViewModels.CodeAllocations.ResourceCodeAllocation
{
    /// <summary>
    /// One resource as a row of the resource code allocation screen.
    /// </summary>
    public class ResourceForAllocationViewModel : PropertyChangedBaseEx, IIdentifiable
    {
        public ResourceForAllocationViewModel(ResourceModel resource)
        {
            // A null resource is rejected here, so Id and Name can never fail on a missing model
            // later.
            Resource = resource ?? throw new ArgumentNullException(nameof(resource));
        }

        public ResourceModel Resource { get; }

        public Guid Id => Resource.Id;

        public string Name => Resource.Name;
    }
}
