/*
 * Names the resource properties that a special paste can target. Each member carries
 * serialization, label and edition attributes.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.FeatureToggling;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.Common
{
    [Flags]
    public enum SpecialPasteResourceProperties
    {
        /// <summary>
        /// Synonyms lists extra text forms for this property besides its Description, and the
        /// Description itself is one of them.
        /// </summary>
        [EnumMember] [Synonyms("Resource Type/Category", "Res Type")] [Description("Resource Type/Category")] [SupportedInEditions(Editions.Any)]ResourceFolderPath = 1,
        [EnumMember] [Description("Resource Description")] [SupportedInEditions(Editions.Any)]ResourceDescription = 2,
        [EnumMember] [Description("Resource State")] [SupportedInEditions(Editions.Any)]ResourceState = 3,
        [EnumMember] [Description("Resource Unit")] [SupportedInEditions(Editions.Any)]ResourceUnit = 4,
        /// <summary>
        /// This member also has two synonyms; "Resource Rate" is the one form that differs from the
        /// Description.
        /// </summary>
        [EnumMember] [Synonyms("Resource Base Rate", "Resource Rate")] [Description("Resource Base Rate")] [SupportedInEditions(Editions.Any)]ResourceBaseRate = 5,
        [EnumMember] [Description("Resource Currency Code")] [SupportedInEditions(Editions.Any)]ResourceCurrencyCode = 6,
        [EnumMember] [Description("Resource Subcontractor/Supplier")] [SupportedInEditions(Editions.Any)]ResourceSubcontractorSupplier = 7,
    }
}
