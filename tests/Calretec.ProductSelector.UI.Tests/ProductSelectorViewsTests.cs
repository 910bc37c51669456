using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;
using Caliburn.Micro;
using Calretec.ProductSelector.Contracts;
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
            var viewsFolder = Path.Combine(RepositoryRoot(), "Calretec.ProductSelector.UI", "src", "Views");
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

        /// <summary>
        /// A component's Launch button calls its action with the component it shows ($dataContext),
        /// and the product selector starts that component's program, not the product's first one.
        /// </summary>
        [Fact]
        public void AComponentsLaunchButtonLaunchesThatComponent()
        {
            var view = XDocument.Load(Path.Combine(RepositoryRoot(), "Calretec.ProductSelector.UI", "src", "Views", "ComponentDescriptionView.xaml"));
            var action = Action.Match(view.Descendants().Single(e => (string)e.Attribute("Content") == "Launch").Attribute(Caliburn + "Message.Attach").Value);
            var folder = Path.Combine(Path.GetTempPath(), "ProductSelectorLaunch", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var product = new ProductDescription { Name = "Expert Estimation" };
            var components = new[] { "Server", "Shell" }.Select(name =>
            {
                var program = Path.Combine(folder, name + ".sh");
                File.WriteAllText(program, $"#!/bin/sh\ntouch '{Path.Combine(folder, name + ".launched")}'\n");
                System.Diagnostics.Process.Start("chmod", $"+x '{program}'").WaitForExit();
                return new ComponentDescriptionViewModel(null, null, null, product, new ComponentDescription { Name = name }) { InstalledVersion = new Version(1, 0), LaunchLocation = program };
            }).ToArray();
            var selector = new ProductSelectorViewModel(null, new EventAggregator(), null, null, null, null, null, null, null, _ => null);

            var launch = typeof(ProductSelectorViewModel).GetMethods().Single(m => m.Name == action.Groups["method"].Value && m.GetParameters().Length == 1 && action.Groups["args"].Value.Trim() == "$dataContext");
            launch.Invoke(selector, new object[] { components[1] });

            for (var wait = 0; wait < 100 && !File.Exists(Path.Combine(folder, "Shell.launched")); wait++)
            {
                Thread.Sleep(50);
            }
            Assert.True(File.Exists(Path.Combine(folder, "Shell.launched")));
            Assert.False(File.Exists(Path.Combine(folder, "Server.launched")));
        }

        /// <summary>
        /// The bootstrapper hooks the application's Startup when it is created. WPF creates a keyed
        /// entry of a dictionary's deferred content only when its key is looked up, so App's compiled
        /// markup (BAML) must hold the bootstrapper outside any deferred content.
        /// </summary>
        [Fact]
        public void TheAppCreatesItsBootstrapperAtStart()
        {
            byte[] baml;
            var assembly = typeof(ShellViewModel).Assembly;
            using (var resources = new ResourceReader(assembly.GetManifestResourceStream("Calretec.ProductSelector.UI.g.resources")))
            using (var content = new MemoryStream())
            {
                ((Stream)resources.Cast<DictionaryEntry>().Single(e => ((string)e.Key).EndsWith("app.baml")).Value).CopyTo(content);
                baml = content.ToArray();
            }

            // The records after the header: a type byte, then a fixed part, or a 7-bit encoded size
            // that counts itself. TypeInfo (29) names a type id, ElementStart (3) starts an element
            // of a type id, DeferableContentStart (37) gives the length of the deferred content.
            var fixedSizes = new Dictionary<int, int> { [1] = 6, [2] = 0, [3] = 3, [4] = 0, [7] = 2, [8] = 0, [9] = 2, [10] = 0, [11] = 2, [12] = 0, [13] = 2, [14] = 0, [26] = 0, [33] = 4, [34] = 4, [35] = 6, [37] = 4, [41] = 0, [42] = 0, [43] = 0, [44] = 2, [45] = 4, [46] = 2, [48] = 3, [49] = 0, [50] = 2, [53] = 8, [54] = 4, [55] = 3, [56] = 4 };
            var typeNames = new Dictionary<int, string>();
            var deferred = new List<(int Start, int End)>();
            var bootstrapperAt = new List<int>();
            for (var position = 28; position < baml.Length;)
            {
                var start = position;
                var type = baml[position++];
                if (fixedSizes.TryGetValue(type, out var size))
                {
                    if (type == 37)
                        deferred.Add((position + 4, position + 4 + BitConverter.ToInt32(baml, position)));
                    if (type == 3 && typeNames.TryGetValue(BitConverter.ToUInt16(baml, position), out var name) && name.EndsWith(".AppBootstrapper"))
                        bootstrapperAt.Add(start);
                    position += size;
                    continue;
                }

                Assert.InRange(type, 5, 56);
                var sizeEnd = position;
                var recordSize = Read7BitInt(baml, ref sizeEnd);
                if (type == 29)
                {
                    var nameAt = sizeEnd + 4;
                    var length = Read7BitInt(baml, ref nameAt);
                    typeNames[BitConverter.ToUInt16(baml, sizeEnd)] = Encoding.UTF8.GetString(baml, nameAt, length);
                }
                position += recordSize;
            }

            var bootstrapper = Assert.Single(bootstrapperAt);
            Assert.DoesNotContain(deferred, d => bootstrapper >= d.Start && bootstrapper < d.End);
        }

        private static int Read7BitInt(byte[] bytes, ref int position)
        {
            int value = 0, shift = 0;
            byte next;
            do
            {
                next = bytes[position++];
                value |= (next & 0x7f) << shift;
                shift += 7;
            }
            while ((next & 0x80) != 0);
            return value;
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
            while (!Directory.Exists(Path.Combine(folder.FullName, "Calretec.ProductSelector.UI")))
            {
                folder = folder.Parent ?? throw new DirectoryNotFoundException("Calretec.ProductSelector.UI");
            }

            return folder.FullName;
        }
    }
}
