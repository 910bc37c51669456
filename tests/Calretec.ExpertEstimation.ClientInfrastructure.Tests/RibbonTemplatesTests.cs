using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.RibbonModels;
using Xunit;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Tests
{
    /// <summary>
    /// The ribbon draws its models through the templates of Views/RibbonTemplates.xaml (WPF does not
    /// run here, so the XAML is read): the views that bind the models name the category template,
    /// which names the page and group templates, and CommandTemplateSelector picks an item's template
    /// by its kind.
    /// </summary>
    public class RibbonTemplatesTests
    {
        private static readonly XNamespace Xaml = "http://schemas.microsoft.com/winfx/2006/xaml";
        private static readonly Regex StaticResource = new Regex(@"^\{StaticResource\s+(\w+)\}$");
        private static readonly Regex Binding = new Regex(@"^\{Binding\s+(?:Path=)?([\w.]+)");

        /// <summary>
        /// The item each selector property draws (as CommandTemplateSelector picks it) and the kind of
        /// action such an item is built for (RibbonBuilderService), whose members its Action has.
        /// </summary>
        private static readonly Dictionary<string, (Type Model, Type Kind)> ItemTemplates = new Dictionary<string, (Type, Type)>
        {
            ["ButtonItemTemplate"] = (typeof(ButtonItem), typeof(IButtonAction)),
            ["ButtonWithDescriptionItemTemplate"] = (typeof(ButtonWithDescriptionItem), typeof(IButtonWithDescriptionAction)),
            ["CheckItemTemplate"] = (typeof(CheckItem), typeof(ICheckButtonAction)),
            ["ComboBoxItemTemplate"] = (typeof(BarEditItem), typeof(IComboboxButtonAction)),
            ["ColorEditItemTemplate"] = (typeof(ColorEditButtonItem), typeof(IColorEditAction)),
            ["DropDownItemTemplate"] = (typeof(DropDownItem), typeof(IDropdownButtonAction)),
            ["SplitButtonItemTemplate"] = (typeof(SplitButtonItem), typeof(ISplitButtonAction)),
            ["SplitterItemTemplate"] = (typeof(SplitterItem), typeof(ISplitterItemAction)),
        };

        private static readonly Dictionary<string, Type> ModelTemplates = new Dictionary<string, Type>
        {
            ["CategoryTemplate"] = typeof(Category),
            ["PageTemplate"] = typeof(Page),
            ["GroupTemplate"] = typeof(Ribbon.RibbonModels.Group),
        };

        [Fact]
        public void Every_ribbon_model_and_item_kind_has_a_template_that_binds_only_its_members()
        {
            var root = RepositoryRoot();
            var dictionary = XDocument.Load(Path.Combine(root, "Calretec.ExpertEstimation.ClientInfrastructure", "src", "Views", "RibbonTemplates.xaml")).Root;
            var views = new[]
            {
                Path.Combine(root, "Calretec.ExpertEstimation.ClientInfrastructure", "src", "Views", "RibbonContainerView.xaml"),
                Path.Combine(root, "Calretec.ExpertEstimation.Client", "src", "Views", "Shell", "ShellView.xaml"),
            }.Select(XDocument.Load).ToArray();
            var templates = dictionary.Elements().Where(e => e.Name.LocalName == "DataTemplate").ToDictionary(e => (string)e.Attribute(Xaml + "Key"));

            // Each template's model, from the property that names it.
            var models = new Dictionary<string, (Type Model, Type Kind)>();
            foreach (var attribute in views.Select(v => v.Root).Append(dictionary).SelectMany(e => e.DescendantsAndSelf()).SelectMany(e => e.Attributes()))
            {
                var key = StaticResource.Match(attribute.Value).Groups[1].Value;
                if (ItemTemplates.TryGetValue(attribute.Name.LocalName, out var item))
                {
                    models[key] = item;
                }
                else if (ModelTemplates.TryGetValue(attribute.Name.LocalName, out var model))
                {
                    models[key] = (model, null);
                }
            }

            var itemKinds = LoadableTypes(typeof(RibbonItem).Assembly)
                .Where(t => t.Namespace == typeof(RibbonItem).Namespace && !t.IsAbstract && typeof(RibbonItem).IsAssignableFrom(t));
            var withoutTemplate = itemKinds.Concat(ModelTemplates.Values)
                .Where(type => !models.Any(m => m.Value.Model == type && templates.ContainsKey(m.Key)))
                .Select(type => type.Name);
            var unboundModels = views.SelectMany(v => v.Descendants()).Where(e => e.Attribute("CategoriesSource") != null && e.Attribute("CategoryTemplate") == null);
            var wrongBindings =
                from template in templates
                from attribute in template.Value.Descendants().Attributes()
                let path = Binding.Match(attribute.Value).Groups[1].Value
                where path.Length > 0 && (!models.ContainsKey(template.Key) || !Resolves(models[template.Key], path))
                select $"{template.Key}: {attribute.Value}";

            // Compiled XAML resolves a StaticResource only to a key defined before it in the
            // dictionary (a later one is not found when the item is built).
            var resources = dictionary.Elements().ToList();
            var forwardReferences =
                from resource in resources
                from attribute in resource.DescendantsAndSelf().Attributes()
                let key = StaticResource.Match(attribute.Value).Groups[1].Value
                where resources.FindIndex(r => (string)r.Attribute(Xaml + "Key") == key) >= resources.IndexOf(resource)
                select $"{resource.Attribute(Xaml + "Key")?.Value}: {attribute.Value}";

            Assert.Empty(withoutTemplate);
            Assert.Empty(unboundModels);
            Assert.Empty(wrongBindings);
            Assert.Empty(forwardReferences);
        }

        /// <summary>
        /// Each step of the path is a property of the one before; an item's Action (an IRibbonAction)
        /// has the members of the kind the item is built for.
        /// </summary>
        private static bool Resolves((Type Model, Type Kind) model, string path)
        {
            var type = model.Model;
            foreach (var name in path.Split('.'))
            {
                var property = Property(type, name) ?? (type == typeof(IRibbonAction) && model.Kind != null ? Property(model.Kind, name) : null);
                if (property == null)
                {
                    return false;
                }

                type = property.PropertyType;
            }

            return true;
        }

        private static PropertyInfo Property(Type type, string name) =>
            type.GetProperty(name) ?? type.GetInterfaces().Select(i => i.GetProperty(name)).FirstOrDefault(p => p != null);

        /// <summary>
        /// The types Mono can load (the assembly's WPF types fail).
        /// </summary>
        private static IEnumerable<Type> LoadableTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null);
            }
        }

        private static string RepositoryRoot()
        {
            var folder = new DirectoryInfo(AppContext.BaseDirectory);
            while (!Directory.Exists(Path.Combine(folder.FullName, "Calretec.ExpertEstimation.ClientInfrastructure")))
            {
                folder = folder.Parent ?? throw new DirectoryNotFoundException("Calretec.ExpertEstimation.ClientInfrastructure");
            }

            return folder.FullName;
        }
    }
}
