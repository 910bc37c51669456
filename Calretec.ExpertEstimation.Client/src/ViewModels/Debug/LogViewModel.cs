using System.IO;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.Debug
{
    /// <summary>
    /// Debug screen showing the client's newest debug log (the file the log bootstrapper writes
    /// under the user's log folder, read while the logger keeps it open); Reload reads it again.
    /// </summary>
    public class LogViewModel : ViewModel, IAmASingleInstance
    {
        private readonly string _logFolder;
        private string _logText;

        public LogViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider)
            : base(clientEventBroker, securityProvider)
        {
            _logFolder = CommonConstants.UserLogsPath;
            DisplayName = "Log";
        }

        /// <summary>
        /// The name of the file shown, or null when there is none.
        /// </summary>
        public string LogFileName { get; private set; }

        public string LogText
        {
            get => _logText;
            private set
            {
                _logText = value;
                NotifyOfPropertyChange();
            }
        }

        public override void PopulateData()
        {
            Reload();
            IsReady = true;
        }

        public void Reload()
        {
            // The rolling file names carry the client version and the day: "EEClient_Debug_{version}-{date}.eelog".
            var pattern = string.Format(ClientConstants.ClientDebugLogFileName, "*").Replace("-.", "-*.");
            var newest = Directory.Exists(_logFolder)
                ? new DirectoryInfo(_logFolder).GetFiles(pattern).OrderByDescending(f => f.LastWriteTimeUtc).FirstOrDefault()
                : null;

            LogFileName = newest?.Name;
            NotifyOfPropertyChange(nameof(LogFileName));
            if (newest == null)
            {
                LogText = string.Empty;
                return;
            }

            using (var stream = new FileStream(newest.FullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
            using (var reader = new StreamReader(stream))
            {
                LogText = reader.ReadToEnd();
            }
        }
    }
}
