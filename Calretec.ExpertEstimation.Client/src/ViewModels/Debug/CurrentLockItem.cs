using System;
using Calretec.ExpertEstimation.Dtos.Locks;
using Calretec.ExpertEstimation.Dtos.MessageSubscription;

namespace Calretec.ExpertEstimation.Client.ViewModels.Debug
{
    /// <summary>
    /// One row of the current locks screen: the lock and who holds it ("Unknown" for a client that
    /// is no longer connected).
    /// </summary>
    public class CurrentLockItem
    {
        public CurrentLockItem(LockDto lockDto, ConnectedClientDto client)
        {
            RecordId = lockDto.RecordId;
            LockScope = lockDto.LockScope;
            ClientId = lockDto.ClientId;
            UserName = client?.UserName ?? "Unknown";
            Machine = client?.Machine ?? "Unknown";
        }

        public Guid RecordId { get; }
        public Guid LockScope { get; }
        public int ClientId { get; }
        public string UserName { get; }
        public string Machine { get; }
    }
}
