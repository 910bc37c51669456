/*
 * Declares sending a test message with explicit host, port, username, byte-array password, TLS
 * option, recipient and sender.
 */
namespace Calretec.ExpertEstimation.Domain.Services
{
    public interface ISendTestMessages
    {
        void SendTestMessage(string host, int port, string username, byte[] password, bool ignoreTls, string recipient, string sender);
    }
}
