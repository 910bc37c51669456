using System.ComponentModel;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.UsageReporting;
using Calretec.InterApp.UsageReporting;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Commands
{
    /// <summary>
    /// The command of a ribbon or menu item: records the click in the usage log, then runs the
    /// item's action (direct or reversible; the operation a reversible action builds runs through
    /// the owner screen's operation handler; a split button with no child to run runs nothing). It
    /// can execute while the action can, and tells the control when that changes.
    /// </summary>
    public class ActionDelegateCommand : UsageTrackingCommand
    {
        private const string RibbonClicked = "RibbonClicked";
        private readonly object _owner;
        private readonly string _actionName;
        private IRibbonAction _action;

        public ActionDelegateCommand(object owner, IRibbonAction action, IUsageLog usageLog, string usageAction = RibbonClicked)
            : base(usageLog, usageAction ?? RibbonClicked)
        {
            _owner = owner;
            _action = action ?? throw new ArgumentNullException(nameof(action));
            _actionName = action.GetType().Name;
            _action.PropertyChanged += OnActionPropertyChanged;
        }

        /// <summary>
        /// For an action held by the owner (a view model) in the property named actionName; the
        /// property is read when the command is first used.
        /// </summary>
        public ActionDelegateCommand(object owner, string actionName, IUsageLog usageLog, string usageAction = RibbonClicked)
            : base(usageLog, usageAction ?? RibbonClicked)
        {
            _owner = owner ?? throw new ArgumentNullException(nameof(owner));
            _actionName = actionName ?? throw new ArgumentNullException(nameof(actionName));
        }

        public object Owner => _owner;

        public IRibbonAction Action
        {
            get
            {
                if (_action == null)
                {
                    _action = _owner.GetType().GetProperty(_actionName)?.GetValue(_owner) as IRibbonAction;
                    if (_action != null) _action.PropertyChanged += OnActionPropertyChanged;
                }

                return _action;
            }
        }

        /// <summary>
        /// Logged as the owner and action types, e.g. "MatrixDetailViewModel.AddMatrixItemAction".
        /// </summary>
        protected override string AppFunction =>
            (_owner == null ? string.Empty : _owner.GetType().Name + ".") + _actionName;

        public override bool CanExecute(object parameter) => Action?.CanExecute ?? false;

        protected override void OnExecute(object parameter)
        {
            switch (Action)
            {
                case IDirectAction direct:
                    direct.Execute();
                    break;
                case IReversibleAction reversible:
                    reversible.Execute(Run);
                    break;
                case ISplitButtonAction:
                    break;
                case null:
                    throw new InvalidOperationException($"{_owner?.GetType().FullName} has no ribbon action '{_actionName}'.");
                default:
                    throw new InvalidOperationException($"{Action.GetType().FullName} is neither a direct nor a reversible action.");
            }
        }

        /// <summary>
        /// The owner screen is asked for its operation handler as the undo and redo actions ask
        /// (OperationHandlerClientRequest of the operation's scope), so the operation reaches the
        /// screen's undo history; an owner without one runs it directly.
        /// </summary>
        private void Run(IReversibleOperation operation)
        {
            var request = new OperationHandlerClientRequest(operation.LockScope);
            (_owner as IHandle<OperationHandlerClientRequest>)?.Handle(request);
            if (request.OperationHandler != null)
            {
                request.OperationHandler.Execute(operation);
            }
            else
            {
                operation.Execute();
            }
        }

        private void OnActionPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == nameof(IRibbonAction.CanExecute))
            {
                RaiseCanExecuteChanged();
            }
        }
    }
}
