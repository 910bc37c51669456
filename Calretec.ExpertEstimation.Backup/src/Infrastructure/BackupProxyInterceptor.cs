/*
 * A Castle DynamicProxy interceptor that sends each proxied call on T to a new WCF channel and
 * closes that channel after the call succeeds.
 */
using System;
using System.Reflection;
using System.ServiceModel;
using Castle.DynamicProxy;

namespace Calretec.ExpertEstimation.Backup.Infrastructure
{
    public class BackupProxyInterceptor<T> : IInterceptor
    {
        private readonly BackupChannelFactory<T> _channelFactory;

        public BackupProxyInterceptor(BackupChannelFactory<T> channelFactory)
        {
            _channelFactory = channelFactory;
        }

        public void Intercept(IInvocation invocation)
        {
            var channel = (IClientChannel)_channelFactory.CreateChannel();
            try
            {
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
            catch (TargetInvocationException e)
            {
                channel.Abort();
                // Reflection wraps exceptions thrown by the service call, so the inner one is
                // rethrown to give callers the original exception type.
                throw e.InnerException;
            }
        }
    }
}
