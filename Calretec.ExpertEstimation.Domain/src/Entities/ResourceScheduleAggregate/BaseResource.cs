/*
 * Holds a priced base resource in a resource schedule (rates, factors, tax, supplier, currency,
 * units per day, unit conversions, carbon allocations and links to spreadsheet cells, quote
 * comparisons and resource templates) and controls every change to those values. Each public
 * setter first returns false when the value is unchanged, then enforces its guards by throwing
 * ExpertEstimationException, then delegates to a private Internal method. The Internal method
 * stores the value and raises a domain fact carrying the old value; the public method then raises
 * one shard-changed notification. Quote updates call several Internal methods in a row and skip
 * the public guards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Dtos.ProjectAttachments;
using Calretec.ExpertEstimation.Dtos.ProjectManagement;
using Calretec.ExpertEstimation.Domain.Checks.ResourceTemplates;
using Calretec.ExpertEstimation.Domain.Facts;
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Validation;
using Calretec.ExpertEstimation.WebServices.Resource;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate
{
	/// <summary>
	/// Protobuf serialization goes through BaseResourceSurrogate rather than this class's own
	/// members.
	/// </summary>
	[ProtoContract(Surrogate = typeof(BaseResourceSurrogate))]
	public class BaseResource : Resource, IUpdatableBaseResource
	{
		/// <summary>
		/// Backing list for UnitsPerUnit; it is only changed through the add, remove, clear and
		/// update methods below, so each change raises its matching domain fact.
		/// </summary>
		private readonly List<IResourceUnitPerUnit> _unitsPerUnit;

        /// <summary>
        /// Parameterless constructor: only the unit list and the user column dictionary are
        /// initialised, so rates and factors keep their default of zero.
        /// </summary>
        public BaseResource()
        {
            _unitsPerUnit = new List<IResourceUnitPerUnit>();
            UserColumnValues = new Dictionary<Guid, string>();
        }

        /// <summary>
        /// Sets the defaults a new resource starts with: factor 1, one unit per day and a Confirmed
        /// state.
        /// </summary>
        public BaseResource(string name, ResourceType resourceType, Guid folderId, string currencyCode, ProjectSource projectSource, Dictionary<Guid, string> userColumnValues)
            : base(name, resourceType, folderId, projectSource, userColumnValues)
        {
            AppliedFactor = 1.0m;
            State = ResourceState.Confirmed;
            UnitsPerDay = 1.0m;
            CurrencyCode = currencyCode;
            _unitsPerUnit = new List<IResourceUnitPerUnit>();
        }

        /// <summary>
        /// Chains to the constructor above and then overwrites its defaults, so a resource built
        /// here starts Unplugged unless a state is passed. With only the required arguments,
        /// AppliedFactor stays 1 and UnitsPerDay stays 1.
        /// </summary>
        public BaseResource(string name, ResourceType resourceType, Guid folderId, string description, string unit, decimal baseRate, string currencyCode, ProjectSource projectSource, Dictionary<Guid, string> userColumnValues,
            decimal unitsPerDay = 1.0m, ResourceState state = ResourceState.Unplugged, string supplier = null, decimal rateAdjustment = 0m, decimal taxImpost = 0m, decimal appliedFactor = 1m, bool isQuotedRate = false,
            ExcelCellIdentifier baseRateExcelCellIdentifier = null, ExcelCellIdentifier sellRateExcelCellIdentifier = null)
            : this(name, resourceType, folderId, currencyCode, projectSource, userColumnValues)
        {
            Description = description;
            Unit = unit;
            BaseRate = baseRate;
            UnitsPerDay = unitsPerDay;
            State = state;
            Supplier = supplier;
            IsQuotedRate = isQuotedRate;
            AppliedFactor = appliedFactor;
            TaxImpost = taxImpost;
            RateAdjustment = rateAdjustment;
            BaseRateExcelCellIdentifier = baseRateExcelCellIdentifier;
            SellRateExcelCellIdentifier = sellRateExcelCellIdentifier;
        }

        /// <summary>
        /// Same as the JSON constructor, plus a known Id, for rebuilding an existing resource.
        /// </summary>
        public BaseResource(Guid id, string name, ResourceType resourceType, Guid folderId, string description, string code, string unit, ResourceState state, decimal baseRate, decimal? sellRate,
            decimal rateAdjustment, decimal taxImpost, decimal appliedFactor, string supplier, decimal? unitsPerDay, Guid? quoteComparisonId, bool isQuotedRate, string currencyCode, Guid? resourceTemplateId,
            IEnumerable<IResourceUnitPerUnit> unitsPerUnit, string automaticFormula, ExcelCellIdentifier baseRateExcelCellIdentifier, ExcelCellIdentifier sellRateExcelCellIdentifier, ProjectSource projectSource,
            Dictionary<Guid, string> userColumnValues, ICarbonProfileAllocation[] carbonProfileAllocations)
            : this(name, resourceType, folderId, description, code, unit, state, baseRate, sellRate, rateAdjustment, taxImpost, appliedFactor, supplier, unitsPerDay, quoteComparisonId, isQuotedRate, currencyCode,
                resourceTemplateId, unitsPerUnit, automaticFormula, baseRateExcelCellIdentifier, sellRateExcelCellIdentifier, projectSource, userColumnValues, carbonProfileAllocations)
        {
            Id = id;
        }

        /// <summary>
        /// Used when reading JSON; no setter guards or domain facts run here, so stored values are
        /// accepted as they are.
        /// </summary>
        [JsonConstructor]
        public BaseResource(string name, ResourceType resourceType, Guid folderId, string description, string code, string unit, ResourceState state, decimal baseRate, decimal? sellRate,
            decimal rateAdjustment, decimal taxImpost, decimal appliedFactor, string supplier, decimal? unitsPerDay, Guid? quoteComparisonId, bool isQuotedRate, string currencyCode, Guid? resourceTemplateId,
            IEnumerable<IResourceUnitPerUnit> unitsPerUnit, string automaticFormula, ExcelCellIdentifier baseRateExcelCellIdentifier, ExcelCellIdentifier sellRateExcelCellIdentifier, ProjectSource projectSource,
            Dictionary<Guid, string> userColumnValues, ICarbonProfileAllocation[] carbonProfileAllocations)
            : base(name, resourceType, folderId, description, unit, state, automaticFormula, projectSource, userColumnValues)
        {
            Code = code;
            BaseRate = baseRate;
            SellRate = sellRate;
            RateAdjustment = rateAdjustment;
            TaxImpost = taxImpost;
            AppliedFactor = appliedFactor;
            Supplier = supplier;
            // A missing units-per-day value falls back to 1, so a null read from storage becomes
            // 1.0 rather than zero.
            UnitsPerDay = unitsPerDay ?? 1.0m;
            QuoteComparisonId = quoteComparisonId;
            IsQuotedRate = isQuotedRate;
            CurrencyCode = currencyCode;
            ResourceTemplateId = resourceTemplateId;
            // ToList copies the incoming sequence, so later changes to the caller's collection do
            // not reach this resource, and a null becomes an empty list.
            _unitsPerUnit = unitsPerUnit == null ? new List<IResourceUnitPerUnit>() : unitsPerUnit.ToList();
            BaseRateExcelCellIdentifier = baseRateExcelCellIdentifier;
            SellRateExcelCellIdentifier = sellRateExcelCellIdentifier;
            // This assignment runs after the property initializer, so passing null here replaces
            // the empty array default with null.
            CarbonProfileAllocations = carbonProfileAllocations;
        }

		/// <summary>
		/// The short JsonProperty names are the keys in the serialized JSON; renaming them changes
		/// the keys that stored data is read by.
		/// </summary>
		[Number(true), JsonProperty("BR")]
		public decimal BaseRate { get; protected set; }
		
		[Number(true), JsonProperty("SR")]
		public decimal? SellRate { get; protected set; }

		[Number(true), JsonProperty("RA")]
		public decimal RateAdjustment { get; protected set; }

		[JsonProperty("TI")]
		public decimal TaxImpost { get; protected set; }

		[Number(true), JsonProperty("AP")]
		public decimal AppliedFactor { get; protected set; }

		[JsonProperty("S")]
		public string Supplier { get; protected set; }

		[Number(true), JsonProperty("UPD")]
		public decimal UnitsPerDay { get; protected set; }

		/// <summary>
		/// Returns a new array on each call, so callers cannot change the backing list through this
		/// property.
		/// </summary>
		public IEnumerable<IResourceUnitPerUnit> UnitsPerUnit => _unitsPerUnit.ToArray();

		[JsonProperty("QCID")]
		public Guid? QuoteComparisonId { get; protected set; }

		[JsonProperty("IQR")]
		public bool IsQuotedRate { get; protected set; }

		[JsonProperty("CC")]
		public string CurrencyCode { get; protected set; }

		[JsonProperty("RTID")]
		public Guid? ResourceTemplateId { get; protected set; }

		/// <summary>
		/// Starts as an empty array for constructors that do not assign it.
		/// </summary>
		[JsonProperty("CPA")]
		public ICarbonProfileAllocation[] CarbonProfileAllocations { get; protected set; } = Array.Empty<ICarbonProfileAllocation>();

        [JsonProperty("BRCEI")]
        public ExcelCellIdentifier BaseRateExcelCellIdentifier { get; protected set; }

        [JsonProperty("SRCEI")]
        public ExcelCellIdentifier SellRateExcelCellIdentifier { get; protected set; }

        /// <summary>
        /// Entry point for a value pulled from a linked spreadsheet cell. Unlike SetBaseRate it
        /// does not reject a resource whose base rate is linked, since the link is the source of
        /// the value, but it still refuses a quoted rate. It returns nothing, and a change raises
        /// one shard-changed notification.
        /// </summary>
        public void SetBaseRateFromExcelValue(Guid projectId, decimal baseRate)
        {
            if (baseRate == BaseRate)
            {
                return;
            }

            if (IsQuotedRate)
            {
                throw new ExpertEstimationException("Cannot adjust Base Rate field for {0} as this resource is used in a Quote Comparison".FormatWith(Name));
            }

            if (SetBaseRateInternal(projectId, baseRate))
            {
                RaiseShardChanged();
            }
        }

        public void SetSellRateFromExcelValue(Guid projectId, decimal sellRate)
        {
            // SellRate is nullable, so when no sell rate is stored any incoming value counts as a
            // change and is applied.
            if (sellRate == SellRate)
            {
                return;
            }

            if (SetSellRateInternal(projectId, sellRate))
            {
                RaiseShardChanged();
            }
        }

        /// <summary>
        /// Sets the quoted flag directly with no guards; the change raises
        /// BaseResourceIsQuotedRateChanged and then a shard change.
        /// </summary>
        public bool SetIsQuotedRate(Guid projectId, bool isQuotedRate)
        {
            var changed = SetIsQuotedRateInternal(projectId, isQuotedRate);

            if (changed)
                RaiseShardChanged();

            return changed;
        }
        
        /// <summary>
        /// A manual base-rate edit: an unchanged value returns false before any guard runs, so
        /// sending the current value never throws, even for a quoted or linked resource.
        /// </summary>
        public bool SetBaseRate(Guid projectId, decimal baseRate)
        {
            if (baseRate == BaseRate)
                return false;

            if (IsQuotedRate)
            {
                throw new ExpertEstimationException("Cannot adjust Base Rate field for {0} as this resource is used in a Quote Comparison".FormatWith(Name));
            }

            // A base rate linked to a spreadsheet cell can only change through
            // SetBaseRateFromExcelValue.
            if (BaseRateExcelCellIdentifier != null)
            {
                throw new ExpertEstimationException(
                    "Cannot adjust Base Rate field for {0} as this the field linked to a spreadsheet value"
                        .FormatWith(Name));
            }
            
            var changed = SetBaseRateInternal(projectId, baseRate);

            if (changed)
                RaiseShardChanged();

            return changed;
        }

        public bool SetSupplier(Guid projectId, string supplier)
        {
            var changed = SetSupplierInternal(projectId, supplier);

            if (changed)
                RaiseShardChanged();

            return changed;
        }

        /// <summary>
        /// There is no unchanged-value test before the link guard, so any call on a sell rate
        /// linked to a cell throws, even one that sends the current value. Passing null clears the
        /// sell rate.
        /// </summary>
        public bool SetSellRate(Guid projectId, decimal? sellRate)
        {
            if (SellRateExcelCellIdentifier != null)
            {
                throw new ExpertEstimationException(
                    "Cannot adjust Sell Rate field for {0} as this the field linked to a spreadsheet value"
                        .FormatWith(Name));
            }

            var changed = SetSellRateInternal(projectId, sellRate);

            if (changed)
                RaiseShardChanged();

            return changed;
        }

        /// <summary>
        /// The same order as SetBaseRate: unchanged returns false first, then a quoted rate throws.
        /// </summary>
        public bool SetAppliedFactor(Guid projectId, decimal appliedFactor)
        {
            if (appliedFactor == AppliedFactor)
                return false;

            if (IsQuotedRate)
                throw new ExpertEstimationException("Cannot adjust Applied Factor field for {0} as this resource is used in a Quote Comparison".FormatWith(Name));

            var changed = SetAppliedFactorInternal(projectId, appliedFactor);

            if (changed)
                RaiseShardChanged();

            return changed;
        }

        public bool SetRateAdjustment(Guid projectId, decimal rateAdjustment)
        {
            if (rateAdjustment == RateAdjustment)
            {
                return false;
            }

            if (IsQuotedRate)
            {
                throw new ExpertEstimationException(
                    "Cannot adjust Rate Adjustment field for {0} as this resource is used in a Quote Comparison".FormatWith(Name));
            }

            var changed = SetRateAdjustmentInternal(projectId, rateAdjustment);

            if (changed)
                RaiseShardChanged();

            return changed;
        }

        public bool SetTaxImpost(Guid projectId, decimal taxImpost)
        {
            if (taxImpost == TaxImpost)
            {
                return false;
            }

            if (IsQuotedRate)
            {
                throw new ExpertEstimationException(
                    "Cannot adjust Tax Impost field for {0} as this resource is used in a Quote Comparison".FormatWith(Name));
            }

            var changed = SetTaxImpostInternal(projectId, taxImpost);

            if (changed)
                RaiseShardChanged();

            return changed;
        }

        /// <summary>
        /// Overrides the base class setter. An unchanged state returns false before the quote guard
        /// runs. Only Confirmed, Unplugged and Plugged are accepted; any other state returns false
        /// without throwing and without changing anything.
        /// </summary>
        public override bool SetState(Guid projectId, ResourceState state)
        {
            if (State == state)
            {
                return false;
            }

            if (IsQuotedRate)
            {
                throw new ExpertEstimationException(
                    "Cannot adjust State field for {0} as this resource is used in a Quote Comparison".FormatWith(Name));
            }

            if (state != ResourceState.Confirmed && state != ResourceState.Unplugged && state != ResourceState.Plugged)
                return false;

            var changed = SetStateInternal(projectId, state);
            if (changed)
            {
                RaiseShardChanged();
            }

            return changed;
        }

        /// <summary>
        /// Links or unlinks a resource template. A resource tied to a quote comparison cannot take
        /// one, which matches SetQuoteComparisonId refusing a resource that already has a template.
        /// </summary>
        public bool SetTemplateId(Guid projectId, Guid? templateId)
        {
            if (templateId == ResourceTemplateId)
            {
                return false;
            }

            if (QuoteComparisonId != null)
            {
                throw new ExpertEstimationException("Can't set resource template if the resource is used in a quotation comparison.");
            }

            var oldTemplateId = ResourceTemplateId;

            // Existence is only checked when a template is being set; passing null clears the link
            // without any lookup.
            if (templateId.HasValue)
            {
                var check = new TemplateIdExistsCheck(projectId, templateId.Value);
                // DomainChecks.Check fills in check.Exists, which is read right after, so the
                // check has to run before the test below.
                DomainChecks.Check(check);

                if (!check.Exists)
                {
                    throw new ExpertEstimationException("Cannot set Resource Template for {0} as the Resource Template could not be found.".FormatWith(Name));
                }
            }

            ResourceTemplateId = templateId;
            RaiseShardChanged();
            // The fact carries the previous template id, which may be null when a template is set
            // for the first time.
            DomainFacts.Raise(new ResourceTemplateIdChanged(projectId, this, oldTemplateId));

            return true;
        }

        public bool SetCurrencyCode(Guid projectId, string currencyCode)
        {
            Guard.AgainstNullOrEmpty(currencyCode, nameof(currencyCode));

            var changed = SetCurrencyCodeInternal(projectId, currencyCode);

            if (changed)
                RaiseShardChanged();

            return changed;
        }

        public void ClearResourceUnitPerUnit(Guid projectId)
        {
            // ToArray takes a snapshot first, because RemoveResourceUnitPerUnit changes
            // _unitsPerUnit while the entries are being walked. Each removal raises its own fact
            // and shard change, so clearing three entries raises three of each.
            _unitsPerUnit.ToArray().ForEach(i => RemoveResourceUnitPerUnit(projectId, i.Id));
        }

        /// <summary>
        /// A blank or whitespace unit name is ignored and returns null instead of throwing. The new
        /// entry always gets a fresh Guid, and that id is returned so callers can remove it later.
        /// </summary>
        public Guid? AddResourceUnitPerUnit(Guid projectId, string unitName, decimal unitMultiplier, string comment)
        {
            if (string.IsNullOrWhiteSpace(unitName))
                return null;

            var u = new ResourceUnitPerUnit(Guid.NewGuid(), unitName, unitMultiplier, comment);

            _unitsPerUnit.Add(u);
            RaiseShardChanged();

            DomainFacts.Raise(new BaseResourceUnitPerUnitAdded(projectId, this, u.Id));
            return u.Id;
        }

        public bool RemoveResourceUnitPerUnit(Guid projectId, Guid unitId)
        {
            // An unknown id returns false without raising anything.
            if (UnitsPerUnit.All(u => u.Id != unitId))
                return false;

            _unitsPerUnit.Remove(u => u.Id == unitId);
            RaiseShardChanged();

            DomainFacts.Raise(new BaseResourceUnitPerUnitRemoved(projectId, this, unitId));

            return true;
        }

        /// <summary>
        /// The unchanged test comes before the range test. For example, 2.5 is stored and raises
        /// ResourceUnitsPerDayChanged, while 0 or -1 throws.
        /// </summary>
        public bool SetUnitsPerDay(Guid projectId, decimal unitsPerDay)
        {
            if (UnitsPerDay == unitsPerDay)
            {
                return false;
            }

            if (unitsPerDay <= 0)
            {
                throw new ExpertEstimationException("Units per day must be greater than zero");
            }

            UnitsPerDay = unitsPerDay;
            RaiseShardChanged();

            DomainFacts.Raise(new ResourceUnitsPerDayChanged(projectId, this));
            return true;
        }

        /// <summary>
        /// The quote guard runs before the unchanged test, so any call on a quoted resource throws,
        /// even one that sends the current identifier. Passing null removes the link.
        /// </summary>
        public bool SetBaseRateExcelCellIdentifier(Guid projectId, ExcelCellIdentifier identifier)
        {
            if (QuoteComparisonId != null)
            {
                throw new ExpertEstimationException("Can't link a resource that is quoted.");
            }

            if (identifier == BaseRateExcelCellIdentifier)
            {
                return false;
            }

            BaseRateExcelCellIdentifier = identifier;
            RaiseShardChanged();

            DomainFacts.Raise(new ResourceBaseRateLinkedToNamedCellChanged(projectId, this));
            return true;
        }

        /// <summary>
        /// Unlike the base-rate link, the sell-rate link is not refused for a quoted resource.
        /// </summary>
        public bool SetSellRateExcelCellIdentifier(Guid projectId, ExcelCellIdentifier identifier)
        {
            if (identifier == SellRateExcelCellIdentifier)
            {
                return false;
            }

            SellRateExcelCellIdentifier = identifier;
            RaiseShardChanged();

            DomainFacts.Raise(new ResourceSellRateLinkedToNamedCellChanged(projectId, this));
            return true;
        }

        /// <summary>
        /// The two guards run before the unchanged test, so they also apply when clearing the
        /// comparison id or sending the same id. This keeps quoting apart from base-rate links and
        /// templates.
        /// </summary>
        public bool SetQuoteComparisonId(Guid projectId, Guid? quoteComparisonId, bool selectedQuoterIsOriginalValues = false)
        {
            if (BaseRateExcelCellIdentifier != null)
            {
                throw new ExpertEstimationException("Can't quote a resource that is linked to a named cell.");
            }

            if(ResourceTemplateId != null)
            {
                throw new ExpertEstimationException("Can't quote a resource that has resource template set.");
            }

            // On a change, IsQuotedRate is recomputed inside the Internal call and its own fact is
            // raised before ResourceUsedInQuoteChanged.
            if (!SetQuoteComparisonIdInternal(projectId, quoteComparisonId, selectedQuoterIsOriginalValues))
                return false;

            RaiseShardChanged();
            DomainFacts.Raise(new ResourceUsedInQuoteChanged(projectId, this));

            return true;
        }

        /// <summary>
        /// Applies a chosen quote's values without the public guards (quoted flag, cell link),
        /// because those guards would otherwise block updating an already quoted resource. The |=
        /// operator does not short-circuit, so every Internal setter runs and raises its own fact
        /// even after one reports a change. The quoted flag is set last, after the other fields.
        /// </summary>
        public void UpdateCostFieldsFromQuote(Guid projectId, decimal quotersRate, string currencyCode, decimal factor, decimal taxImpost, bool isQuotedRate, decimal rateAdjustment, string supplier, ResourceState state)
        {
            var changed = false;

            changed |= SetBaseRateInternal(projectId, quotersRate);
            changed |= SetCurrencyCodeInternal(projectId, currencyCode);
            changed |= SetAppliedFactorInternal(projectId, factor);
            changed |= SetTaxImpostInternal(projectId, taxImpost);
            changed |= SetRateAdjustmentInternal(projectId, rateAdjustment);
            changed |= SetSupplierInternal(projectId, supplier);
            changed |= SetStateInternal(projectId, state);
            changed |= SetIsQuotedRateInternal(projectId, isQuotedRate);

            // At most one shard-changed notification is raised for the whole batch, however many
            // fields changed.
            if (changed)
                RaiseShardChanged();
        }

        /// <summary>
        /// The Internal setters have no guards; the old value is captured before the assignment so
        /// the raised fact can report both values.
        /// </summary>
        private bool SetBaseRateInternal(Guid projectId, decimal baseRate)
        {
            if (baseRate == BaseRate)
                return false;

            var oldValue = BaseRate;
            BaseRate = baseRate;

            DomainFacts.Raise(new BaseResourceBaseRateUpdated(projectId, this, oldValue));

            return true;
        }

        private bool SetSellRateInternal(Guid projectId, decimal? sellRate)
        {
            if (sellRate == SellRate)
                return false;

            var oldValue = SellRate;
            SellRate = sellRate;

            DomainFacts.Raise(new BaseResourceSellRateChanged(projectId, this, oldValue));

            return true;
        }

        private bool SetAppliedFactorInternal(Guid projectId, decimal appliedFactor)
        {
            if (appliedFactor == AppliedFactor)
                return false;

            var oldValue = AppliedFactor;
            AppliedFactor = appliedFactor;

            DomainFacts.Raise(new BaseResourceAppliedFactorChanged(projectId, this, oldValue));

            return true;
        }

        /// <summary>
        /// The quoted flag is on only when a comparison id is set and the selected quoter is not
        /// the original values. For example, an id with the flag false gives true, an id with the
        /// flag true gives false, and null gives false. The result of the flag update is ignored,
        /// so the return value reflects only the id change.
        /// </summary>
        private bool SetQuoteComparisonIdInternal(Guid projectId, Guid? comparisonId, bool selectedQuoterIsOriginalValues)
        {
            if (QuoteComparisonId == comparisonId)
                return false;

            QuoteComparisonId = comparisonId;

            SetIsQuotedRateInternal(projectId, QuoteComparisonId != null && !selectedQuoterIsOriginalValues);

            return true;
        }

        private bool SetTaxImpostInternal(Guid projectId, decimal taxImpost)
        {
            if (taxImpost == TaxImpost)
                return false;

            var oldValue = TaxImpost;
            TaxImpost = taxImpost;

            DomainFacts.Raise(new BaseResourceTaxImpostChanged(projectId, this, oldValue));

            return true;
        }

        private bool SetRateAdjustmentInternal(Guid projectId, decimal rateAdjustment)
        {
            if (rateAdjustment == RateAdjustment)
                return false;

            var oldValue = RateAdjustment;
            RateAdjustment = rateAdjustment;

            DomainFacts.Raise(new BaseResourceRateAdjustmentChanged(projectId, this, oldValue));

            return true;
        }

        /// <summary>
        /// Shared by SetState and quote updates; the quote path can store any ResourceState,
        /// because the allowed-state filter lives only in SetState.
        /// </summary>
        private bool SetStateInternal(Guid projectId, ResourceState state)
        {
            if (State == state)
                return false;

            var oldValue = State;
            State = state;

            DomainFacts.Raise(new ResourceStateChanged(projectId, this, oldValue));

            return true;
        }

        private bool SetSupplierInternal(Guid projectId, string supplier)
        {
            if (supplier == Supplier)
                return false;

            var oldValue = Supplier;
            Supplier = supplier;

            DomainFacts.Raise(new BaseResourceSupplierChanged(projectId, this, oldValue));

            return true;
        }

        private bool SetCurrencyCodeInternal(Guid projectId, string currencyCode)
        {
            // This is an ordinal string comparison, so a code that differs only in letter case
            // counts as a change.
            if (CurrencyCode == currencyCode)
                return false;

            var oldValue = CurrencyCode;
            CurrencyCode = currencyCode;

            DomainFacts.Raise(new BaseResourceCurrencyCodeChanged(projectId, this, oldValue));

            return true;
        }

        private bool SetIsQuotedRateInternal(Guid projectId, bool isQuotedRate)
        {
            if (IsQuotedRate == isQuotedRate)
                return false;

            var oldValue = IsQuotedRate;
            IsQuotedRate = isQuotedRate;

            DomainFacts.Raise(new BaseResourceIsQuotedRateChanged(projectId, this, oldValue));

            return true;
        }

        /// <summary>
        /// Replaces the whole list with entries built from the DTOs, keeping their ids. It always
        /// returns true and always raises the fact and a shard change, even when the contents are
        /// the same. The fact receives an array copy of the new list.
        /// </summary>
        public bool UpdateUnitsPerUnit(Guid projectId, List<UnitPerUnitDto> unitsPerUnit)
		{
			_unitsPerUnit.Clear();
			_unitsPerUnit.AddRange(unitsPerUnit.Select(item => new ResourceUnitPerUnit(item.Id, item.Unit, item.UnitMultiplier, item.Comment)));

			DomainFacts.Raise(new BaseResourceUnitPerUnitsChanged(projectId, this, _unitsPerUnit.ToArray()));

			RaiseShardChanged();
			return true;
		}

        /// <summary>
        /// Always returns true and raises its facts even when the same array is passed. It raises
        /// ShardChanged as a domain fact here instead of calling RaiseShardChanged.
        /// </summary>
        public bool UpdateCarbonProfileAllocations(Guid projectId, ICarbonProfileAllocation[] carbonProfileAllocations)
        {
            var oldValue = CarbonProfileAllocations;
            CarbonProfileAllocations = carbonProfileAllocations;

            DomainFacts.Raise(new BaseResourceCarbonProfileAllocationsChanged(projectId, this, oldValue));
            DomainFacts.Raise(new ShardChanged(this));

            return true;
        }
    }
}
