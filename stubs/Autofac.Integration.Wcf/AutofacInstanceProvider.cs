// Stand-in for Autofac.Integration.Wcf's instance provider: each service instance is resolved in
// its own lifetime scope, which is disposed when WCF releases the instance or, at the latest, when
// its instance context closes (Mono's WCF closes the context without releasing the instance).
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;

namespace Autofac.Integration.Wcf
{
    public class AutofacInstanceProvider : IInstanceProvider
    {
        private readonly ILifetimeScope _rootLifetimeScope;
        private readonly Type _serviceType;

        public AutofacInstanceProvider(ILifetimeScope rootLifetimeScope, Type serviceType)
        {
            _rootLifetimeScope = rootLifetimeScope ?? throw new ArgumentNullException(nameof(rootLifetimeScope));
            _serviceType = serviceType ?? throw new ArgumentNullException(nameof(serviceType));
        }

        public object GetInstance(InstanceContext instanceContext)
        {
            return GetInstance(instanceContext, null);
        }

        public object GetInstance(InstanceContext instanceContext, Message message)
        {
            if (instanceContext == null)
            {
                throw new ArgumentNullException(nameof(instanceContext));
            }

            // Autofac's provider adds one context extension that owns the scope and disposes it on
            // ReleaseInstance. Here each instance gets its own extension, which is also ended on
            // Faulted, and End disposes the scope at most once.
            var scope = _rootLifetimeScope.BeginLifetimeScope();
            try
            {
                var instance = scope.Resolve(_serviceType);
                var extension = new LifetimeScopeInstanceContextExtension(scope, instance);
                instanceContext.Extensions.Add(extension);
                instanceContext.Closed += (sender, args) => extension.End();
                instanceContext.Faulted += (sender, args) => extension.End();
                return instance;
            }
            catch
            {
                scope.Dispose();
                throw;
            }
        }

        public void ReleaseInstance(InstanceContext instanceContext, object instance)
        {
            if (instanceContext == null)
            {
                throw new ArgumentNullException(nameof(instanceContext));
            }

            foreach (var extension in instanceContext.Extensions.FindAll<LifetimeScopeInstanceContextExtension>())
            {
                if (ReferenceEquals(extension.Instance, instance))
                {
                    instanceContext.Extensions.Remove(extension);
                    extension.End();
                }
            }
        }

        private sealed class LifetimeScopeInstanceContextExtension : IExtension<InstanceContext>
        {
            private int _ended;

            public LifetimeScopeInstanceContextExtension(ILifetimeScope scope, object instance)
            {
                Scope = scope;
                Instance = instance;
            }

            public ILifetimeScope Scope { get; }

            public object Instance { get; }

            public void End()
            {
                if (System.Threading.Interlocked.Exchange(ref _ended, 1) == 0)
                {
                    Scope.Dispose();
                }
            }

            public void Attach(InstanceContext owner)
            {
            }

            public void Detach(InstanceContext owner)
            {
            }
        }
    }
}
