using System;
using System.Collections.Generic;

using Newtonsoft.Json;
using ProtoBuf;
using Calretec.ExpertEstimation.Calculations;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Entities.TakeOffSetAggregate
{
	/// <summary>
	/// The calculation result of a takeOff line.
	/// </summary>
	[ProtoContract(Surrogate = typeof(TakeOffLineCalculationResultSurrogate))]
	public class TakeOffLineCalculationResult : Entity, ITakeOffLineCalculationResult
	{
		/// <summary>
		/// The compiled formula is proto- and JSON-ignored, so a deserialized result has no
		/// formula, and the three flags below hold their stored values until CompiledFormula is set
		/// again.
		/// </summary>
		private IFormula<TakeOffLineCalculationContext> _compiledFormula = null;

		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="TakeOffLineCalculationResult"/> class.
		/// </summary>
		public TakeOffLineCalculationResult()
		{
			// Both dictionaries start empty so a result made with this constructor can be filled
			// without null checks.
			ReferencedDefines = new Dictionary<string, IReferenceDefine>();
			AttributeValues = new Dictionary<string, decimal?>();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="TakeOffLineCalculationResult"/> class.
		/// </summary>
		/// <param name="id">The id.</param>
		/// <param name="lineNumber">The line number.</param>
		/// <param name="total">The total.</param>
		/// <param name="attributeValues">The attributeValues.</param>
		/// <param name="referencedDefines">The referenced defines and their total values.</param>
		/// <param name="isSummationLine">Whether or not the takeOffLine is a summation line.</param>
		/// <param name="lineIsExcludedFromFormulas">Whether or not the takeOffLine total should be included in other line formulas.</param>
		/// <param name="isContributingLine">Whether or not the takeOffLine counts in the takeOff total.</param>
		/// <param name="unit">The measurement unit.</param>
		public TakeOffLineCalculationResult(
			Guid id,
			int lineNumber,
			decimal? total,
			IDictionary<string, decimal?> attributeValues,
			Dictionary<string, IReferenceDefine> referencedDefines,
			bool isSummationLine,
			bool lineIsExcludedFromFormulas,
			bool isContributingLine,
			string unit)
		{
			this.Id = id;
			this.LineNumber = lineNumber;
			this.Total = total;
			// Both dictionaries are kept by reference and may be null if the caller passes null.
			AttributeValues = attributeValues;
			ReferencedDefines = referencedDefines;
			// These flags are taken as given and are not checked against each other; setting
			// CompiledFormula later recomputes all three.
			IsSummationLine = isSummationLine;
			LineIsExcludedFromFormulas = lineIsExcludedFromFormulas;
			IsContributingLine = isContributingLine;
			Unit = unit;
		}
		#endregion Constructors

		#region Properties
		/// <summary>
		/// Gets the line number of the line relative to others in the TakeOff.
		/// </summary>
		/// <value>The line number.</value>
		public int LineNumber { get; set; }

		/// <summary>
		/// Gets the total amount of the takeOffLine.
		/// </summary>
		/// <value>
		/// The total amount.
		/// </value>
		public decimal? Total { get; set; }

		/// <summary>
		/// Gets the attributeValues.
		/// </summary>
		/// <value>
		/// The attributeValues.
		/// </value>
		public IDictionary<string, decimal?> AttributeValues { get; set; }

		/// <summary>
		/// Gets the list of defines referenced by the takeOffLine's formula after the calculation is performed.
		/// </summary>
		/// <value>
		/// The list of referenced defines.
		/// </value>
		public Dictionary<string, IReferenceDefine> ReferencedDefines { get; private set; }

		/// <summary>
		/// Gets or sets a string representing an error with the line's formula.
		/// This is null if there is no error with the formula.
		/// </summary>
		/// <value>
		/// The formula error.
		/// </value>
		[JsonIgnore]
		public string FormulaError { get; set; }

		/// <summary>
		/// Gets or sets the compiled formula.
		/// </summary>
		/// <value>The compiled formula.</value>
		[JsonIgnore]
		[ProtoIgnore]
		public IFormula<TakeOffLineCalculationContext> CompiledFormula
		{
			get
			{
				return this._compiledFormula;
			}

			set
			{
				this._compiledFormula = value;
				// Setting a formula overwrites all three flags together, so values set on them
				// earlier are lost.
				this.IsSummationLine = value != null && value.IsSummationFormula;
				this.LineIsExcludedFromFormulas = value != null && value.ExcludesLineFromOtherFormulas;
				// A null formula makes the line contributing and neither summation nor excluded.
				// Otherwise it contributes only when it is neither, so a summation line cannot
				// count twice in the total.
				this.IsContributingLine = value == null || (!this.IsSummationLine && !this.LineIsExcludedFromFormulas);
			}
		}

		/// <summary>
		/// Gets a value indicating whether this line is a summation line.<para/>
		/// This implies that this line's compiled formula is a summation formula.
		/// </summary>
		/// <value>
		///   <c>true</c> if [is summation line]; otherwise, <c>false</c>.
		/// </value>
		public bool IsSummationLine { get; set; }

		/// <summary>
		/// Gets a value indicating whether this line is excluded from formulas.<para/>
		/// This implies that this line's compiled formula excludes this line from other line formulas.
		/// </summary>
		/// <value>
		///   <c>true</c> if [line is excluded from formulas]; otherwise, <c>false</c>.
		/// </value>
		public bool LineIsExcludedFromFormulas { get; set; }

		/// <summary>
		/// Gets a value indicating whether this line count towards a takeOff's sum total.
		/// When the line formula is a summation formula, or it is excluded from other line formulas,
		/// it should not count towards the takeoff total.
		/// </summary>
		/// <value>
		/// <c>true</c> if [is contributing line]; otherwise, <c>false</c>.
		/// </value>
		public bool IsContributingLine { get; set; }

		/// <summary>
		/// Gets the measurement unit.<para/>
		/// This is null when there is no unit given.
		/// </summary>
		/// <value>
		/// The unit.
		/// </value>
		public string Unit { get; set; }
		#endregion Properties
	}
}
