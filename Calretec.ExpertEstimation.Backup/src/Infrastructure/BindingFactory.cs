/*
 * Builds the NetTcp binding that the backup service channel factories receive through the
 * container, and each call returns a new binding object.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Xml;

namespace Calretec.ExpertEstimation.Backup.Infrastructure
{
    public static class BindingFactory
    {
        public static Binding Create()
        {
            // Size limits and reader quotas are raised to int.MaxValue so large replies pass, and
            // only XML nesting depth stays capped, at 100 levels.
            return new NetTcpBinding(SecurityMode.None)
            {
                MaxBufferSize = int.MaxValue,
                MaxReceivedMessageSize = int.MaxValue,
                SendTimeout = TimeSpan.FromMinutes(10),
                OpenTimeout = TimeSpan.FromSeconds(10),
                ReaderQuotas = new XmlDictionaryReaderQuotas
                {
                    MaxArrayLength = int.MaxValue,
                    MaxBytesPerRead = int.MaxValue,
                    MaxDepth = 100,
                    MaxStringContentLength = int.MaxValue,
                }
            };
        }
    }
}
