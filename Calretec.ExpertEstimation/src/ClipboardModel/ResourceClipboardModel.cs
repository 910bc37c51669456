/*
 * Describes one resource for the clipboard: identity, naming, rates, quantities, currency, cost
 * estimate, unit conversions, duration, source project, user-column values and carbon profile
 * allocations. Most members are plain data, but the FolderPath setter passes the path to
 * ResourceFolderHelper and, when the helper accepts it, stores the path the helper returns and
 * overwrites ResourceType with the type it reports; IsGroupResource is then derived from that
 * type. So the order in which ResourceType and FolderPath are assigned decides the type the
 * instance ends with.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Helpers.Resource;

namespace Calretec.ExpertEstimation.ClipboardModel
{
    [Serializable]
    [ProtoContract]
    [DataContract]
    public class ResourceClipboardModel : IHaveUserDefineColumnValues, IAmAClipboardModel
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid Id { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public string Name { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public string Code { get; set; }

        [ProtoMember(4)]
        [DataMember]
        public string Description { get; set; }

        [ProtoMember(5)]
        [DataMember]
        public string AutomaticFormula { get; set; }

        [ProtoMember(6)]
        [DataMember]
        public string Unit { get; set; }

        /// <summary>
        /// The Description attributes hold display captions; serialization still identifies these
        /// fields by tag and member name.
        /// </summary>
        [ProtoMember(7)]
        [DataMember]
        [Description("Rate Last Changed")]
        public DateTimeOffset? RateLastChanged { get; set; }

        [ProtoMember(8)]
        [DataMember]
        [Description("Base Rate")]
        public decimal? BaseRate { get; set; }

        [ProtoMember(9)]
        [DataMember]
        [Description("Sell Rate")]
        public decimal? SellRate { get; set; }

        [ProtoMember(10)]
        [DataMember]
        [Description("Rate Adjustment")]
        public decimal? RateAdjustment { get; set; }

        [ProtoMember(11)]
        [DataMember]
        [Description("Tax Impost")]
        public decimal? TaxImpost { get; set; }

        /// <summary>
        /// Can be overwritten by the FolderPath setter. protobuf-net writes members in tag order,
        /// so on a protobuf round trip tag 12 is read before tag 13 and an accepted folder path has
        /// the final say; DataContractSerializer orders members alphabetically by default, so
        /// FolderPath is read first and this stored value wins.
        /// </summary>
        [ProtoMember(12)]
        [DataMember]
        [MapToResourceField(ResourceFields.ResourceType)]
        [Description("Resource Type")]
        public ResourceType ResourceType { get; set; }

        /// <summary>
        /// Not serialized, being ProtoIgnore with no DataMember; it is recomputed from ResourceType
        /// on every read, so it follows any type change made by the FolderPath setter.
        /// </summary>
        [ProtoIgnore]
        public bool IsGroupResource => ResourceType == ResourceType.Group;

        [ProtoMember(13)]
        [DataMember]
        [MapToResourceField(ResourceFields.FolderPath)]
        [Description("Type\\Category")]
        public string FolderPath
        {
            get { return _folderPath; }
            set
            {
                // The raw value is stored first so a path the helper rejects is still kept as
                // given, with ResourceType untouched.
                _folderPath = value;

                // The third out value is discarded. Only when the helper returns true are the path
                // replaced by the helper's returned value and the type taken from it; what counts
                // as a valid path is decided inside ResourceFolderHelper.
                if (ResourceFolderHelper.IsValidResourceFolderPath(value,
                    out var finalValue,
                    out var resourceType,
                    out _))
                {
                    _folderPath = finalValue;
                    ResourceType = resourceType;
                }
            }
        }

        [ProtoMember(14)]
        [DataMember]
        [Description("Applied Factor")]
        public decimal? AppliedFactor { get; set; }

        [ProtoMember(15)]
        [DataMember]
        public ResourceState State { get; set; }

        [ProtoMember(16)]
        [DataMember]
        public string Supplier { get; set; }

        [ProtoMember(17)]
        [DataMember]
        public decimal? BaseQuantity { get; set; }

        [ProtoMember(18)]
        [DataMember]
        public decimal? UnitsPerDay { get; set; }

        [ProtoMember(19)]
        [DataMember]
        public CostEstimateDetailsClipboardModel CostEstimate { get; set; }

        [ProtoMember(20)]
        [DataMember]
        public Guid FolderId { get; set; }

        [ProtoMember(21)]
        [DataMember]
        public string CurrencyCode { get; set; }

        /// <summary>
        /// Separate from CurrencyCode above; nothing in this class keeps the two currency codes in
        /// step.
        /// </summary>
        [ProtoMember(22)]
        [DataMember]
        public ResourceCurrencyClipboardModel ResourceCurrency { get; set; }

        [ProtoMember(23)]
        [DataMember]
        public string TemplateName { get; set; }

        [ProtoMember(24)]
        [DataMember]
        public List<ResourceUnitPerUnitClipboardModel> UnitsPerUnit { get; set; }

        [ProtoMember(25)]
        [DataMember]
        public DurationPeriodLength DurationType { get; set; }

        [ProtoMember(26)]
        [DataMember]
        public decimal? Duration { get; set; }

        /// <summary>
        /// Not created by the constructor, so it stays null until assigned or deserialized.
        /// </summary>
        [ProtoMember(27)]
        [DataMember]
        public ProjectSourceClipboardModel ProjectSource { get; set; }

        /// <summary>
        /// Keyed by Guid; the constructor starts it empty, and protobuf-net adds payload entries to
        /// that dictionary.
        /// </summary>
        [ProtoMember(28)]
        [DataMember]
        public Dictionary<Guid, string> UserColumnValues { get; set; }

        /// <summary>
        /// Starts as the shared empty array so it is not null after construction; without
        /// OverwriteList protobuf-net merges payload items into the existing array, which here
        /// holds nothing.
        /// </summary>
        [ProtoMember(29)]
        [DataMember]
        public CarbonProfileAllocationClipboardModel[] CarbonProfileAllocations { get; set; }
            = Array.Empty<CarbonProfileAllocationClipboardModel>();

        /// <summary>
        /// Read and written through FolderPath, whose setter decides the stored value.
        /// </summary>
        private string _folderPath;

        /// <summary>
        /// Sets TemplateName to an empty string rather than null and creates the cost estimate,
        /// currency, user-column and units-per-unit members; Id, FolderId and ProjectSource keep
        /// their defaults of Guid.Empty and null.
        /// </summary>
        public ResourceClipboardModel()
        {
            CostEstimate = new CostEstimateDetailsClipboardModel();
            ResourceCurrency = new ResourceCurrencyClipboardModel();
            TemplateName = string.Empty;
            UserColumnValues = new Dictionary<Guid, string>();
            UnitsPerUnit = new List<ResourceUnitPerUnitClipboardModel>();
        }
    }
}
