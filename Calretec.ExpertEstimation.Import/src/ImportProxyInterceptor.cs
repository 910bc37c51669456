/*
 * Serves calls on a proxy of T: every intercepted call opens a fresh channel from the factory,
 * forwards the call to it by reflection, and closes it. On failure the channel is aborted instead
 * of closed.
 */
using System;
using System.Reflection;
using System.ServiceModel;
using Castle.DynamicProxy;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.WebServices.Contracts;

#pragma warning disable SA1601

namespace Calretec.ExpertEstimation.Import
{
    public class ImportProxyInterceptor<T> : IInterceptor
    {
        private readonly ImportChannelFactory<T> _channelFactory;

        public ImportProxyInterceptor(ImportChannelFactory<T> channelFactory)
        {
            _channelFactory = channelFactory;
        }

        public void Intercept(IInvocation invocation)
        {
            var channel = (IClientChannel)_channelFactory.CreateChannel();

            try
            {
                // MethodInfo.Invoke wraps exceptions thrown by the called method in
                // TargetInvocationException, so the two handlers below receive those thrown by
                // Close. They abort the channel without rethrowing, which leaves ReturnValue at
                // its default.
                invocation.ReturnValue = invocation.Method.Invoke(channel, invocation.Arguments);
                channel.Close();
            }
            catch (CommunicationException)
            {
                channel.Abort();
            }
            catch (TimeoutException)
            {
                channel.Abort();
            }
            catch (TargetInvocationException exception)
            {
                channel.Abort();
                // The exception thrown by the call is kept as the inner exception.
                throw new ExpertEstimationException("An error occurred on the server", exception.InnerException);
            }
        }
    }
}
