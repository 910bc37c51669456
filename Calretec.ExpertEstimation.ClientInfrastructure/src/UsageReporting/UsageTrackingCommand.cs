/*
 * Base command that records a usage entry before running the subclass's action. Execute needs a
 * non-null AppFunction, taken from the constructor or from an override. When a usage log was
 * given, it logs the function and the action there, then calls OnExecute. CanExecuteChanged is
 * raised on the UI thread through Caliburn.Micro.
 */
using System;
using System.Windows.Input;
using Caliburn.Micro;
using Calretec.InterApp.UsageReporting;

namespace Calretec.ExpertEstimation.ClientInfrastructure.UsageReporting
{
    public abstract class UsageTrackingCommand : ICommand
    {
        private readonly IUsageLog _usageLog;
        private readonly string _appFunction;
        private readonly string _usageAction;

        /// <summary>
        /// Leaves the usage log null; commands built this way run their action without logging usage.
        /// </summary>
        protected UsageTrackingCommand()
        {
        }

        /// <summary>
        /// Both usageLog and usageAction are required. appFunction may be left null only if the
        /// subclass overrides AppFunction; otherwise every Execute throws.
        /// </summary>
        protected UsageTrackingCommand(IUsageLog usageLog, string usageAction, string appFunction = null) : this()
        {
            if (usageLog == null)
            {
                throw new ArgumentNullException(nameof(usageLog));
            }

            if (usageAction == null)
            {
                throw new ArgumentNullException(nameof(usageAction));
            }

            _usageLog = usageLog;
            _appFunction = appFunction;
            _usageAction = usageAction;
        }

        /// <summary>
        /// Read afresh on every Execute, so an override can compute the function name at run time.
        /// </summary>
        protected virtual string AppFunction => _appFunction;

        protected abstract void OnExecute(object parameter);

        /// <summary>
        /// Always enabled unless a subclass overrides it.
        /// </summary>
        public virtual bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            string appFunction = AppFunction;
            if (appFunction == null)
            {
                // This check comes before logging and before the action, so a missing function
                // name stops the command entirely. That holds even for commands with no usage log.
                throw new InvalidOperationException("AppFunction must be supplied or overridden.");
            }

            // Usage is recorded before OnExecute runs, so the entry is written even if the action
            // then throws.
            _usageLog?.LogUsage(appFunction, _usageAction);
            OnExecute(parameter);
        }

        public event EventHandler CanExecuteChanged;

        protected void RaiseCanExecuteChanged()
        {
            // Marshalled to the UI thread so that handlers such as WPF command bindings can touch
            // UI objects even when the raise comes from a background thread.
            Caliburn.Micro.Execute.OnUIThread(() => this.CanExecuteChanged?.Invoke(this, EventArgs.Empty));
        }
    }
}
