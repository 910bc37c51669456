using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Mono.Cecil;
using Mono.Cecil.Cil;
using Xunit;

namespace Calretec.ExpertEstimation.Client.Tests
{
    /// <summary>
    /// The client's screens as their views join them (WPF can't show them here): a public handler
    /// of a screen's view model meant for its controls (one taking a control's event arguments, or an
    /// action Caliburn binds to a button of its name: with no parameters, or with its Can{Method} guard) is reached by a
    /// view's x:Name or cal:Message.Attach, by code (a call, a delegate, or the method's name as
    /// text; through an interface the screen implements), or by a ribbon item of the method. A view
    /// model with no view is left to the test of the screens' views, and one that no other type names
    /// is never shown. The assemblies are read with Cecil: Mono can't load
    /// the screens' WPF types.
    /// </summary>
    public class ScreenHandlersTests
    {
        private static readonly XNamespace Xaml = "http://schemas.microsoft.com/winfx/2006/xaml";
        private static readonly string[] Assemblies =
            { "Calretec.ExpertEstimation.Client.exe", "Calretec.ExpertEstimation.ClientInfrastructure.dll" };
        private static readonly string[] Parts = { "Calretec.ExpertEstimation.Client", "Calretec.ExpertEstimation.ClientInfrastructure" };

        [Fact]
        public void EveryHandlerAScreensControlsAreMeantToCallIsReached()
        {
            var resolver = new DefaultAssemblyResolver();
            resolver.AddSearchDirectory(AppContext.BaseDirectory);
            var modules = Assemblies.Select(a => ModuleDefinition.ReadModule(Path.Combine(AppContext.BaseDirectory, a),
                new ReaderParameters { AssemblyResolver = resolver })).ToArray();
            var types = modules.SelectMany(m => m.GetTypes()).ToArray();

            // What code reaches: methods called or taken as delegates, by type and name; names used as text.
            var called = new HashSet<string>();
            var texts = new HashSet<string>();
            // The types other types name (in code, signatures, fields and attributes): a screen no
            // other type names is never shown.
            var named = new HashSet<string>();
            foreach (var type in types)
            {
                var outer = type;
                while (outer.DeclaringType != null)
                {
                    outer = outer.DeclaringType;
                }

                void Name(TypeReference reference)
                {
                    if (reference is GenericInstanceType generic)
                    {
                        generic.GenericArguments.ToList().ForEach(Name);
                    }

                    var name = reference?.GetElementType().FullName.Split('/')[0];
                    if (name != null && name != outer.FullName)
                    {
                        named.Add(name);
                    }
                }

                type.Fields.ToList().ForEach(f => Name(f.FieldType));
                foreach (var attribute in type.CustomAttributes.Concat(type.Methods.SelectMany(m => m.CustomAttributes)))
                {
                    attribute.ConstructorArguments.Select(a => a.Value).OfType<TypeReference>().ToList().ForEach(Name);
                }

                foreach (var method in type.Methods)
                {
                    Name(method.ReturnType);
                    method.Parameters.ToList().ForEach(p => Name(p.ParameterType));
                    if (!method.HasBody)
                    {
                        continue;
                    }

                    foreach (var instruction in method.Body.Instructions)
                    {
                        if (instruction.Operand is MemberReference member)
                        {
                            Name(member as TypeReference ?? member.DeclaringType);
                            (member as GenericInstanceMethod)?.GenericArguments.ToList().ForEach(Name);
                        }

                        if (instruction.Operand is MethodReference target && target.FullName != method.FullName)
                        {
                            called.Add(Resolve(target.DeclaringType)?.FullName + "::" + target.Name);
                        }
                        else if (instruction.OpCode == OpCodes.Ldstr)
                        {
                            texts.Add((string)instruction.Operand);
                        }
                    }
                }
            }

            // The views by their class: the names and actions they bind.
            var views = Parts.SelectMany(p => Directory.GetFiles(Path.Combine(RepositoryRoot(), p, "src"), "*.xaml", SearchOption.AllDirectories))
                .Select(XDocument.Load)
                .Where(x => x.Root.Attribute(Xaml + "Class") != null)
                .GroupBy(x => (string)x.Root.Attribute(Xaml + "Class"))
                .ToDictionary(g => g.Key, g => g.SelectMany(x => x.Descendants().SelectMany(e => e.Attributes()))
                    .Where(a => a.Name == Xaml + "Name" || a.Name.LocalName == "Message.Attach")
                    .Select(a => a.Value).ToArray());

            var unreached = new List<string>();
            foreach (var type in types.Where(t => t.IsClass && !t.IsAbstract && t.FullName.Contains(".ViewModels.")))
            {
                var hierarchy = BaseTypes(type).ToArray();
                var derived = new Lazy<TypeDefinition[]>(() => types.Where(t => BaseTypes(t).Contains(type)).ToArray());
                var typeViews = hierarchy.SelectMany(ViewNames).Distinct().Where(views.ContainsKey).ToArray();
                if (typeViews.Length == 0 || !named.Contains(type.FullName))
                {
                    // A view model with no view of its own (shown inside another's, or not at all),
                    // or one that nothing shows.
                    continue;
                }

                var boundNames = typeViews.SelectMany(v => views[v]).ToArray();
                var interfaces = hierarchy.SelectMany(t => t.Interfaces).Select(i => Resolve(i.InterfaceType)?.FullName).ToArray();
                foreach (var pair in hierarchy.SelectMany(t => t.Methods.Select(m => (Type: t, Method: m)))
                             .Where(p => p.Method.IsPublic && !p.Method.IsStatic && !p.Method.IsSpecialName && !p.Method.IsAbstract))
                {
                    var method = pair.Method;
                    // A control's event handler, or an action Caliburn binds to a button of its name.
                    var returns = method.ReturnType.FullName;
                    var forControls = method.Parameters.Any(p => p.ParameterType.Name.Contains("EventArgs"))
                                      || method.Parameters.Count == 1 && method.Parameters[0].Name == "e"
                                      || method.Parameters.Count == 0 && (returns == "System.Void" || returns == "System.Boolean" || returns.Contains("IResult"))
                                      || hierarchy.Any(t => t.Properties.Any(p => p.Name == "Can" + method.Name && p.GetMethod?.IsPublic == true));
                    // A conflict page's ICanClear.Clear empties its rows as its Unload does: no control's action.
                    var clearsAPage = method.Name == "Clear" && interfaces.Any(i => i != null && i.EndsWith(".ICanClear"));
                    if (!forControls || clearsAPage || !pair.Type.FullName.Contains(".ViewModels."))
                    {
                        continue;
                    }

                    var reached = hierarchy.Select(t => t.FullName).Concat(interfaces).Any(t => called.Contains(t + "::" + method.Name))
                                  || derived.Value.Any(t => called.Contains(t.FullName + "::" + method.Name))
                                  || texts.Contains(method.Name)
                                  || method.CustomAttributes.Any(a => a.AttributeType.Name.Contains("Ribbon"))
                                  || boundNames.Any(n => Regex.IsMatch(n, $@"(^|\W){method.Name}($|\W)"));
                    if (!reached)
                    {
                        unreached.Add($"{type.FullName}.{method.Name}");
                    }
                }
            }

            Assert.True(unreached.Count == 0, string.Join(Environment.NewLine, unreached.Distinct()));
        }

