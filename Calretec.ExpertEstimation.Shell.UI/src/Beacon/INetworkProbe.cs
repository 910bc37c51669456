/*
 * Contract for a server discovery probe that broadcasts and reports beacon replies through an
 * event.
 */
using System;

namespace Calretec.ExpertEstimation.Shell.UI.Beacon
{
    public interface INetworkProbe
    {
        string BeaconType { get; }

        event Action<NetworkProbeResponse> BeaconsUpdated;

        void BroadcastProbe();

        void Dispose();
    }
}
