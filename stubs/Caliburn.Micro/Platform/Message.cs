// Stands in for Caliburn.Micro's Message.Attach (xmlns http://www.caliburnproject.org): the attached text
// "[Event Click] = [Action Install($dataContext)]", or the short form "Install($dataContext)" (on Click), calls
// the method of that name and number of parameters on the nearest data context, going up from the element,
// that has it; so an action of a view shown inside another view reaches the view model of its host.
// Parameters: $dataContext (the element's data context). A returned task runs on; returned IResult steps run
// as a coroutine.
using System;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media;

[assembly: XmlnsDefinition("http://www.caliburnproject.org", "Caliburn.Micro")]

namespace Caliburn.Micro
{
    /// <summary>
    /// Reads the attached text once and hooks an ActionMessage onto the named event (Click when
    /// none is given). Each time the event is raised, it walks up visual, then logical, parents to
    /// the first data context that has a public method with the matching name and parameter count.
    /// </summary>
    public static class Message
    {
        public static readonly DependencyProperty AttachProperty = DependencyProperty.RegisterAttached(
            "Attach", typeof(string), typeof(Message), new PropertyMetadata(null, OnAttachChanged));

        private static readonly Regex Syntax = new Regex(
            @"^\s*(?:\[\s*Event\s+(?<event>\w+)\s*\]\s*=\s*)?\[?\s*(?:Action\s+)?(?<method>\w+)\s*(?:\((?<args>[^)]*)\))?\s*\]?\s*$");

        public static void SetAttach(DependencyObject element, string value) => element.SetValue(AttachProperty, value);

        public static string GetAttach(DependencyObject element) => (string)element.GetValue(AttachProperty);

        private static void OnAttachChanged(DependencyObject element, DependencyPropertyChangedEventArgs e)
        {
            var text = e.NewValue as string;
            // A later change of the attached value is ignored in this stub, whereas Caliburn.Micro
            // replaces the old triggers with the new message.
            if (string.IsNullOrWhiteSpace(text) || e.OldValue != null)
            {
                return;
            }

            var match = Syntax.Match(text);
            if (!match.Success)
            {
                throw new InvalidOperationException($"Cannot read the message '{text}'.");
            }

            var eventName = match.Groups["event"].Success ? match.Groups["event"].Value : "Click";
            var eventInfo = element.GetType().GetEvent(eventName)
                            ?? throw new InvalidOperationException($"{element.GetType().Name} has no event {eventName}.");
            var args = match.Groups["args"].Value.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(a => a.Trim()).ToArray();
            var action = new ActionMessage(element, match.Groups["method"].Value, args);
            eventInfo.AddEventHandler(element, Delegate.CreateDelegate(eventInfo.EventHandlerType, action,
                typeof(ActionMessage).GetMethod(nameof(ActionMessage.OnEvent))));
        }

        private sealed class ActionMessage
        {
            private readonly DependencyObject _source;
            private readonly string _methodName;
            private readonly string[] _parameters;

            public ActionMessage(DependencyObject source, string methodName, string[] parameters)
            {
                _source = source;
                _methodName = methodName;
                _parameters = parameters;
            }

            public void OnEvent(object sender, EventArgs e)
            {
                for (var node = _source; node != null; node = Parent(node))
                {
                    var target = (node as FrameworkElement)?.DataContext;
                    var method = target?.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                        .FirstOrDefault(m => m.Name == _methodName && m.GetParameters().Length == _parameters.Length);
                    if (method == null)
                    {
                        continue;
                    }

                    var values = _parameters.Select(Value).ToArray();
                    var result = method.Invoke(target, values);
                    if (result is Task task)
                    {
                        TaskRunner.Observe(task);
                    }
                    else if (result is System.Collections.Generic.IEnumerable<IResult> steps)
                    {
                        Coroutine.BeginExecute(steps.GetEnumerator());
                    }

                    return;
                }

                throw new InvalidOperationException($"No target found for method {_methodName}.");
            }

            private object Value(string parameter)
            {
                if (string.Equals(parameter, "$dataContext", StringComparison.OrdinalIgnoreCase))
                {
                    return (_source as FrameworkElement)?.DataContext;
                }

                // Only $dataContext is read here, whereas Caliburn.Micro also accepts $eventArgs,
                // $source, $view, literal values and element names.
                throw new NotSupportedException($"Message parameter {parameter} is not supported.");
            }

            private static DependencyObject Parent(DependencyObject node)
            {
                return (node is Visual ? VisualTreeHelper.GetParent(node) : null) ?? LogicalTreeHelper.GetParent(node);
            }
        }
    }
}
