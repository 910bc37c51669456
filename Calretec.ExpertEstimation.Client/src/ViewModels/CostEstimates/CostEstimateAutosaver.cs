using System;
using System.Threading;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings;
using Calretec.ExpertEstimation.ClientInfrastructure.Repositories;
using Calretec.ExpertEstimation.ClientInfrastructure.Storage;
using Serilog;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates
{
    /// <summary>
    /// Keeps local copies of a cost estimate while it is edited: every few minutes (the user's
    /// autosave interval) it asks the estimate screen of its lock scope for the estimate as it
    /// stands and stores it, keeping as many copies as the user's retention count allows.
    /// </summary>
    public class CostEstimateAutosaver : IDisposable
    {
        public delegate CostEstimateAutosaver Factory(Guid lockScope);

        private readonly IClientEventBroker _clientEventBroker;
        private readonly ICostEstimateAutosaveRepository _autosaveRepository;
        private readonly IUserPreferenceStore _userPreferenceStore;
        private readonly object _timerLock = new object();
        private Timer _timer;

        public CostEstimateAutosaver(Guid lockScope, IClientEventBroker clientEventBroker,
            ICostEstimateAutosaveRepository autosaveRepository, IUserPreferenceStore userPreferenceStore)
        {
            LockScope = lockScope;
            _clientEventBroker = clientEventBroker;
            _autosaveRepository = autosaveRepository;
            _userPreferenceStore = userPreferenceStore;
        }

        public Guid LockScope { get; private set; }

        public void SetLockScope(Guid lockScope)
        {
            LockScope = lockScope;
        }

        public bool IsRunning
        {
            get
            {
                lock (_timerLock)
                {
                    return _timer != null;
                }
            }
        }

        /// <summary>
        /// Starts the autosaves, unless the user has turned them off.
        /// </summary>
        public void Start()
        {
            var settings = _userPreferenceStore.GetOrCreate<UserSettingsModel>().CostEstimateAutosaveSettings;
            if (settings == null || !settings.IsAutosaveEnabled || settings.AutosaveIntervalMinutes <= 0)
            {
                return;
            }

            var interval = TimeSpan.FromMinutes(settings.AutosaveIntervalMinutes);
            lock (_timerLock)
            {
                _timer?.Dispose();
                _timer = new Timer(_ => Autosave(), null, interval, interval);
            }
        }

        public void Stop()
        {
            lock (_timerLock)
            {
                _timer?.Dispose();
                _timer = null;
            }
        }

        /// <summary>
        /// Stores the estimate as it stands now; does nothing when the screen has nothing to give.
        /// </summary>
        public void Autosave()
        {
            var request = new AutosaveCostEstimateRequest(LockScope);
            _clientEventBroker.PublishClientRequest(request, false);
            if (request.CostEstimate == null)
            {
                if (!string.IsNullOrEmpty(request.FailReason))
                {
                    Log.Warning("Cost estimate autosave skipped: {FailReason}", request.FailReason);
                }

                return;
            }

            var options = _userPreferenceStore.GetOrCreate<UserSettingsModel>().Options.CostEstimateOptions;
            _autosaveRepository.AddOrUpdate(request.CostEstimate, options);
            _clientEventBroker.PublishClientMessage(new CostEstimateAutosavesUpdatedClientMessage());
        }

        public void Dispose()
        {
            Stop();
        }
    }
}
