namespace Calretec.ExpertEstimation.Client.Features.DataRelay
{
    using System.ComponentModel;
    using FeatureToggling;
    using System.Runtime.Serialization;

    /// <summary>
    /// Represents a value which determines what should be evaluated, when using property rankings for Data Relay items, against a given rank.
    /// </summary>
    [System.Flags]
    public enum DataRelayRankingFields
    {
        /// <summary>
        /// No field is ranked.
        /// </summary>
        [EnumMember]
        [SupportedInEditions]
        None = 0,
        
        /// <summary>
        /// The item numbers should be evaluated.
        /// </summary>
        [EnumMember]
        [SupportedInEditions]
        [Description("Item Number")]
        ItemNumber = 1 << 0,
        
        /// <summary>
        /// The descriptions should be evaluated.
        /// </summary>
        [EnumMember]
        [SupportedInEditions]
        [Description("Description")]
        Description = 1 << 1,
        
        /// <summary>
        /// The units should be evaluated.
        /// </summary>
        [EnumMember]
        [SupportedInEditions]
        [Description("Unit")]
        Unit = 1 << 2,

        /// <summary>
        /// The user defined columns should be evaluated.
        /// </summary>
        [EnumMember]
        [SupportedInEditions]
        [Description("User Defined Column")]
        UserDefinedColumn = 1 << 3
    }
}
