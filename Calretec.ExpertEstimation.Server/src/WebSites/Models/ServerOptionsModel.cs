namespace Calretec.ExpertEstimation.Server.WebSites.Models
{
    /// <summary>
    /// Server Options model used to hold and validate the user's selection from the Admin server page
    /// </summary>
    public class ServerOptionsModel
    {
        /// <summary>
        /// Security enabled
        /// </summary>
        public bool SecurityEnabled { get; set; }

        /// <summary>
        /// Currently selected logging level text
        /// </summary>
        public string SelectedLoggingLevel { get; set; }

        /// <summary>
        /// List of available logging level options
        /// </summary>
        public string[] LoggingLevels { get; set; }

        /// <summary>
        /// Chat enabled
        /// </summary>
        public bool ChatEnabled { get; set; }

        /// <summary>
        /// Offline messaging enabled
        /// </summary>
        public bool OfflineMessagingEnabled { get; set; }

        /// <summary>
        /// SMTP server's host name
        /// </summary>
        public string MailHost { get; set; }

        /// <summary>
        /// SMTP server's connection port
        /// </summary>
        public int MailPort { get; set; }

        /// <summary>
        /// SMTP server requires TLS to be disabled 
        /// </summary>
        public bool IgnoreTLS { get; set; }

        /// <summary>
        /// Connection pooling has been enabled
        /// </summary>
        public bool Pool { get; set; }

        /// <summary>
        /// Username of the account used to send emails via the SMTP server
        /// </summary>
        public string MailUsername { get; set; }

        /// <summary>
        /// Password of the account used to send emails via the SMTP server
        /// </summary>
        public string MailPassword { get; set; }

        /// <summary>
        /// Email address to send test email to, used to test the SMTP configuration
        /// </summary>
        public string TestEmailRecipient { get; set; }

        /// <summary>
        /// Email address of the account used to send emails via the SMTP server
        /// </summary>
        public string MailFromAddress { get; set; }

        /// <summary>
        /// Server Discoverable has been enabled
        /// </summary>
        public bool IsServerDiscoverable { get; set; }

        /// <summary>
        /// Discoverable server name
        /// </summary>
        public string ServerDiscoverableName { get; set; }

        /// <summary>
        /// Discoverable server port
        /// </summary>
        public int? ServerDiscoverablePort { get; set; }

        /// <summary>
        /// Flag that indicates whether APIKeys are enabled.
        /// </summary>
        public bool? ApiKeysEnabled { get; set; }

        /// <summary>
        /// Flag indicating whether the Expert Estimation APIv2 is enabled
        /// </summary>
        public bool ApiEnabled { get; set; }
    }
}
