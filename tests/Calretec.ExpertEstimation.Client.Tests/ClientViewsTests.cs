using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Caliburn.Micro;
using Castle.DynamicProxy;
using Calretec.ExpertEstimation.Client.Modules;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewModels.File.Projects;
using Calretec.ExpertEstimation.Client.ViewModels.File.Projects.ProjectOperationStrategies;
using Calretec.ExpertEstimation.Client.ViewModels.Shell;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker.Interceptors;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.ClientInfrastructure.WebServiceClient;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.ProjectManagement;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Modules.Reports;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.ProjectManagement;
using Mono.Cecil;
using Mono.Cecil.Cil;
using Xunit;

namespace Calretec.ExpertEstimation.Client.Tests
{
    /// <summary>
    /// The screens and dialogs the client's code shows, read from the built client assemblies: a
    /// view model (a Caliburn view-aware class of 006 or 007) that the code of 006, 007 or 013
    /// makes (new, a factory delegate, a container resolve) or asks to see (typeof, as a view
    /// request does), outside its own code and the container modules, and a model of 006 or 007
    /// that a view's content control (x:Name) shows. Each must have the view the
    /// client's ViewLocator (006 AppBootstrapper) finds: its [UseView] model's name with ViewModel
    /// made View, in the same assembly (the x:Class of a XAML view); else the user sees only
    /// the type's name (DefaultView). Each shown view's named controls must reach its view model,
    /// the export dialog and the projects page are followed through their views' bindings, and each
    /// shown grid's columns are read against its rows.
    /// </summary>
    public class ClientViewsTests
    {
        private static readonly XNamespace Xaml = "http://schemas.microsoft.com/winfx/2006/xaml";
        private static readonly ProxyGenerator Generator = new ProxyGenerator();

        [Fact]
        public void Every_view_model_the_client_shows_has_its_view()
        {
            var viewModelAssemblies = new[] { typeof(ViewModelsModule).Assembly, typeof(ViewModel).Assembly };
            var xaml = Views();
            var views = new HashSet<string>(xaml.Select(view => (string)view.Root.Attribute(Xaml + "Class")));

            var modules = viewModelAssemblies.Concat(new[] { typeof(ReportsModule).Assembly }).Select(a => ModuleDefinition.ReadModule(a.Location)).ToArray();
            try
            {
                var missing = ShownViewModels(modules, viewModelAssemblies, xaml)
                    .Where(t => !views.Contains(ViewName(t)))
                    .Select(t => t.FullName)
                    .OrderBy(n => n)
                    .ToList();

                Assert.True(missing.Count == 0, "No view: " + string.Join(", ", missing));
            }
            finally
            {
                foreach (var module in modules)
                {
                    module.Dispose();
                }
            }
        }

        /// <summary>
        /// The x:Names of every view the client shows (ribbon and menu screens, dialogs, hosted
        /// models, the reports' screens) read against its view model as the Caliburn stand-in's
        /// conventions bind them: a button calls the method of its name (or runs an ICommand property),
        /// a check box or toggle binds a property or calls a method, and a text box, list, content
        /// control or text block binds the property of its name. A control that is not WPF's own (a
        /// DevExpress editor or grid) binds by name only through a convention the client adds for its
        /// type or a base type (ConventionManager.AddElementConvention), and a nested user control
        /// named after a property binds only its Visibility, so it is given its model by binding
        /// (DataContext). An element of those kinds whose name
        /// reaches no member must be joined otherwise: by a binding or handler of what it does (a
        /// button's Command or Click, a text box's Text, a list's ItemsSource or items, ...), by a
        /// cal:Message.Attach of a view-model method, by another element's ElementName, or by its
        /// view's code-behind (for more than moving focus to it). Else the user's input or click goes
        /// nowhere.
        /// </summary>
        [Fact]
        public void Every_named_control_of_a_shown_view_reaches_its_view_model()
        {
            var viewModelAssemblies = new[] { typeof(ViewModelsModule).Assembly, typeof(ViewModel).Assembly, typeof(ReportsModule).Assembly };
            var xaml = Views();
            var views = xaml.ToLookup(view => (string)view.Root.Attribute(Xaml + "Class"));
            var modules = viewModelAssemblies.Select(a => ModuleDefinition.ReadModule(a.Location)).ToArray();
            try
            {
                // Screens the ribbon and the File menu open by their [RibbonActivateView].
                var fromRibbon = modules.SelectMany(m => m.GetTypes())
                    .Where(t => t.CustomAttributes.Any(a => a.AttributeType.Name == "RibbonActivateViewAttribute"));
                var added = AddedConventions(modules);
                var faults = ShownViewModels(modules, viewModelAssemblies, xaml).Concat(fromRibbon).Distinct()
                    .SelectMany(viewModel => views[ViewName(viewModel)].SelectMany(view => UnjoinedNames(view, viewModel, added)))
                    .Distinct()
                    .OrderBy(fault => fault)
                    .ToList();

                Assert.True(faults.Count == 0, "Names that reach nothing:" + Environment.NewLine + string.Join(Environment.NewLine, faults));
            }
            finally
            {
                foreach (var module in modules)
                {
                    module.Dispose();
                }
            }
        }

