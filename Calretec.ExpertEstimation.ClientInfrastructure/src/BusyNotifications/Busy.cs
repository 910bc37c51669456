namespace Calretec.ExpertEstimation.ClientInfrastructure.BusyNotifications
{
    /// <summary>
    /// A busy period: while an instance is alive the client is busy with its message (the newest
    /// of nested periods is shown). The shell listens to Changed to show or hide its busy
    /// indicator; AllowInteraction says whether the user may keep working meanwhile.
    /// </summary>
    public sealed class Busy : IDisposable
    {
        private static readonly object Lock = new object();
        private static readonly List<Busy> Active = new List<Busy>();
        private bool _disposed;

        public Busy(string message, bool allowInteraction = false)
        {
            Message = message;
            AllowInteraction = allowInteraction;
            lock (Lock) Active.Add(this);
            Changed?.Invoke(null, EventArgs.Empty);
        }

        /// <summary>
        /// Raised when a busy period starts or ends.
        /// </summary>
        public static event EventHandler Changed;

        public string Message { get; }

        public bool AllowInteraction { get; }

        public static bool IsBusy
        {
            get { lock (Lock) return Active.Count > 0; }
        }

        /// <summary>
        /// The newest active period, or null when not busy.
        /// </summary>
        public static Busy Current
        {
            get { lock (Lock) return Active.Count > 0 ? Active[Active.Count - 1] : null; }
        }

        public void Dispose()
        {
            if (_disposed) return;
            _disposed = true;
            lock (Lock) Active.Remove(this);
            Changed?.Invoke(null, EventArgs.Empty);
        }
    }
}
