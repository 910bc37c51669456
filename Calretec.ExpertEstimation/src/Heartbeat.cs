using System;
using System.Configuration;

namespace Calretec.ExpertEstimation
{
    /// <summary>
    /// The keep-alive interval shared by the server's pings and the client's offline deadline. It is
    /// read from the KeepAliveHeartBeat setting (seconds; 30 when unset). The server pings at half
    /// the interval, so a client always hears a ping before its deadline runs out.
    /// </summary>
    public static class Heartbeat
    {
        private const int DefaultHeartBeatSeconds = 30;

        public static TimeSpan GetHeartBeat(bool forClient = true)
        {
            var seconds = int.TryParse(ConfigurationManager.AppSettings[ApplicationConfigurationConstants.KeepAliveHeartBeat], out var value) && value > 0
                ? value
                : DefaultHeartBeatSeconds;

            return forClient ? TimeSpan.FromSeconds(seconds) : TimeSpan.FromSeconds(seconds / 2.0);
        }
    }
}
