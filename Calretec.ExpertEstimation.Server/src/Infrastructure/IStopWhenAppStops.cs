namespace Calretec.ExpertEstimation.Server.Infrastructure
{
    /// <summary>
    /// Implemented by long running services that must be stopped when the server stops; OnStop calls
    /// Stop on each while the container is still alive.
    /// </summary>
    public interface IStopWhenAppStops
    {
        void Stop();
    }
}
