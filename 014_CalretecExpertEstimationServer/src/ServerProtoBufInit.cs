using Calretec.ExpertEstimation.Serialization;

namespace Calretec.ExpertEstimation.Server
{
    /// <summary>
    /// Registers the protobuf surrogates the server's WCF messages need before any service or store
    /// serialises; the same registration the client makes, so both ends agree on the wire format.
    /// </summary>
    public static class ServerProtoBufInit
    {
        public static void Init()
        {
            ClientProtobufInit.Init();
        }
    }
}
