using System;
using Castle.DynamicProxy;

namespace Calretec.ExpertEstimation.Client.Tests
{
    /// <summary>
    /// Answers each call of a proxied interface with what the test's function returns for it
    /// (null for a value type gives its default).
    /// </summary>
    internal sealed class Answers : IInterceptor
    {
        private readonly Func<IInvocation, object> _answer;

        public Answers(Func<IInvocation, object> answer) => _answer = answer;

        public void Intercept(IInvocation invocation)
        {
            var type = invocation.Method.ReturnType;
            invocation.ReturnValue = _answer(invocation)
                ?? (type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null);
        }
    }
}
