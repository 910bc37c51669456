/*
 * Turns a view model method into a command by reflection: the constructor finds the method and its
 * optional Can{Method} property, a PropertyChanged subscription keeps the command's enabled state
 * current, and OnExecute invokes the method and starts a Caliburn coroutine from what it returns.
 */
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.UsageReporting;
using Calretec.InterApp.UsageReporting;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Commands
{
    /// <summary>
    /// The command of a ribbon item made from a view model method ([RibbonMethod]): records the
    /// click, then calls the method (running it as a coroutine when it yields results). It can
    /// execute while the view model's Can{Method} property is true (always, without one).
    /// </summary>
    public class MethodActionDelegateCommand : UsageTrackingCommand
    {
        private readonly object _target;
        private readonly MethodInfo _method;
        private readonly PropertyInfo _canExecuteProperty;

        public MethodActionDelegateCommand(object target, string methodName, IUsageLog usageLog, string usageAction)
            : base(usageLog, usageAction, target.GetType().Name + "." + methodName)
        {
            _target = target ?? throw new ArgumentNullException(nameof(target));
            // Only a public instance method with no parameters qualifies, so a misnamed or
            // overloaded-only method fails when the command is built rather than when it is
            // clicked.
            _method = target.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.Instance, null, Type.EmptyTypes, null)
                      ?? throw new MissingMethodException(target.GetType().FullName, methodName);
            // For "Save" the guard property looked up is "CanSave".
            _canExecuteProperty = target.GetType().GetProperty("Can" + methodName, BindingFlags.Public | BindingFlags.Instance);
            if (_canExecuteProperty != null && target is INotifyPropertyChanged notifying)
            {
                notifying.PropertyChanged += (sender, e) =>
                {
                    // A null or empty property name means every property may have changed, so the
                    // guard is re-read then too.
                    if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == _canExecuteProperty.Name)
                    {
                        RaiseCanExecuteChanged();
                    }
                };
            }
        }

        public override bool CanExecute(object parameter) =>
            _canExecuteProperty == null || (bool)_canExecuteProperty.GetValue(_target);

        protected override void OnExecute(object parameter)
        {
            var result = _method.Invoke(_target, null);
            // A void method yields null and matches no case. The sequence case comes first, so a
            // value that is both runs as a coroutine.
            switch (result)
            {
                case IEnumerable<IResult> coroutine:
                    Coroutine.BeginExecute(coroutine.GetEnumerator());
                    break;
                case IResult single:
                    // BeginExecute takes an enumerator, so a lone result is wrapped in a one-item
                    // sequence.
                    Coroutine.BeginExecute(new[] { single }.AsEnumerable().GetEnumerator());
                    break;
            }
        }
    }
}
