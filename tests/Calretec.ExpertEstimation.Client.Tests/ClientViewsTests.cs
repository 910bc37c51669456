using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Modules;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Modules.Reports;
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
    /// the type's name (DefaultView).
    /// </summary>
    public class ClientViewsTests
    {
        private static readonly XNamespace Xaml = "http://schemas.microsoft.com/winfx/2006/xaml";

        [Fact]
        public void Every_view_model_the_client_shows_has_its_view()
        {
            var viewModelAssemblies = new[] { typeof(ViewModelsModule).Assembly, typeof(ViewModel).Assembly };
            var root = RepositoryRoot();
            var xaml = new[] { "006_CalretecExpertEstimationClient", "007_CalretecExpertEstimationClientIn", "013_CalretecExpertEstimationModulesR" }
                .SelectMany(part => Directory.GetFiles(Path.Combine(root, part, "src"), "*.xaml", SearchOption.AllDirectories))
                .Select(XDocument.Load)
                .Where(view => view.Root.Attribute(Xaml + "Class") != null)
                .ToList();
            var views = new HashSet<string>(xaml.Select(view => (string)view.Root.Attribute(Xaml + "Class")));

            var modules = viewModelAssemblies.Concat(new[] { typeof(ReportsModule).Assembly }).Select(a => ModuleDefinition.ReadModule(a.Location)).ToArray();
            try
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
                    .Where(t => t != null && viewModels.ContainsKey(t.FullName))
                    .Select(t => viewModels[t.FullName]);

                var missing = made.Concat(hosted)
                    .Distinct()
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
            while (!Directory.Exists(Path.Combine(folder.FullName, "006_CalretecExpertEstimationClient")))
            {
                folder = folder.Parent ?? throw new DirectoryNotFoundException("006_CalretecExpertEstimationClient");
            }

            return folder.FullName;
        }
    }
}
