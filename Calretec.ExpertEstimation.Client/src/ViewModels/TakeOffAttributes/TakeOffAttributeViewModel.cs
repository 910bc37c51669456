using System;
using Calretec.ExpertEstimation.Client.ViewModels.TakeOffs;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.Dtos.TakeOffs;

namespace Calretec.ExpertEstimation.Client.ViewModels.TakeOffAttributes
{
    /// <summary>
    /// One attribute of a take-off set (a named value column of its take-off lines), in the lock
    /// scope of the screen that shows it (Guid.Empty for the provider's cached copies).
    /// </summary>
    public class TakeOffAttributeViewModel : PropertyChangedBaseEx, ITakeOffAttributeViewModel
    {
        public TakeOffAttributeViewModel(IClientEventBroker clientEventBroker, Guid lockScope)
        {
            ClientEventBroker = clientEventBroker;
            LockScope = lockScope;
        }

        protected IClientEventBroker ClientEventBroker { get; }

        public Guid LockScope { get; }

        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public int SortOrder { get; set; }

        /// <summary>
        /// Takes the attribute's values from the server's description of it; returns this view model.
        /// </summary>
        public TakeOffAttributeViewModel UpdateFrom(TakeOffAttributeMetadataDto dto)
        {
            Id = dto.Id;
            Name = dto.Name;
            Description = dto.Description;
            SortOrder = dto.SortOrder;
            return this;
        }
    }
}
