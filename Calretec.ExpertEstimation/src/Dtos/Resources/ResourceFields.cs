/*
 * Bit flags naming the fields of a resource, so that any set of fields fits in one int value. Each
 * member other than None takes one distinct bit, from 1 << 0 up to 1 << 23, and members combine
 * with |; for example, Name | Code is 1 | 4 = 5. Attributes on each member give a display label,
 * the editions it belongs to, and markers such as SupportsReplace, Required and
 * ExcludeFromSpecialPaste.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.FeatureToggling;

namespace Calretec.ExpertEstimation.Dtos.Resources
{
    /// <summary>
    /// With [Flags], ToString lists the names in a combined value, so 5 prints as "Name, Code".
    /// DataContract with EnumMember serializes members by name, so renaming a member changes the
    /// serialized form.
    /// </summary>
    [Flags]
    [DataContract]
    public enum ResourceFields
    {
        /// <summary>
        /// None is 0, the empty set of fields and the default value of the enum.
        /// </summary>
        [EnumMember]
        [SupportedInEditions(Editions.All)]
        None = 0,
        /// <summary>
        /// Name and FolderPath are the only members of this enum marked Required.
        /// </summary>
        [EnumMember]
        [SupportedInEditions(Editions.All)]
        [SupportsReplace]
        [Required]
        Name = (1 << 0),
        [EnumMember]
        [SupportedInEditions(Editions.All)]
        [SupportsReplace]
        Description = (1 << 1),
        [EnumMember]
        [SupportedInEditions(Editions.All)]
        [SupportsReplace]
        Code = (1 << 2),
        /// <summary>
        /// The shift is split over two lines, but the value is still 1 &lt;&lt; 3, which is 8.
        /// </summary>
        [EnumMember]
        [SupportedInEditions(Editions.All)]
        [SupportsReplace]
        Unit = (1 << 
            3),
        /// <summary>
        /// A Description attribute gives a spaced display label such as "Base Rate"; members
        /// without one, such as State, have no label here.
        /// </summary>
        [EnumMember]
        [Description("Base Rate")]
        [SupportedInEditions(Editions.All)]
        BaseRate = (1 << 4),
        /// <summary>
        /// The members marked ExcludeFromSpecialPaste are ResourceType, FolderId,
        /// ResourceTemplateId, UserColumnValues and UnitsPerUnit.
        /// </summary>
        [EnumMember]
        [Description("Resource Type")]
        [SupportedInEditions(Editions.All)]
        [ExcludeFromSpecialPaste]
        ResourceType = (1 << 5),
        /// <summary>
        /// The escaped backslash makes the label read Type\Category.
        /// </summary>
        [EnumMember]
        [Description("Type\\Category")]
        [SupportedInEditions(Editions.All)]
        [Required]
        FolderPath = (1 << 6),
        [EnumMember]
        [SupportedInEditions(Editions.All)]
        State = (1 << 7),
        [EnumMember]
        [Description("Subcontractor/Supplier")]
        [SupportedInEditions(Editions.All)]
        [SupportsReplace]
        Supplier = (1 << 8),
        [EnumMember]
        [Description("Applied Factor")]
        [SupportedInEditions(Editions.All)]
        AppliedFactor = (1 << 9),
        [EnumMember]
        [Description("Tax Impost")]
        [SupportedInEditions(Editions.All)]
        TaxImpost = (1 << 10),
        [EnumMember]
        [Description("Base Quantity")]
        [SupportedInEditions(Editions.All)]
        BaseQuantity = (1 << 11),
        /// <summary>
        /// SellRate and UnitsPerDay are the only members tagged for the Genesis edition; every
        /// other member is tagged Editions.All.
        /// </summary>
        [EnumMember]
        [Description("Sell Rate")]
        [SupportedInEditions(Editions.Genesis)]
        SellRate = (1 << 12),
        [EnumMember]
        [Description("Units Per Day")]
        [SupportedInEditions(Editions.Genesis)]
        UnitsPerDay = (1 << 13),
        [EnumMember]
        [Description("Category Folder")]
        [SupportedInEditions(Editions.All)]
        [ExcludeFromSpecialPaste]
        FolderId = (1 << 14),
        [EnumMember]
        [Description("Rate Adjustment")]
        [SupportedInEditions(Editions.All)]
        RateAdjustment = (1 << 15),
        [EnumMember]
        [Description("Currency")]
        [SupportedInEditions(Editions.All)]
        CurrencyCode = (1 << 16),
        [EnumMember]
        [Description("Resource Calculation")]
        [SupportedInEditions(Editions.All)]
        [ExcludeFromSpecialPaste]
        ResourceTemplateId = (1 << 17),
        [EnumMember]
        [Description("Automatic Formula")]
        [SupportedInEditions(Editions.All)]
        [SupportsReplace]
        AutomaticFormula = (1 << 18),
        [EnumMember]
        [Description("Duration Type")]
        [SupportedInEditions(Editions.All)]
        DurationType = (1 << 19),
        [EnumMember]
        [Description("Duration")]
        [SupportedInEditions(Editions.All)]
        Duration = (1 << 20),
        [EnumMember]
        [Description("User Column Values")]
        [SupportedInEditions(Editions.All)]
        [ExcludeFromSpecialPaste]
        UserColumnValues = (1 << 21),
        [EnumMember]
        [Description("Units Per Unit")]
        [SupportedInEditions(Editions.All)]
        [ExcludeFromSpecialPaste]
        UnitsPerUnit = (1 << 22),
        
        /// <summary>
        /// The highest bit in use is 1 &lt;&lt; 23 (8388608). The underlying type is int, so new
        /// members can take shifts up to 1 &lt;&lt; 30 before reaching the sign bit. Synonyms gives
        /// an alternative name for this field.
        /// </summary>
        [EnumMember]
        [Description("Carbon Emission Profiles")]
        [SupportedInEditions(Editions.All)]
        [Synonyms("Carbon Profiles")]
        CarbonProfileAllocations = (1 << 23),
        
    }
}
