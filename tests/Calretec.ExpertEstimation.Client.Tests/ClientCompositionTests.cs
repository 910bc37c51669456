using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.IO.Packaging;
using System.Windows.Input;
using Autofac;
using Autofac.Core;
using Autofac.Core.Activators.Reflection;
using Calretec.ExpertEstimation.Client.ViewModels.Shell;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Shell.Contracts;
using Xunit;

namespace Calretec.ExpertEstimation.Client.Tests
{
    /// <summary>
    /// The client's container as the client itself builds it (AppBootstrapper: IoC.LetThereBeIoC
    /// over the client assembly, every module of 006 and the report module it loads), not a
    /// hand-made one: what the start, the shell, the screens' ribbons and the screens resolve from it.
    /// Some screens ask the server for their lists when they are made, so a server copy runs.
    /// </summary>
    [Collection(nameof(ServerFixture))]
    public class ClientCompositionTests : IClassFixture<ServerFixture>
    {
        private const string OpenProjectNeeded = "This operation requires an open project.";

        private readonly ServerFixture _fixture;

        public ClientCompositionTests(ServerFixture fixture)
        {
            _fixture = fixture;
        }

        [Fact]
        public void The_clients_own_container_creates_its_start_shell_ribbon_actions_and_screens()
        {
            Assert.True(_fixture.Started, _fixture.Server.Output);
            NameKeysWithoutMonosKeyConverter();
            // WPF registers the pack: scheme of the icons' addresses at start; Mono's WindowsBase
            // does it when its PackUriHelper is first used.
            Assert.Equal("pack", PackUriHelper.UriSchemePack);
            // The shell's launch gives the server (ConnectedServerDetails reads App.ServerDetails).
            typeof(App).GetProperty(nameof(App.ServerDetails)).SetValue(null, new ServerDetails(null, _fixture.Server.BaseAddress));
            IoC.LetThereBeIoC(typeof(AppBootstrapper).Assembly);
            var container = IoC.Container;
            var failures = new List<string>();
            var composition = new Composition
            {
                Container = container,
                Registered = new HashSet<Type>(container.ComponentRegistry.Registrations.SelectMany(r => r.Services).OfType<IServiceWithType>().Select(s => s.ServiceType)),
                Implementations = new[] { typeof(AppBootstrapper).Assembly, typeof(IoC).Assembly }.SelectMany(a => a.GetTypes()).Where(t => !t.IsAbstract).ToList()
            };

            Create(failures, typeof(ISecurityProvider), () => container.Resolve<ISecurityProvider>());
            Create(failures, typeof(ShellViewModel), () => container.Resolve<ShellViewModel>());

            // Each screen's ribbon actions, made in the screen's own tracked scope as the
            // workspace opens it and as the ribbon builder creates them.
            var actions = container.ComponentRegistry.RegistrationsFor(new TypedService(typeof(IRibbonAction)))
                .Where(r => (Guid)r.Metadata["Owner"] != Guid.Empty && !(bool)r.Metadata["IsDynamicRibbonAction"] && !(bool)r.Metadata["ForTestingOnly"])
                .ToList();
            foreach (var screen in actions.GroupBy(r => (Guid)r.Metadata["Owner"]))
            {
                using var scope = IoC.BeginNewTrackedLifetimeScope(container);
                foreach (var action in screen)
                {
                    Create(failures, action.Activator.LimitType, () => scope.ResolveComponent(action, Enumerable.Empty<Parameter>()));
                }
            }

            // Every screen that needs no value from its caller, resolved by its type in its own scope.
            foreach (var viewModel in container.ComponentRegistry.RegistrationsFor(new TypedService(typeof(ViewModel)))
                         .Select(r => r.Activator.LimitType)
                         .Where(t => t.GetConstructors().Any(c => c.GetParameters().All(p => p.IsOptional || !CallerGives(composition, p.ParameterType)))))
            {
                using var scope = IoC.BeginNewTrackedLifetimeScope(container);
                Create(failures, viewModel, () => scope.Resolve(viewModel));
            }

            // Every component's constructor takes only what is registered or what its Factory passes.
            foreach (var registration in container.ComponentRegistry.Registrations.Where(r => r.Activator is ReflectionActivator))
            {
                var type = registration.Activator.LimitType;
                var given = type.GetNestedType("Factory")?.GetMethod("Invoke")?.GetParameters() ?? new ParameterInfo[0];
                var missing = type.GetConstructors()
                    .Select(c => c.GetParameters().Where(p => !p.IsOptional && !container.IsRegistered(p.ParameterType) && !CallerGives(composition, p.ParameterType)
                                                              && !given.Any(g => g.ParameterType == p.ParameterType || g.Name == p.Name))
                        .Select(p => p.ParameterType.FullName).ToList())
                    .OrderBy(m => m.Count)
                    .FirstOrDefault();
                if (missing?.Count > 0)
                {
                    failures.Add(type.FullName + " takes " + string.Join(", ", missing));
                }
            }

            Assert.True(failures.Count == 0, string.Join(Environment.NewLine, failures.Distinct()));
            Assert.True(actions.Count > 400, actions.Count.ToString());
        }