        /// <summary>The type and the types it derives from, as far as they resolve.</summary>
        private static IEnumerable<TypeDefinition> BaseTypes(TypeDefinition type)
        {
            for (var current = type; current != null; current = Resolve(current.BaseType))
            {
                yield return current;
            }
        }

        private static TypeDefinition Resolve(TypeReference type)
        {
            try
            {
                return type?.Resolve();
            }
            catch (AssemblyResolutionException)
            {
                return null;
            }
        }

        /// <summary>
        /// The views the client's ViewLocator gives a view model: ViewModels -> Views less "Model",
        /// or that of the view model its [UseView] names.
        /// </summary>
        private static IEnumerable<string> ViewNames(TypeDefinition viewModel)
        {
            var targets = new[] { viewModel.FullName }.Concat(viewModel.CustomAttributes
                .Where(a => a.AttributeType.Name == "UseViewAttribute")
                .SelectMany(a => a.ConstructorArguments).Select(a => a.Value).OfType<TypeReference>().Select(t => t.FullName));
            return targets.Where(t => t.EndsWith("Model")).Select(t => t.Replace(".ViewModels.", ".Views."))
                .Select(t => t.Substring(0, t.Length - "Model".Length));
        }

        private static string RepositoryRoot()
        {
            var folder = new DirectoryInfo(AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(folder.FullName, "EnterpriseApplications.sln")))
            {
                folder = folder.Parent;
            }

            return folder.FullName;
        }
    }
}
