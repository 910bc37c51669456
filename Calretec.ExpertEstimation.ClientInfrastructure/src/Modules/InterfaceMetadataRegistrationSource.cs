/*
 * Turns each existing registration of a component into a Meta registration whose metadata object
 * is a runtime interface proxy. RegistrationsFor accepts only Meta<,> requests whose metadata
 * argument is an interface. It unwraps an optional Lazy<T>, asks the accessor for the bare
 * component's registrations and wraps each one in a delegate registration that targets it. At
 * resolve time the delegate builds the value, either at once or lazily, and a Castle proxy whose
 * interceptor answers each getter from that registration's metadata dictionary.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Autofac;
using Autofac.Builder;
using Autofac.Core;
using Autofac.Features.Metadata;
using Castle.DynamicProxy;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Modules
{
    /// <summary>
    /// Gives components with their metadata as an interface view: Meta&lt;T, TMetadata&gt; and
    /// Meta&lt;Lazy&lt;T&gt;, TMetadata&gt; where TMetadata is an interface (IViewModelMetadata,
    /// IPasteMetadata, IUpdateMetadata, IRibbonActionMetadata ...). Each property of the view reads
    /// the registration's metadata value of the same name (its [DefaultValue], or the type's default,
    /// when the registration has none). Autofac builds metadata views only for classes, so without
    /// this source such consumers receive empty lists.
    /// </summary>
    public class InterfaceMetadataRegistrationSource : IRegistrationSource
    {
        /// <summary>
        /// One generator is shared by all resolves, so Castle can reuse the proxy type it built for
        /// each metadata interface.
        /// </summary>
        private static readonly ProxyGenerator ProxyGenerator = new ProxyGenerator();

        /// <summary>
        /// This is looked up once and closed over the component type by reflection, because the
        /// Lazy type argument is known only at runtime.
        /// </summary>
        private static readonly MethodInfo CreateLazyMethod =
            typeof(InterfaceMetadataRegistrationSource).GetMethod(nameof(CreateLazy), BindingFlags.NonPublic | BindingFlags.Static);

        /// <summary>
        /// Tells Autofac that this source adapts single registrations, so it yields one output
        /// registration for each registration of the component.
        /// </summary>
        public bool IsAdapterForIndividualComponents => true;

        public IEnumerable<IComponentRegistration> RegistrationsFor(Service service, Func<Service, IEnumerable<IComponentRegistration>> registrationAccessor)
        {
            // Any service that is not a closed Meta<,> gets nothing from this source. For example,
            // Meta<IFoo, IBar> passes this check and Lazy<IFoo> does not.
            if (!(service is IServiceWithType serviceWithType)
                || !serviceWithType.ServiceType.IsGenericType
                || serviceWithType.ServiceType.GetGenericTypeDefinition() != typeof(Meta<,>))
            {
                return Enumerable.Empty<IComponentRegistration>();
            }

            var metaType = serviceWithType.ServiceType;
            var valueType = metaType.GetGenericArguments()[0];
            var metadataType = metaType.GetGenericArguments()[1];
            // Metadata views that are classes are left to Autofac's own support.
            if (!metadataType.IsInterface)
            {
                return Enumerable.Empty<IComponentRegistration>();
            }

            // For Meta<Lazy<Foo>, IViewModelMetadata> the component type is Foo; for Meta<Foo,
            // IViewModelMetadata> it is valueType itself.
            var isLazy = valueType.IsGenericType && valueType.GetGenericTypeDefinition() == typeof(Lazy<>);
            var componentType = isLazy ? valueType.GetGenericArguments()[0] : valueType;

            // ChangeType keeps the service's key while asking for the component type. Targeting
            // links each new registration to the registration it adapts.
            return registrationAccessor(serviceWithType.ChangeType(componentType))
                .Select(registration => RegistrationBuilder
                    .ForDelegate(metaType, (context, parameters) =>
                    {
                        // Resolving IComponentContext gives a context that can still be used after
                        // this delegate returns, which the deferred Lazy call needs.
                        var componentContext = context.Resolve<IComponentContext>();
                        Func<object> resolve = () => componentContext.ResolveComponent(registration, parameters);
                        var value = isLazy
                            ? CreateLazyMethod.MakeGenericMethod(componentType).Invoke(null, new object[] { resolve })
                            : resolve();
                        // The proxy has no target, so every call on it goes to the interceptor,
                        // which reads this registration's metadata.
                        var metadata = ProxyGenerator.CreateInterfaceProxyWithoutTarget(metadataType, new MetadataViewInterceptor(registration.Metadata));
                        return Activator.CreateInstance(metaType, value, metadata);
                    })
                    .As(service)
                    .Targeting(registration)
                    .CreateRegistration());
        }

        /// <summary>
        /// Called only through reflection; the cast to T happens when the Lazy's Value is first
        /// read.
        /// </summary>
        private static Lazy<T> CreateLazy<T>(Func<object> resolve)
        {
            return new Lazy<T>(() => (T)resolve());
        }

        /// <summary>
        /// Answers the property getters of a metadata view from the metadata dictionary.
        /// </summary>
        private sealed class MetadataViewInterceptor : IInterceptor
        {
            private readonly IDictionary<string, object> _metadata;

            public MetadataViewInterceptor(IDictionary<string, object> metadata)
            {
                _metadata = metadata;
            }

            public void Intercept(IInvocation invocation)
            {
                var method = invocation.Method;
                var returnType = method.ReturnType;
                // Setters and other methods get a neutral return value: the default for a value
                // type and null otherwise, while a void method gets nothing.
                if (!method.Name.StartsWith("get_", StringComparison.Ordinal) || returnType == typeof(void))
                {
                    invocation.ReturnValue = returnType.IsValueType && returnType != typeof(void) ? Activator.CreateInstance(returnType) : null;
                    return;
                }

                var name = method.Name.Substring(4);
                // A stored value is used only if it fits the getter. Null fits reference and
                // Nullable types; any other value must be an instance of the return type. For
                // example, "Order" = 3 fits an int getter, but "Order" = "3" falls through to the
                // default.
                if (_metadata.TryGetValue(name, out var value) && (value == null ? !returnType.IsValueType || Nullable.GetUnderlyingType(returnType) != null : returnType.IsInstanceOfType(value)))
                {
                    invocation.ReturnValue = value;
                    return;
                }

                // The fallback is the property's [DefaultValue] on the interface that declares the
                // getter; without it, the return type's default is used.
                var property = method.DeclaringType?.GetProperty(name);
                var defaultValue = property?.GetCustomAttribute<DefaultValueAttribute>()?.Value;
                invocation.ReturnValue = defaultValue ?? (returnType.IsValueType ? Activator.CreateInstance(returnType) : null);
            }
        }
    }
}
