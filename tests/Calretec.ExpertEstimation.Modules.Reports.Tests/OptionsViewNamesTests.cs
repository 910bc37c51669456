using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Mono.Cecil;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels;
using Xunit;

namespace Calretec.ExpertEstimation.Modules.Reports.Tests
{
    /// <summary>
    /// The report options views (XAML) read against what they are bound to: ReportView shows each
    /// report's options view model through its view, and the client's binder (the Caliburn stand-in)
    /// binds each x:Name to the same-named member of that view model (a nested user control only by
    /// its Visibility, so it gets its model by binding); explicit {Binding} paths
    /// start at the same view model; a grid's column field names (a list's display member) name
    /// members of its rows, and what a button's handler reads from the user the view gives. The views
    /// can't load under Mono, so their XAML is read (and the handlers' code with Mono.Cecil).
    /// </summary>
    public class OptionsViewNamesTests
    {
        private static readonly XNamespace Xaml = "http://schemas.microsoft.com/winfx/2006/xaml";
        private static readonly Regex BindingPath = new Regex(@"^\{Binding\s*(?:Path=)?(?<path>[\w.]*)");

        private static Type[] ModuleTypes()
        {
            try
            {
                return typeof(ReportsModule).Assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null).ToArray();
            }
        }

        /// <summary>
        /// The view's XAML file of a view model, as the client locates it ("ViewModel" becomes "View"),
        /// in the reports module or the client infrastructure.
        /// </summary>
        internal static string ViewFile(Type viewModel)
        {
            var part = viewModel.Assembly == typeof(ReportsModule).Assembly ? "Calretec.ExpertEstimation.Modules.Reports" : "Calretec.ExpertEstimation.ClientInfrastructure";
            var folder = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!Directory.Exists(Path.Combine(folder.FullName, part)))
            {
                folder = folder.Parent;
            }

