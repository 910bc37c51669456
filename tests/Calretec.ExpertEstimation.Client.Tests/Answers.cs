using System;
using Castle.DynamicProxy;

namespace Calretec.ExpertEstimation.Client.Tests
{
    /// <summary>
    /// Answers each call of a proxied interface with what the test's function returns for it.
    /// </summary>
    internal sealed class Answers : IInterceptor
    {
        private readonly Func<IInvocation, object> _answer;

        public Answers(Func<IInvocation, object> answer) => _answer = answer;

        public void Intercept(IInvocation invocation) => invocation.ReturnValue = _answer(invocation);
    }
}
