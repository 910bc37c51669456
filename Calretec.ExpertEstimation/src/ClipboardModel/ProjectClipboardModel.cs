/*
 * Defines the clipboard payload for a whole project: header text, project type and status,
 * sales-tax settings, a creation time, and nested clipboard models for the cost schedules,
 * resource schedule, margins, spread options, global defines and spread groups, plus a separate
 * margin model with its own adjustment list. Both classes use protobuf-net contracts, and each
 * ProtoMember number is the field's wire tag, so renumbering or reusing a tag changes how data
 * already written is read back. The parameterless constructors create the nested models and lists
 * they assign, so those members start non-null.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.Xml.Serialization;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using Calretec.ExpertEstimation.Enums;


namespace Calretec.ExpertEstimation.ClipboardModel
{
    [Serializable]
    [ProtoContract]
    public class ProjectClipboardModel : IAmAClipboardModel
    {
        //Basic Info

        [ProtoMember(1)]
        public ProjectType ProjectType { get; set; }
        
        [ProtoMember(2)]
        public ProjectStatus ProjectStatus { get; set; }
        
        [ProtoMember(3)]
        public string Name { get; set; }
        
        [ProtoMember(4)]
        public string Client { get; set; }    
        
        [ProtoMember(5)]
        public string Description { get; set; }

        [ProtoMember(6)]
        public DirectCostScheduleClipboardModel DirectCostSchedule { get; set; }
        
        [ProtoMember(7)]
        public OverheadCostScheduleClipboardModel OverheadCostSchedule { get; set; }

        [ProtoMember(8)]
        public ResourceScheduleDetailsClipboardModel ResourceScheduleDetails { get; set; }

        [ProtoMember(9)]
        public ProjectMarginClipboardModel ProjectMargin { get; set; }
        
        [ProtoMember(10)]
        public SpreadOptionsClipboardModel SpreadOptions { get; set; }
        
        [ProtoMember(11)]
        public GlobalDefineListClipboardModel GlobalDefines { get; set; }

        [ProtoMember(12)]
        public SpreadGroupListClipboardModel SpreadGroupList { get; set; }

        /// <summary>
        /// IsSalesTaxApplied, SalesTaxRate and SalesTaxName are stored independently; nothing in
        /// this class ties the rate or name to whether tax is applied.
        /// </summary>
        [ProtoMember(13)]
        public bool IsSalesTaxApplied { get; set; }

        [ProtoMember(14)]
        public decimal SalesTaxRate { get; set; }

        [ProtoMember(15)]
        public string SalesTaxName { get; set; }

        [ProtoMember(16)]
        public string TermsAndConditions { get; set; }

        [ProtoMember(17)]
        public string SummaryResource { get; set; }

        /// <summary>
        /// Nullable, so a project with no recorded creation time keeps null rather than a default
        /// DateTimeOffset value.
        /// </summary>
        [ProtoMember(18)]
        public DateTimeOffset? Created { get; set; }

        /// <summary>
        /// Starts every project as ProjectType.Standard and creates each nested schedule and
        /// settings model, so callers can fill them without null checks; Name, Client, Description,
        /// the tax fields and Created keep their type defaults.
        /// </summary>
        public ProjectClipboardModel()
        {
            ProjectType = ProjectType.Standard;
            DirectCostSchedule = new DirectCostScheduleClipboardModel();
            OverheadCostSchedule = new OverheadCostScheduleClipboardModel();
            ResourceScheduleDetails = new ResourceScheduleDetailsClipboardModel();
            ProjectMargin = new ProjectMarginClipboardModel();
            SpreadOptions = new SpreadOptionsClipboardModel();
            SpreadGroupList = new SpreadGroupListClipboardModel();
            GlobalDefines = new GlobalDefineListClipboardModel();
        }
    }
    
    /// <summary>
    /// Margin settings hold three percentages and a fixed margin; only the overall and corporate
    /// margins carry a calculation type, and the provisional-sums percentage and fixed margin have
    /// none here.
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class ProjectMarginClipboardModel : IAmAClipboardModel
    {
        [ProtoMember(1)]
        public decimal OverallMarginPercentage { get; set; }

        [ProtoMember(2)]
        public decimal CorporateMarginPercentage { get; set; }

        [ProtoMember(3)]
        public decimal ProvisionalSumsMarginPercentage { get; set; }
        
        [ProtoMember(4)] 
        public decimal FixedMargin { get; set; }

        [ProtoMember(5)]
        public MarginCalculationType OverallMarginCalculationType { get; set; }

        [ProtoMember(6)]
        public MarginCalculationType CorporateMarginCalculationType { get; set; }

        [ProtoMember(7)]
        public List<PostmarginAdjustmentClipboardModel> PostmarginAdjustments { get; set; }

        /// <summary>
        /// Creates the adjustments list so it is not null after construction; protobuf-net, which
        /// appends to an existing list unless told to overwrite, adds deserialized adjustments to
        /// this empty list.
        /// </summary>
        public ProjectMarginClipboardModel()
        {
            PostmarginAdjustments = new List<PostmarginAdjustmentClipboardModel>();
        }
    }
}
