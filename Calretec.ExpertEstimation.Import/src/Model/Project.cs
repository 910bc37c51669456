/*
 * Assembles an imported project from the rows of the bases file and from collections of activity,
 * comparison, cost code, resource and schedule item records, and also defines the serialisable
 * resource record. VOProject keeps the base rows in one list and exposes each settings interface
 * as a fixed row of that list, so a property reads whichever row its index names. SetBases must
 * run before those properties are read, since it fills the list, copies escalation settings out of
 * rows 0 and 4, and parses the WBS text of row 0 through the injected parser factory. Validate is
 * a separate check that the list holds exactly 12 rows.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Import.Mappers;

namespace Calretec.ExpertEstimation.Import.Model
{
    public class VOProject : IVOProject
    {
        public string OriginalFileName { get; set; }
        /// <summary>
        /// Each settings property reads a fixed row, so with 12 rows Locked and Password come from
        /// row 7 and Risks from row 11; a read throws ArgumentOutOfRangeException when there are
        /// fewer rows than its index needs, and every such read throws before SetBases has run.
        /// </summary>
        public bool Locked => _bases[7].Locked;
        public ITenderInfo TenderInfo => _bases[0];
        public IAuthority Authority => _bases[5];
        public IOpeningNote OpeningNote => _bases[0];
        public ITermsAndConditions TermsAndConditions => _bases[1];
        public IMarginSettings MarginSettings => _bases[3];
        /// <summary>
        /// Convert.ToBoolean on a string gives false for null and accepts only "True" or "False" in
        /// any case; other text, such as "Y", throws FormatException.
        /// </summary>
        public bool ResourceTypeExtensionsEnabled => Convert.ToBoolean(_bases[0].ResExtn);
        public string Delays => _bases[4].Delays;
        public IOverlay Overlay => _bases[4];
        public string ResourceUnitPerUnit => _bases[0].ResUnit;
        public IResourceTypeExtensions ResourceTypeExtensions => _bases[0];
        public IWbs Wbs { get; private set; }
        public IGlobalDefines GlobalDefines => _bases[0];
        public IWorkdays Workdays => _bases[4];
        public IProjectSummary ProjectSummary => _bases[3];
        public IToDos ToDos => _bases[10];
        public IProjectRisks Risks => _bases[11];
        public IProjectPremarginAdjustments PremarginAdjustments => _bases[3];
        public ICashFlowInfo CashFlowInfo => _bases[4];
        public IProjectCurrency ProjectCurrency => _bases[6];
        public IProjectCurrencyConversions CurrencyConversions => _bases[6];
        /// <summary>
        /// Scans every row rather than one, so a PwMode of 2 in any row makes this true, while
        /// AllowReadOnlyAccess below needs some row with exactly 1.
        /// </summary>
        public bool UsesPasswords => _bases.Any(b => b.PwMode != 0);
        public bool AllowReadOnlyAccess => _bases.Any(b => b.PwMode == 1);
        public string Password => _bases[7].Password;
        public Collection<VOActivity> Activities { get; set; }
        public Collection<VOComparison> Comparisons { get; set; }
        public Collection<VOCostCode> CostCodes { get; set; }
        public Collection<VOResource> Resources { get; set; }
        public Collection<VOScheduleItem> ScheduleItems { get; set; }
        public string[] ResourceTypeEscalationDefaults { get; set; }
        public bool EscalationEnabled { get; set; }
        public char EscalationCodeAllocationMode { get; set; }
        public int EscalationAllocationCode { get; set; }

        public VOProject(Func<string, IArrayParser> arrayParser)
        {
            _arrayParser = arrayParser;
            _bases = new List<VOBase>();
            
            Activities = new Collection<VOActivity>();
            Comparisons = new Collection<VOComparison>();
            CostCodes = new Collection<VOCostCode>();
            Resources = new Collection<VOResource>();
            ScheduleItems = new Collection<VOScheduleItem>();
        }

        /// <summary>
        /// Throws ArgumentOutOfRangeException on an empty sequence because row 0 is read straight
        /// after the append; the escalation defaults array is ordered labour, material, plant,
        /// subcontract.
        /// </summary>
        public void SetBases(IEnumerable<VOBase> bases)
        {
            // Appends rather than replaces, so after a second call the row indices still point at
            // the first batch and Validate sees the combined count.
            _bases.AddRange(bases);

            ResourceTypeEscalationDefaults = new[]
            {
                _bases[0].DefaultEscalationLabour,
                _bases[0].DefaultEscalationMaterial,
                _bases[0].DefaultEscalationPlant,
                _bases[0].DefaultEscalationSubcontract,
            };

            EscalationEnabled = _bases[0].CalculateEscalation;
            // Rows 0 to 3 alone are enough here: with four rows the mode falls back to 'N' and the
            // code to 0 instead of indexing row 4.
            EscalationCodeAllocationMode = _bases.Count < 5 ? 'N' : _bases[4].EscalationCodeAllocationMode;
            EscalationAllocationCode = _bases.Count < 5 ? 0 : _bases[4].EscalationAllocationCode;

            // Wbs stays null until this line runs; the parser factory is called with row 0's Wbs
            // text, and any parse or cast failure propagates out of SetBases.
            this.Wbs = new Wbs(_bases[0].Wbs, _arrayParser);
        }

        /// <summary>
        /// Checks only the row count, so it is independent of SetBases, which itself never requires
        /// 12 rows; 11 or 13 rows throw ImportException.
        /// </summary>
        public void Validate()
        {
            if (_bases.Count != 12)
            {
                throw new ImportException("Bases file should have exactly 12 rows");
            }
        }

        /// <summary>
        /// Factory held from construction until SetBases, which hands it to Wbs to turn a text
        /// value into a parser.
        /// </summary>
        private readonly Func<string, IArrayParser> _arrayParser;
        private readonly List<VOBase> _bases;
    }

    /// <summary>
    /// Serialisable resource record in which every member is a DataMember; DbfField gives an
    /// explicit name where it differs from the property name, such as Sort2 for MajorSortCode.
    /// </summary>
    [DbfFile(DbfFile.Resources)]
    [DataContract]
    public class VOResource
    {
        [DataMember] public virtual string ResType { get; set; }
        [DataMember] public virtual string ResName { get; set; }
        [DataMember] public virtual string ResDesc { get; set; }
        [DataMember] public virtual decimal BaseRate { get; set; }
        [DataMember] public virtual decimal SellRate { get; set; }
        [DataMember] public virtual string ResUnit { get; set; }
        [DataMember] public virtual decimal LabUnit { get; set; }
        [DataMember] public virtual decimal GrpLevel { get; set; }
        [DataMember] public virtual string ResCalc { get; set; }
        [DataMember] public virtual decimal ResQty { get; set; }
        [DataMember] public virtual decimal Tax { get; set; }
        [DataMember] public virtual decimal Factor { get; set; }
        [DataMember] public virtual int ResStat { get; set; }
        [DataMember] public virtual int DefDelay { get; set; }
        [DataMember] public virtual string ResSubie { get; set; }
        [DataMember] public virtual DateTime ResDate { get; set; }
        [DataMember] public virtual string XlLink { get; set; }
        [DataMember] public virtual string XlSell { get; set; }
        [DataMember] public virtual string Escalate { get; set; }
        [DataMember] public virtual decimal CarbonCr { get; set; }
        [DataMember] public virtual decimal CarbonDb { get; set; }
        [DataMember] public virtual int ResMode { get; set; }
        [DataMember] public virtual int MandCode { get; set; }
        [DataMember, DbfField("Sort2")] public virtual string MajorSortCode { get; set; }
        [DataMember, DbfField("Sort_Code")] public virtual string MinorSortCode { get; set; }
        [DataMember] public virtual decimal SubType { get; set; }
        [DataMember] public virtual decimal DayFact { get; set; }
        [DataMember] public virtual string Currency { get; set; }
        [DataMember, DbfField("DUR_TYPE")] public string DurationType { get; set; }
        [DataMember, DbfField("GRP_DUR")] public decimal Duration { get; set; }
    }
}
