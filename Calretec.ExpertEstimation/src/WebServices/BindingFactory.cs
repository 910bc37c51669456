using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Xml;

namespace Calretec.ExpertEstimation.WebServices
{
    /// <summary>
    /// Builds the net.tcp binding that the server's endpoints and its clients share: no transport
    /// security, no size limits on messages and reader quotas, a 10 minute send timeout and a 10
    /// second open timeout. The buffered binding matches the one the backup tool builds for
    /// itself, so the tool can talk to the server's buffered endpoints; services marked with
    /// StreamedResponseDataAttribute are hosted, and must be called, with TransferMode.Streamed.
    /// </summary>
    public static class BindingFactory
    {
        public static Binding Create(TransferMode transferMode)
        {
            return new NetTcpBinding(SecurityMode.None)
            {
                TransferMode = transferMode,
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