            var rootNamespace = viewModel.Assembly.GetName().Name + ".";
            var relative = viewModel.FullName.Replace("ViewModel", "View").Replace(rootNamespace, "").Replace('.', Path.DirectorySeparatorChar);
            return Path.Combine(folder.FullName, part, "src", relative + ".xaml");
        }

        private static bool Resolves(Type type, string path) => TypeAt(type, path) != null;

        /// <summary>
        /// The type of the member the path names, from the type; null when the path names nothing.
        /// </summary>
        private static Type TypeAt(Type type, string path)
        {
            foreach (var part in path.Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var property = type.GetProperties().Concat(type.GetInterfaces().SelectMany(i => i.GetProperties())).FirstOrDefault(p => p.Name == part);
                if (property == null)
                {
                    return null;
                }

                type = property.PropertyType;
            }

            return type;
        }

        /// <summary>
        /// The row type of a list the member at the path holds (T of its IEnumerable&lt;T&gt;), or null.
        /// </summary>
        private static Type RowType(Type viewModel, string path)
        {
            var list = path == null ? null : TypeAt(viewModel, path);
            return list?.GetInterfaces().Concat(new[] { list })
                .FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>))?.GetGenericArguments()[0];
        }

        /// <summary>
        /// The properties of the view model that the handler reads and the user can set: the view must
        /// let the user give them.
        /// </summary>
        private static IEnumerable<string> HandlerInputs(Type viewModel, MethodInfo handler)
        {
            var declaring = handler.DeclaringType.IsGenericType ? handler.DeclaringType.GetGenericTypeDefinition() : handler.DeclaringType;
            var body = ModuleDefinition.ReadModule(declaring.Assembly.Location).GetType(declaring.FullName.Replace('+', '/'))
                .Methods.First(m => m.Name == handler.Name && m.Parameters.Count == handler.GetParameters().Length).Body;
            return body.Instructions.Select(i => i.Operand).OfType<MethodReference>()
                .Where(m => m.Name.StartsWith("get_") && viewModel.GetProperty(m.Name.Substring(4))?.SetMethod?.IsPublic == true)
                .Select(m => m.Name.Substring(4)).Distinct();
        }

        [Fact]
        public void EveryNameAndBindingOfTheOptionsViewsNamesAMemberOfTheirViewModel()
        {
            var types = ModuleTypes();
            var options = types.Where(t => !t.IsNested && !t.IsAbstract && typeof(ReportViewModel).IsAssignableFrom(t))
                .Select(t => t.GetProperty("ReportOptions").PropertyType)
                .Distinct()
                .ToArray();
            // A content control of an options view shows the view model its name holds (e.g. the
            // resource selection, the project analysis grouping) through that view model's view.
            var views = new Queue<Type>(options);
            var seen = new HashSet<Type>();
            var faults = new List<string>();
            while (views.Count > 0)
            {
                var viewModel = views.Dequeue();
                if (!seen.Add(viewModel))
                {
                    continue;
                }

                var file = ViewFile(viewModel.GetCustomAttribute<UseViewAttribute>()?.ViewModelType ?? viewModel);
                if (!File.Exists(file))
                {
                    faults.Add($"{viewModel.Name}: no view");
                    continue;
                }

                var view = XDocument.Load(file);
                var given = new HashSet<string>(view.Root.Descendants().SelectMany(e => e.Attributes())
                    .Select(a => a.Name == Xaml + "Name" ? a.Value : BindingPath.Match(a.Value).Groups["path"].Value.Split('.')[0]));
                // Elements of templates, styles and resources bind to other data.
                var elements = view.Root.Descendants()
                    .Where(e => !e.Ancestors().Any(a => a.Name.LocalName.EndsWith("Template") || a.Name.LocalName.EndsWith(".Resources")));
                foreach (var element in elements)
                {
                    var paths = element.Attributes()
                        .Where(a => !a.Value.Contains("ElementName") && !a.Value.Contains("RelativeSource"))
                        .Select(a => BindingPath.Match(a.Value))
                        .Where(m => m.Success)
                        .Select(m => m.Groups["path"].Value)
                        .ToArray();
                    faults.AddRange(paths.Where(p => !Resolves(viewModel, p)).Select(p => $"{viewModel.Name}: {{Binding {p}}}"));

                    var name = (string)element.Attribute(Xaml + "Name");
                    // A grid or list shows its rows' fields: each column's field name and a list's
                    // display member name a member of the rows, and a grid without columns shows none.
                    var isGrid = element.Name.LocalName.EndsWith("GridControl");
                    var rows = Regex.IsMatch(element.Name.LocalName, "ComboBox|ListBox|ListView|GridControl")
                        ? RowType(viewModel, element.Attribute("ItemsSource") != null ? BindingPath.Match((string)element.Attribute("ItemsSource")).Groups["path"].Value : name)
                        : null;
                    if (rows != null)
                    {
                        var columns = element.Descendants().Where(c => c.Name.LocalName.EndsWith("Column")).ToArray();
                        if (isGrid && columns.Length == 0 && element.Attribute("AutoGenerateColumns") == null)
                        {
                            faults.Add($"{viewModel.Name}: grid {name} shows no columns");
                        }

                        faults.AddRange(columns.Select(c => (string)c.Attribute("FieldName")).Append((string)element.Attribute("DisplayMemberPath"))
                            .Where(f => f != null && !Resolves(rows, f))
                            .Select(f => $"{viewModel.Name}: {rows.Name} has no {f}"));
                    }

                    // Grid columns and grid views are named for the code behind; they show the rows'
                    // fields. An element bound explicitly is bound by that, a list only if its items are
                    // (bound, or written in the view).
                    var isList = Regex.IsMatch(element.Name.LocalName, "ComboBox|ListBox|ListView|GridControl");
                    var hasItems = element.Attribute("ItemsSource") != null || element.Elements().Any(c => !c.Name.LocalName.Contains("."));
                    if (name == null || Regex.IsMatch(element.Name.LocalName, "Column$|TableView|TreeListView")
                        || (paths.Any() && (!isList || hasItems)))
                    {
                        continue;
                    }

                    var members = viewModel.GetMember(name, BindingFlags.Public | BindingFlags.Instance);
                    if (members.Length == 0)
                    {
                        faults.Add($"{viewModel.Name}: x:Name=\"{name}\"");
                    }
                    else if (types.Any(t => t.Name == element.Name.LocalName && typeof(System.Windows.Controls.UserControl).IsAssignableFrom(t)))
                    {
                        // Caliburn binds a nested user control's Visibility by its name, not its DataContext.
                        faults.Add($"{viewModel.Name}: x:Name=\"{name}\" binds only the user control's Visibility");
                    }
                    else if (element.Name.LocalName == "ContentControl" && members[0] is PropertyInfo shown && shown.PropertyType.Name.EndsWith("ViewModel"))
                    {
                        views.Enqueue(shown.PropertyType);
                    }
                    else if (members[0] is MethodInfo handler)
                    {
                        faults.AddRange(HandlerInputs(viewModel, handler).Where(p => !given.Contains(p))
                            .Select(p => $"{viewModel.Name}: {name} reads {p}, which the view doesn't give"));
                    }
                }
            }

            Assert.True(faults.Count == 0, string.Join(Environment.NewLine, faults));
        }
    }
}
