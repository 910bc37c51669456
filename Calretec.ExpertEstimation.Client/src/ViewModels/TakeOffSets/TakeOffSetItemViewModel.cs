using System;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.TakeOffSets;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Client.ViewModels.TakeOffSets
{
    /// <summary>
    /// One take-off set in the take-off sets grid. Property names match TakeOffSetFields, so
    /// updates and pastes find them by field name. The set's own id is the record its row locks.
    /// </summary>
    public class TakeOffSetItemViewModel : ValidatedModelBase, IIdentifiable, ICanBeLocked, IHaveALockRecordId
    {
        public TakeOffSetItemViewModel(TakeOffSetDto dto)
        {
            Id = dto.Id;
            LockRecordId = dto.Id;
            UpdateFrom(dto);
        }

        /// <summary>
        /// Takes the set's values from the server's copy of it.
        /// </summary>
        public void UpdateFrom(TakeOffSetDto dto)
        {
            Name = dto.Name;
            Description = dto.Description;
            ReferenceName = dto.ReferenceName;
            TakeOffAttributesLockRecordId = dto.TakeOffAttributesLockId;
        }

        public Guid Id { get; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string ReferenceName { get; set; }

        /// <summary>
        /// The lock id of the set's attribute list, echoed back when its attributes are edited.
        /// </summary>
        public Guid TakeOffAttributesLockRecordId { get; private set; }

        public Guid LockRecordId { get; private set; }

        public bool IsLocked { get; private set; }

        public string LockedBy { get; private set; }

        public void SetLockRecordId(Guid lockRecordId) => LockRecordId = lockRecordId;

        public void SetIsLocked(bool isLocked) => IsLocked = isLocked;

        public void SetLockedBy(string lockedBy) => LockedBy = lockedBy;
    }
}
