using System;
using ProtoBuf.Meta;
using Calretec.ExpertEstimation.Serialization.Surrogates;

namespace Calretec.ExpertEstimation.Serialization
{
    public static class ClientProtobufInit
    {
        /// <summary>
        /// This flag is neither locked nor volatile, so concurrent first calls can race and
        /// register the type twice.
        /// </summary>
        public static bool ClientInitialised;

        public static void Init()
        {
            if (ClientInitialised)
                return;

            // Set before registering, so a failed Add is never retried.
            ClientInitialised = true;
            RuntimeTypeModel.Default.Add(typeof(DateTimeOffset), false).SetSurrogate(typeof(DateTimeOffsetSurrogate));
        }
    }
}
