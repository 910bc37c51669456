using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels;
using Xunit;

namespace Calretec.ExpertEstimation.Modules.Reports.Tests
{
    /// <summary>
    /// The report options views (XAML) read against what they are bound to: ReportView shows each
    /// report's options view model through its view, and the client's binder (the Caliburn stand-in)
    /// binds each x:Name to the same-named member of that view model; explicit {Binding} paths
    /// start at the same view model. The views can't load under Mono, so their XAML is read.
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
        private static string ViewFile(Type viewModel)
        {
            var part = viewModel.Assembly == typeof(ReportsModule).Assembly ? "013_CalretecExpertEstimationModulesR" : "007_CalretecExpertEstimationClientIn";
            var folder = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!Directory.Exists(Path.Combine(folder.FullName, part)))
            {
                folder = folder.Parent;
            }

            var rootNamespace = viewModel.Assembly.GetName().Name + ".";
            var relative = viewModel.FullName.Replace("ViewModel", "View").Replace(rootNamespace, "").Replace('.', Path.DirectorySeparatorChar);
            return Path.Combine(folder.FullName, part, "src", relative + ".xaml");
        }

        private static bool Resolves(Type type, string path)
        {
            foreach (var part in path.Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var property = type.GetProperties().Concat(type.GetInterfaces().SelectMany(i => i.GetProperties())).FirstOrDefault(p => p.Name == part);
                if (property == null)
                {
                    return false;
                }

                type = property.PropertyType;
            }

            return true;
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
                    else if (element.Name.LocalName == "ContentControl" && members[0] is PropertyInfo shown && shown.PropertyType.Name.EndsWith("ViewModel"))
                    {
                        views.Enqueue(shown.PropertyType);
                    }
                }
            }

            Assert.True(faults.Count == 0, string.Join(Environment.NewLine, faults));
        }
    }
}
