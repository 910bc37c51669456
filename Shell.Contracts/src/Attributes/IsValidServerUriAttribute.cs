namespace Calretec.ExpertEstimation.Shell.Contracts.Attributes
{
    using System;
    using System.ComponentModel.DataAnnotations;

    /// <summary>
    /// A server uri is a host name or address with an optional port, with or without the net.tcp
    /// transport prefix. An empty value is left to [Required].
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter)]
    public sealed class IsValidServerUriAttribute : ValidationAttribute
    {
        private const string Transport = "net.tcp://";

        public IsValidServerUriAttribute()
            : base("{0} is not a valid server address. Use host or host:port.")
        {
        }

        public override bool IsValid(object value)
        {
            var text = value as string;
            if (string.IsNullOrWhiteSpace(text))
            {
                return true;
            }

            if (text.StartsWith(Transport, StringComparison.OrdinalIgnoreCase))
            {
                text = text.Substring(Transport.Length);
            }

            if (!Uri.TryCreate(Transport + text, UriKind.Absolute, out var uri))
            {
                return false;
            }

            return uri.HostNameType != UriHostNameType.Unknown
                   && uri.AbsolutePath == "/"
                   && string.IsNullOrEmpty(uri.Query)
                   && string.IsNullOrEmpty(uri.UserInfo)
                   && !text.EndsWith(":");
        }
    }
}
