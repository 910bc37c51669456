using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Calretec.ProductSelector.UI.ViewModels;
using Xunit;

namespace Calretec.ProductSelector.UI.Tests
{
    /// <summary>
    /// The views of 003 as Caliburn joins them to their view models (WPF can't show them here): each screen
    /// has its view (that of X.ViewModels.NameViewModel is X.Views.NameView); each x:Name binds the view model's member of that name,
    /// and a cal:Message.Attach action calls a method (with as many parameters) of the view model or, bubbling
    /// up, of the view model of a view that holds the view.
    /// </summary>
    public class ProductSelectorViewsTests
    {
        private static readonly XNamespace Xaml = "http://schemas.microsoft.com/winfx/2006/xaml";
        private static readonly XNamespace Caliburn = "http://www.caliburnproject.org";
        private static readonly Regex Action = new Regex(@"(?:\[\s*Action\s+)?(?<method>\w+)\s*(?:\((?<args>[^)]*)\))?\s*\]?\s*$");

        [Fact]
        public void EveryNamedElementAndActionOfTheViewsMatchesAViewModelMember()
        {
            var viewsFolder = Path.Combine(RepositoryRoot(), "003_CalretecProductSelectorUI", "src", "Views");
            var views = Directory.GetFiles(viewsFolder, "*.xaml").ToDictionary(f => Path.GetFileNameWithoutExtension(f), XDocument.Load);
            var unmatched = ScreenTypes(viewsFolder).Where(t => !views.ContainsKey(t.Name.Substring(0, t.Name.Length - "Model".Length)))
                .Select(t => $"{t.Name}: no view").ToList();

            foreach (var view in views)
            {
                var viewModel = typeof(ShellViewModel).Assembly.GetType($"{typeof(ShellViewModel).Namespace}.{view.Key}Model");
                if (viewModel == null)
                {
                    // A dialog with its own code, shown without a view model.
                    continue;
                }

                // Names the view's own code uses are not bindings.
                var codeBehind = string.Concat(Directory.GetFiles(viewsFolder, view.Key + ".*cs").Select(File.ReadAllText));
                foreach (var name in view.Value.Descendants().Select(e => (string)e.Attribute(Xaml + "Name")).Where(n => n != null))
                {
                    if (!Regex.IsMatch(codeBehind, $@"\b{name}\b") && viewModel.GetMember(name, BindingFlags.Public | BindingFlags.Instance).Length == 0)
                    {
                        unmatched.Add($"{view.Key}: x:Name {name}");
                    }
                }

                var targets = new[] { viewModel }.Concat(views
                    .Where(host => host.Value.Descendants().Any(e => e.Name.LocalName == view.Key))
                    .Select(host => typeof(ShellViewModel).Assembly.GetType($"{typeof(ShellViewModel).Namespace}.{host.Key}Model"))
                    .Where(t => t != null)).ToArray();
                foreach (var attach in view.Value.Descendants().Select(e => (string)e.Attribute(Caliburn + "Message.Attach")).Where(a => a != null))
                {
                    var action = Action.Match(attach);
                    var parameters = action.Groups["args"].Value.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Length;
                    if (!targets.Any(t => t.GetMethods().Any(m => m.Name == action.Groups["method"].Value && m.GetParameters().Length == parameters)))
                    {
                        unmatched.Add($"{view.Key}: cal:Message.Attach {attach}");
                    }
                }
            }

            Assert.Empty(unmatched);
        }

        /// <summary>The screens of 003, by the files of its view models (Mono can't list the exe's types: the views need WPF).</summary>
        private static IEnumerable<Type> ScreenTypes(string viewsFolder)
        {
            return Directory.GetFiles(Path.Combine(viewsFolder, "..", "ViewModels"), "*ViewModel.cs")
                .Select(f => typeof(ShellViewModel).Assembly.GetType($"{typeof(ShellViewModel).Namespace}.{Path.GetFileNameWithoutExtension(f)}"))
                .Where(t => t != null && typeof(Caliburn.Micro.Screen).IsAssignableFrom(t) && !t.IsAbstract);
        }

        private static string RepositoryRoot()
        {
            var folder = new DirectoryInfo(AppContext.BaseDirectory);
            while (!Directory.Exists(Path.Combine(folder.FullName, "003_CalretecProductSelectorUI")))
            {
                folder = folder.Parent ?? throw new DirectoryNotFoundException("003_CalretecProductSelectorUI");
            }

            return folder.FullName;
        }
    }
}