        /// <summary>
        /// A value the caller hands in: one of a type no module registers (a number, text, a data
        /// object or a model made from them), a collection of such values, or the screen or model
        /// itself through one of its interfaces. The relationship types (IEnumerable, Lazy, Meta,
        /// Owned, Func) stand for what they give.
        /// </summary>
        private static bool CallerGives(Composition composition, Type type)
        {
            if (type.IsGenericType && (type.Namespace.StartsWith("System") || type.Namespace.StartsWith("Autofac")))
            {
                var arguments = type.GetGenericArguments();
                return CallerGives(composition, typeof(Delegate).IsAssignableFrom(type) ? arguments.Last() : arguments.First());
            }

            if (typeof(Delegate).IsAssignableFrom(type))
            {
                return false;
            }

            return type.IsInterface || type.IsAbstract
                ? !composition.Container.IsRegistered(type) && composition.Implementations.Any(t => type.IsAssignableFrom(t) && (typeof(ViewModel).IsAssignableFrom(t) || t.Name.EndsWith("Model")))
                : !composition.Registered.Contains(type);
        }

        private sealed class Composition
        {
            public Autofac.IContainer Container;

            /// <summary>
            /// The types the modules register, before the container makes any of the client's
            /// own classes on request.
            /// </summary>
            public HashSet<Type> Registered;

            public List<Type> Implementations;
        }

        private static void Create(List<string> failures, Type type, Func<object> create)
        {
            try
            {
                create();
            }
            catch (Exception e)
            {
                while (e.InnerException != null)
                {
                    e = e.InnerException;
                }

                // Made by the container; its constructor asked the server for the open project's data.
                if (e.Message != OpenProjectNeeded)
                {
                    failures.Add(type.FullName + ": " + e.Message);
                }
            }
        }

        /// <summary>
        /// Mono's WindowsBase leaves KeyConverter.ConvertTo unimplemented (it throws), and the
        /// client's modules write each action's shortcut (ShortcutAttribute.ToString) into its ribbon
        /// metadata. For this process the method's compiled code jumps to KeyName instead.
        /// </summary>
        internal static void NameKeysWithoutMonosKeyConverter()
        {
            var convertTo = typeof(KeyConverter).GetMethod(nameof(KeyConverter.ConvertTo), new[] { typeof(ITypeDescriptorContext), typeof(CultureInfo), typeof(object), typeof(Type) });
            try
            {
                new KeyConverter().ConvertToString(Key.A);
                return;
            }
            catch (NotImplementedException)
            {
            }

            var from = convertTo.MethodHandle.GetFunctionPointer();
            var to = typeof(ClientCompositionTests).GetMethod(nameof(KeyName), BindingFlags.NonPublic | BindingFlags.Static).MethodHandle.GetFunctionPointer();
            var jump = RuntimeInformation.ProcessArchitecture == Architecture.Arm64
                ? new byte[] { 0x50, 0x00, 0x00, 0x58, 0x00, 0x02, 0x1F, 0xD6, 0, 0, 0, 0, 0, 0, 0, 0 } // ldr x16, #8; br x16; address
                : new byte[] { 0x48, 0xB8, 0, 0, 0, 0, 0, 0, 0, 0, 0xFF, 0xE0 }; // mov rax, address; jmp rax
            BitConverter.GetBytes(to.ToInt64()).CopyTo(jump, jump.Length - (RuntimeInformation.ProcessArchitecture == Architecture.Arm64 ? 8 : 10));
            Marshal.Copy(jump, 0, from, jump.Length);
        }

        private static object KeyName(KeyConverter converter, ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) => value.ToString();
    }
}
