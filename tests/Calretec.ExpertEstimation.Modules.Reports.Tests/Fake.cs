using System;
using System.Linq.Expressions;
using Castle.DynamicProxy;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Storage;

namespace Calretec.ExpertEstimation.Modules.Reports.Tests
{
    /// <summary>
    /// Test doubles: interface proxies that answer each call through a delegate (no answer: the
    /// default value of the return type).
    /// </summary>
    internal static class Fake
    {
        private static readonly ProxyGenerator Generator = new ProxyGenerator();

        public static T Of<T>(Func<IInvocation, object> answer = null) where T : class
        {
            return Generator.CreateInterfaceProxyWithoutTarget<T>(new Answer(answer));
        }

        /// <summary>
        /// A preference store holding nothing yet: every model asked for is a new one.
        /// </summary>
        public static IUserPreferenceStore PreferenceStore()
        {
            return Of<IUserPreferenceStore>(i => i.Method.Name == nameof(IUserPreferenceStore.GetOrCreate) ? Activator.CreateInstance(i.Method.ReturnType) : null);
        }

        /// <summary>
        /// User settings with their defaults.
        /// </summary>
        public static IUserSettingsProvider UserSettings()
        {
            var settings = new UserSettingsModel();
            return Of<IUserSettingsProvider>(i => i.Method.Name == "GetSetting" ? ((LambdaExpression)i.Arguments[0]).Compile().DynamicInvoke(settings) : null);
        }

        private sealed class Answer : IInterceptor
        {
            private readonly Func<IInvocation, object> _answer;

            public Answer(Func<IInvocation, object> answer)
            {
                _answer = answer;
            }

            public void Intercept(IInvocation invocation)
            {
                var returnType = invocation.Method.ReturnType;
                var value = _answer?.Invoke(invocation);
                if (value == null && returnType != typeof(void) && returnType.IsValueType)
                {
                    value = Activator.CreateInstance(returnType);
                }

                invocation.ReturnValue = value;
            }
        }
    }
}