        /// <summary>
        /// The grids and trees of every shown view (as above, and each screen with a ViewId) as the
        /// real library shows them: a GridControl or TreeListControl makes no column by itself
        /// (AutoGenerateColumns is None), a column shows the member of its row that its FieldName
        /// or Binding (whose source is the row's RowData) names, and a TreeListControl holds
        /// TreeListColumns. So each has columns (in its view, or added by its code-behind), each
        /// column names a member of the rows its ItemsSource (or, by the conventions, its x:Name)
        /// lists, and a tree's columns are tree columns. The reports' views are read by their own
        /// test (OptionsViewNamesTests).
        /// </summary>
        [Fact]
        public void Every_grid_of_a_shown_view_has_columns_that_its_rows_hold()
        {
            var viewModelAssemblies = new[] { typeof(ViewModelsModule).Assembly, typeof(ViewModel).Assembly };
            var views = Views().ToLookup(view => (string)view.Root.Attribute(Xaml + "Class"));
            var modules = viewModelAssemblies.Concat(new[] { typeof(ReportsModule).Assembly }).Select(a => ModuleDefinition.ReadModule(a.Location)).ToArray();
            // The overhead schedule's per-type rate columns stay (its code-behind shows and hides
            // them by name) though nothing in the client holds a per-type rate (README).
            var blank = new[] { "LabourRate", "MaterialRate", "PlantRate", "SubcontractRate", "OtherRate" };
            var faults = new List<string>();
            try
            {
                var screens = modules.Take(2).SelectMany(m => m.GetTypes())
                    .Where(t => t.CustomAttributes.Any(a => a.AttributeType.Name == "RibbonActivateViewAttribute" || a.AttributeType.Name == "ViewIdAttribute"));
                foreach (var viewModel in ShownViewModels(modules, viewModelAssemblies, Views()).Concat(screens).Distinct())
                {
                    var type = viewModelAssemblies.Select(a => LoadableType(a, viewModel.FullName.Replace('/', '+'))).First(t => t != null);
                    foreach (var view in views[ViewName(viewModel)])
                    {
                        var file = new Uri(view.BaseUri).LocalPath;
                        var addsColumns = File.Exists(file + ".cs") && Regex.IsMatch(File.ReadAllText(file + ".cs"), @"Columns\.Add\(|\.Generate\w*Columns\(");
                        var grids = view.Root.Descendants().Where(e => Regex.IsMatch(e.Name.LocalName, "GridControl$|TreeListControl$")
                                                                       && !e.Ancestors().Any(a => Regex.IsMatch(a.Name.LocalName, @"Template$|Style$|\.Resources$")));
                        foreach (var grid in grids)
                        {
                            var rows = RowType(type, grid.Attribute("ItemsSource") != null ? BoundPath(grid, "ItemsSource") : (string)grid.Attribute(Xaml + "Name"));
                            var at = $"{Path.GetFileNameWithoutExtension(file)}: {grid.Name.LocalName} {(string)grid.Attribute(Xaml + "Name")} ({rows?.Name ?? "no rows"})";
                            // Its columns: its Columns' elements, or its content.
                            var columns = grid.Elements().Where(c => c.Name.LocalName.EndsWith(".Columns")).SelectMany(c => c.Elements())
                                .Concat(grid.Elements().Where(c => !c.Name.LocalName.Contains("."))).ToList();
                            if (columns.Count == 0 && !addsColumns)
                            {
                                faults.Add(at + " has no column");
                            }

                            foreach (var column in columns)
                            {
                                // A column with a Binding shows what it binds; its FieldName is then only the column's name.
                                var field = column.Attribute("Binding") != null
                                    ? Regex.Replace(BoundPath(column, "Binding", @"[\w.\[\]]+"), @"^RowData\.Row\.", string.Empty)
                                    : (string)column.Attribute("FieldName") ?? string.Empty;
                                if (!blank.Contains(field) && (field == string.Empty || rows == null || TypeAt(rows, Regex.Replace(field, @"\[\w*\]", string.Empty)) == null))
                                {
                                    faults.Add($"{at} column {(string)column.Attribute(Xaml + "Name")} \"{field}\"");
                                }

                                if (grid.Name.LocalName.EndsWith("TreeListControl") && column.Name.LocalName != "TreeListColumn")
                                {
                                    faults.Add($"{at} holds a {column.Name.LocalName}");
                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                foreach (var module in modules)
                {
                    module.Dispose();
                }
            }

            Assert.True(faults.Count == 0, "Grids whose columns show nothing:" + Environment.NewLine + string.Join(Environment.NewLine, faults));
        }

        /// <summary>
        /// The type of the member the path names, from the type; null when the path names nothing.
        /// </summary>
        private static Type TypeAt(Type type, string path)
        {
            foreach (var part in path.Split('.'))
            {
                type = type?.GetProperties().Concat(type.GetInterfaces().SelectMany(i => i.GetProperties())).FirstOrDefault(p => p.Name == part)?.PropertyType;
            }

            return type;
        }

        /// <summary>The row type of the list the member at the path holds (T of its IEnumerable&lt;T&gt;), or null.</summary>
        private static Type RowType(Type viewModel, string path)
        {
            var list = string.IsNullOrEmpty(path) ? null : TypeAt(viewModel, path);
            return list?.GetInterfaces().Concat(new[] { list })
                .FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>))?.GetGenericArguments()[0];
        }

        /// <summary>
        /// The export to Expert Project dialog as its view joins it: a code set and a resource type
        /// picked in its combo boxes (by their ItemsSource, DisplayMemberPath, SelectedValuePath and
        /// SelectedValue, read from the view) reach the dialog's validation request and the choices the
        /// export strategy puts in the export request (its save file dialog is WPF's, which can't run
        /// here).
        /// </summary>
        [Fact]
        public void A_code_set_and_resource_type_chosen_in_the_export_dialog_reach_its_request()
        {
            var codeSet = new EntitySelectionDto { Id = Guid.NewGuid(), Description = "Cost codes" };
            var requests = new List<object>();
            var service = Generator.CreateInterfaceProxyWithoutTarget<IProjectManagementCommandService>(new Answers(call =>
            {
                requests.Add(call.Arguments[0]);
                return call.Method.Name == nameof(IProjectManagementCommandService.GetExpertProjectExportOptions)
                    ? new ExpertProjectExportOptionsResponse { CodeSets = { codeSet } }
                    : (object)new ValidateProjectForExportToExpertProjectResponse();
            }));
            var dialog = new ExportToExpertProjectViewModel(Guid.NewGuid(), new ClientEventBroker(new IMessageInterceptor[0]), service, null,
                Generator.CreateInterfaceProxyWithoutTarget<ISecurityProvider>(new Answers(_ => null)));
            var view = Views().Single(v => (string)v.Root.Attribute(Xaml + "Class") == ViewName(dialog.GetType()));

            Choose(view, dialog, "SelectedCodeSet", "Cost codes");
            Choose(view, dialog, "ConvertOtherResourcesTo", "Plant");
            dialog.Export();

            Assert.Equal(codeSet.Id, requests.OfType<ValidateProjectForExportToExpertProjectRequest>().Single().CodeSetId);
            Assert.Equal(codeSet.Id, dialog.SelectedCodeSetId);
            Assert.Equal(Enums.ResourceType.Plant, dialog.ConvertOtherResourcesToType);
        }

        /// <summary>
        /// The Open page's search box as its view binds it (its EditValue): typing part of a name
        /// lists only the projects whose name holds it.
        /// </summary>
        [Fact]
        public void Typing_in_the_projects_search_box_lists_only_the_projects_whose_name_holds_it()
        {
            var showAll = new FolderDataModel(new ProjectFolderDto { Id = Guid.NewGuid(), Name = "All Projects", IsShowAllProjects = true });
            var projects = new[] { "Airport", "Bridge", "Port Road" }
                .Select(name => new ProjectInfoDataModel(new ProjectMetadataDto { Id = Guid.NewGuid(), Name = name, FolderId = Guid.NewGuid(), LockId = Guid.NewGuid() }))
                .ToArray();
            var provider = Generator.CreateInterfaceProxyWithoutTarget<IProjectsProvider>(new Answers(call =>
                call.Method.Name == nameof(IProjectsProvider.GetFolders) ? new[] { showAll }
                : call.Method.Name == nameof(IProjectsProvider.GetProjects) ? projects : (object)null));
            var security = Generator.CreateInterfaceProxyWithoutTarget<ISecurityProvider>(new Answers(_ => null));
            var broker = new ClientEventBroker(new IMessageInterceptor[0]);
            var screen = new ProjectsViewModel(broker, Generator.CreateInterfaceProxyWithoutTarget<IUserSettingsProvider>(new Answers(_ => null)),
                security, new AlertsViewModel(broker), provider, data => new ProjectInfoViewModel(security, provider, null, data), null, null, null,
                Generator.CreateInterfaceProxyWithoutTarget<IConnectedServerDetails>(new Answers(_ => null)),
                Generator.CreateInterfaceProxyWithoutTarget<ICurrentUser>(new Answers(_ => null)),
                new IProjectOperationStrategy[0], null, null, null);
            screen.PopulateData();
            var searchBox = Views().Single(v => (string)v.Root.Attribute(Xaml + "Class") == ViewName(typeof(ProjectsViewModel)))
                .Descendants().Single(e => e.Name.LocalName == "SearchControl");

            typeof(ProjectsViewModel).GetProperty(BoundPath(searchBox, "SearchText")).SetValue(screen, "port");

            Assert.Equal(new[] { "Airport", "Port Road" }, screen.ProjectItems.Select(p => p.Name));
        }

        /// <summary>
        /// What WPF does when the user picks the item shown as the text in the named combo box: the
        /// item of its ItemsSource whose DisplayMemberPath reads the text gives its SelectedValuePath
        /// to the view model's property that SelectedValue binds.
        /// </summary>
        private static void Choose(XDocument view, object viewModel, string comboBox, string text)
        {
            var combo = view.Descendants().Single(e => (string)e.Attribute(Xaml + "Name") == comboBox);
            object Read(object source, string attribute) => source.GetType().GetProperty(BoundPath(combo, attribute))?.GetValue(source);

            var item = ((System.Collections.IEnumerable)Read(viewModel, "ItemsSource")).Cast<object>().Single(i => Equals(Read(i, "DisplayMemberPath")?.ToString(), text));
            viewModel.GetType().GetProperty(BoundPath(combo, "SelectedValue")).SetValue(viewModel, Read(item, "SelectedValuePath"));
        }

        /// <summary>The path of the attribute's {Binding}, or the attribute's plain value (a member, or the given pattern's path).</summary>
        private static string BoundPath(XElement element, string attribute, string member = @"\w+") =>
            Regex.Match((string)element.Attribute(attribute) ?? string.Empty, @"^(?:\{Binding\s+(?:Path=)?)?(" + member + ")").Groups[1].Value;

        private static string ViewName(Type viewModel) => viewModel.FullName.Replace("ViewModel", "View");

        /// <summary>
        /// The element kinds the conventions bind (by the element's XAML name), what joins one
        /// when its name reaches no member, whether a method of its name binds it, and whether any
        /// property does (else only an ICommand property).
        /// </summary>
        private static readonly (Regex Kind, string[] Joins, bool Method, bool Property)[] Kinds =
        {
            (new Regex("CheckBox$|RadioButton$|ToggleButton$"), new[] { "IsChecked", "Command", "Click", "Checked", "Unchecked" }, true, true),
            (new Regex("Button$|ButtonWithImageControl$"), new[] { "Command", "Click" }, true, false),
            (new Regex("TextBox$|TextEdit$|SearchControl$|PasswordBox$"), new[] { "Text", "EditValue", "SearchText" }, false, true),
            (new Regex("ComboBox|ListBox$|ListView$|LookUpEdit|LookupEdit|GridControl$|DataGrid$|TreeListControl$|^ItemsControl$|TabControl$"), new[] { "ItemsSource" }, false, true),
            (new Regex("^ContentControl$"), new[] { "Content", "View.Model" }, false, true),
            (new Regex("^TextBlock$"), new[] { "Text" }, false, true),
        };

        /// <summary>The method a cal:Message.Attach calls: "Name", "Name($dataContext)" or "[Event E] = [Action Name]".</summary>
        private static readonly Regex Attached = new Regex(@"(\w+)\s*(?:\(.*\))?\]?\s*$");

        private static readonly Regex Comments = new Regex(@"//[^\n]*|/\*.*?\*/", RegexOptions.Singleline);

        /// <summary>The element types the client adds a Caliburn convention for (AddElementConvention&lt;T&gt;).</summary>
        private static HashSet<string> AddedConventions(IEnumerable<ModuleDefinition> modules) =>
            new HashSet<string>(modules.SelectMany(m => m.GetTypes()).SelectMany(t => t.Methods).Where(m => m.HasBody)
                .SelectMany(m => m.Body.Instructions).Select(i => i.Operand).OfType<GenericInstanceMethod>()
                .Where(m => m.Name == "AddElementConvention" && m.DeclaringType.FullName == "Caliburn.Micro.ConventionManager")
                .Select(m => m.GenericArguments[0].FullName));

        /// <summary>
        /// The type of a view's element that is not WPF's own (of a DevExpress schema or a
        /// clr-namespace), or null.
        /// </summary>
        private static Type ElementType(XElement element)
        {
            var xmlns = element.Name.NamespaceName;
            var assemblies = new[] { typeof(ViewModelsModule).Assembly, typeof(ViewModel).Assembly, typeof(ReportsModule).Assembly, typeof(DevExpress.Xpf.Grid.GridControl).Assembly };
            var clrNamespace = Regex.Match(xmlns, "^clr-namespace:([^;]+)");
            return clrNamespace.Success
                ? assemblies.Select(a => LoadableType(a, clrNamespace.Groups[1].Value + "." + element.Name.LocalName)).FirstOrDefault(t => t != null)
                : xmlns.Contains("devexpress") ? Loadable(assemblies.Last()).FirstOrDefault(t => t.Name == element.Name.LocalName) : null;
        }

        /// <summary>
        /// The type or its nearest base type that has a convention: one the client adds, or one of
        /// WPF's own types (null for an element of WPF).
        /// </summary>
        private static Type ConventionType(Type type, HashSet<string> added)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                if (added.Contains(t.FullName) || t.Namespace?.StartsWith("System.Windows", StringComparison.Ordinal) == true)
                {
                    return t;
                }
            }

            return null;
        }

        private static IEnumerable<Type> Loadable(Assembly assembly)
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

        private static IEnumerable<string> UnjoinedNames(XDocument view, TypeDefinition viewModel, HashSet<string> added)
        {
            var file = new Uri(view.BaseUri).LocalPath;
            var codeBehind = File.Exists(file + ".cs") ? Comments.Replace(File.ReadAllText(file + ".cs"), string.Empty) : string.Empty;
            var xamlText = view.ToString();
            // Elements of templates, styles and resources are not the view's own (other data context).
            var elements = view.Root.Descendants()
                .Where(e => !e.AncestorsAndSelf().Any(a => Regex.IsMatch(a.Name.LocalName, @"Template$|Style$|\.Resources$")));
            foreach (var element in elements)
            {
                var name = (string)element.Attribute(Xaml + "Name") ?? (string)element.Attribute("Name");
                var kind = Kinds.FirstOrDefault(k => k.Kind.IsMatch(element.Name.LocalName));
                var convention = name == null ? null : ConventionType(ElementType(element), added);
                if (convention?.FullName == "System.Windows.Controls.UserControl" && FindProperty(viewModel, name) != null && element.Attribute("DataContext") == null)
                {
                    yield return $"{Path.GetFileNameWithoutExtension(file)}: {element.Name.LocalName} x:Name=\"{name}\" ({viewModel.Name}) binds only its Visibility";
                }

                if (name == null || kind.Kind == null)
                {
                    continue;
                }

                var property = FindProperty(viewModel, name);
                var byName = convention == null || kind.Kind.IsMatch(convention.Name);
                var reached = convention != null && added.Contains(convention.FullName)
                    ? property != null
                    : byName && ((kind.Method && FindMethod(viewModel, name)) || (property != null && (kind.Property || IsCommand(property.PropertyType))));
                var set = element.Attributes().Select(a => a.Name.LocalName)
                    .Concat(element.Elements().Select(c => c.Name.LocalName.Substring(c.Name.LocalName.IndexOf('.') + 1)))
                    .ToList();
                var joined = kind.Joins.Any(set.Contains)
                             || FindMethod(viewModel, Attached.Match((string)element.Attributes().FirstOrDefault(a => a.Name.LocalName == "Message.Attach") ?? string.Empty).Groups[1].Value, true)
                             || ((kind.Joins.Contains("ItemsSource") || kind.Joins.Contains("Content")) && element.Elements().Any(c => !c.Name.LocalName.Contains(".")))
                             || Regex.IsMatch(xamlText, @"ElementName=" + name + @"\b|x:Reference " + name + @"\b")
                             || Regex.IsMatch(codeBehind, @"\b" + name + @"\b(?!\s*\.\s*(Focus\s*\(|IsVisible\b))");
                if (!reached && !joined)
                {
                    yield return $"{Path.GetFileNameWithoutExtension(file)}: {element.Name.LocalName} x:Name=\"{name}\" ({viewModel.Name})";
                }
            }
        }

        /// <summary>The public instance property of the name, of the type or a base type.</summary>
        private static PropertyDefinition FindProperty(TypeDefinition type, string name)
        {
            for (var t = type; t != null; t = Base(t))
            {
                var property = t.Properties.FirstOrDefault(p => p.Name == name && !p.HasParameters
                    && (p.GetMethod ?? p.SetMethod) is MethodDefinition accessor && accessor.IsPublic && !accessor.IsStatic);
                if (property != null)
                {
                    return property;
                }
            }

            return null;
        }

        /// <summary>
        /// Whether the type or a base type has a public parameterless instance method of the name
        /// (with parameters too, for a cal:Message.Attach that passes them).
        /// </summary>
        private static bool FindMethod(TypeDefinition type, string name, bool withParameters = false)
        {
            for (var t = type; t != null; t = Base(t))
            {
                if (t.Methods.Any(m => m.Name == name && m.IsPublic && !m.IsStatic && !m.IsSpecialName && (withParameters || !m.HasParameters) && !m.HasGenericParameters))
                {
                    return true;
                }
            }

            return false;
        }

        private static bool IsCommand(TypeReference type)
        {
            if (type.FullName == "System.Windows.Input.ICommand")
            {
                return true;
            }

            try
            {
                for (var t = type.Resolve(); t != null; t = Base(t))
                {
                    if (t.Interfaces.Any(i => i.InterfaceType.FullName == "System.Windows.Input.ICommand"))
                    {
                        return true;
                    }
                }
            }
            catch (AssemblyResolutionException)
            {
            }

            return false;
        }

        /// <summary>
        /// The client's XAML views (with an x:Class), each knowing its file.
        /// </summary>
        private static List<XDocument> Views()
        {
            var root = RepositoryRoot();
            return new[] { "Calretec.ExpertEstimation.Client", "Calretec.ExpertEstimation.ClientInfrastructure", "Calretec.ExpertEstimation.Modules.Reports" }
                .SelectMany(part => Directory.GetFiles(Path.Combine(root, part, "src"), "*.xaml", SearchOption.AllDirectories))
                .Select(file => XDocument.Load(file, LoadOptions.SetBaseUri))
                .Where(view => view.Root.Attribute(Xaml + "Class") != null)
                .ToList();
        }

        /// <summary>
        /// The view models (of the given assemblies) that the code shows, and the models that a
        /// view's content control shows.
        /// </summary>
        private static List<TypeDefinition> ShownViewModels(ModuleDefinition[] modules, Assembly[] viewModelAssemblies, List<XDocument> xaml)
        {
            var classes = modules
                .SelectMany(m => m.GetTypes())
                .Where(t => t.IsClass && !t.IsAbstract && !t.HasGenericParameters && t.FullName.StartsWith("Calretec.", StringComparison.Ordinal))
                .ToList();
            var viewModels = classes.Where(t => modules.Take(viewModelAssemblies.Length).Contains(t.Module)).ToDictionary(t => t.FullName);
            var made = modules.SelectMany(TypeNamesShownBy)
                .Distinct()
                .Where(viewModels.ContainsKey)
                .Select(name => viewModels[name])
                .Where(t => Is<IViewAware>(viewModelAssemblies.Select(a => LoadableType(a, t.FullName.Replace('/', '+'))).FirstOrDefault(r => r != null)));

            // A content control named after a property of its view's model shows the model that
            // property holds through that model's view (the x:Name content convention).
            var hosts = classes.ToLookup(ViewName);
            var hosted = xaml.SelectMany(view => view.Descendants()
                    .Where(e => e.Name.LocalName == "ContentControl" && e.Attribute(Xaml + "Name") != null)
                    .SelectMany(e => hosts[(string)view.Root.Attribute(Xaml + "Class")]
                        .Select(host => PropertyType(host, (string)e.Attribute(Xaml + "Name")))))
                .Where(t => t != null)
                .SelectMany(t => viewModels.Values.Where(model => model.FullName == t.FullName || Implements(model, t)));

            return made.Concat(hosted).Distinct().ToList();
        }

        /// <summary>
        /// As ViewLocator.LocateTypeForModelType, without the assembly: the first [UseView] up the
        /// base types names the model (read here from the metadata: an attribute of some view
        /// models names a WPF type that Mono can't load).
        /// </summary>
        private static string ViewName(TypeDefinition viewModelType)
        {
            var model = (TypeReference)viewModelType;
            for (var type = viewModelType; type != null; type = Base(type))
            {
                var useView = type.CustomAttributes.FirstOrDefault(a => a.AttributeType.Name == nameof(UseViewAttribute));
                if (useView != null)
                {
                    model = (TypeReference)useView.ConstructorArguments[0].Value;
                    break;
                }
            }

            return model.FullName.Replace('/', '+').Replace("ViewModel", "View");
        }

        /// <summary>
        /// Whether the class implements the interface (a content control's property of an interface
        /// type shows each model that implements it).
        /// </summary>
        private static bool Implements(TypeDefinition type, TypeReference face)
        {
            try
            {
                if (face.Resolve()?.IsInterface != true)
                {
                    return false;
                }
            }
            catch (AssemblyResolutionException)
            {
                return false;
            }

            for (var t = type; t != null; t = Base(t))
            {
                if (t.Interfaces.Any(i => i.InterfaceType.FullName == face.FullName))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>The type of the named property of the type or of a base type.</summary>
        private static TypeReference PropertyType(TypeDefinition type, string name)
        {
            for (var t = type; t != null; t = Base(t))
            {
                var property = t.Properties.FirstOrDefault(p => p.Name == name);
                if (property != null)
                {
                    return property.PropertyType;
                }
            }

            return null;
        }

        private static TypeDefinition Base(TypeDefinition type)
        {
            try
            {
                return type.BaseType?.Resolve();
            }
            catch (AssemblyResolutionException)
            {
                return null;
            }
        }

        /// <summary>
        /// The names of the types that the assembly's code makes (newobj), names (ldtoken), hands to
        /// a generic method (Resolve&lt;T&gt;) or gets from a delegate (a Factory or Func), each
        /// outside its own code and outside the container modules.
        /// </summary>
        private static IEnumerable<string> TypeNamesShownBy(ModuleDefinition module)
        {
            return module.GetTypes()
                .Where(type => type.BaseType?.FullName != "Autofac.Module")
                .SelectMany(type => type.Methods.Where(m => m.HasBody)
                    .SelectMany(m => m.Body.Instructions)
                    .SelectMany(Referenced)
                    .Where(r => !(r is GenericParameter) && !(r is TypeSpecification))
                    .Select(r => r.FullName)
                    .Where(name => type.FullName != name && !type.FullName.StartsWith(name + "/", StringComparison.Ordinal)))
                .ToList();
        }

        private static IEnumerable<TypeReference> Referenced(Instruction instruction)
        {
            if (instruction.OpCode == OpCodes.Ldtoken && instruction.Operand is TypeReference type)
            {
                return new[] { type };
            }

            if (!(instruction.Operand is MethodReference method))
            {
                return Enumerable.Empty<TypeReference>();
            }

            if (instruction.OpCode == OpCodes.Newobj)
            {
                return new[] { method.DeclaringType };
            }

            if (instruction.OpCode != OpCodes.Call && instruction.OpCode != OpCodes.Callvirt)
            {
                return Enumerable.Empty<TypeReference>();
            }

            if (method.Name == "Invoke")
            {
                // A delegate's result: X.Factory gives X, Func<..., X> its last argument.
                return new[] { method.ReturnType is GenericParameter result && method.DeclaringType is GenericInstanceType func
                    ? func.GenericArguments[result.Position]
                    : method.ReturnType };
            }

            return method is GenericInstanceMethod generic ? generic.GenericArguments : Enumerable.Empty<TypeReference>();
        }

        private static Type LoadableType(Assembly assembly, string name)
        {
            try
            {
                return assembly.GetType(name, false);
            }
            catch (TypeLoadException)
            {
                // A type of WPF.
                return null;
            }
        }

        /// <summary>False also for a type whose base Mono can't load (WPF).</summary>
        private static bool Is<T>(Type type)
        {
            if (type == null)
            {
                return false;
            }

            try
            {
                return typeof(T).IsAssignableFrom(type);
            }
            catch (TypeLoadException)
            {
                return false;
            }
        }

        private static string RepositoryRoot()
        {
            var folder = new DirectoryInfo(AppContext.BaseDirectory);
            while (!Directory.Exists(Path.Combine(folder.FullName, "Calretec.ExpertEstimation.Client")))
            {
                folder = folder.Parent ?? throw new DirectoryNotFoundException("Calretec.ExpertEstimation.Client");
            }

            return folder.FullName;
        }
    }
}
