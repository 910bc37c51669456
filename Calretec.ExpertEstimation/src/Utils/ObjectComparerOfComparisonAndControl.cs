/*
 * Collects property-by-property differences between a comparison object and a control object. A
 * subclass implements Compare and calls a CompareInternal overload for each property. Each
 * mismatch clears IsEqual, also clears IsEquivalent when strict, and appends one formatted line
 * per side to two parallel builders. The result properties throw ObjectComparerException until
 * some CompareInternal call has run. Nothing resets this state, so reusing an instance accumulates
 * results across comparisons.
 */
using System;
using System.Text;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;


namespace Calretec.ExpertEstimation.Utils
{
	/// <summary>
	/// This class is used to Compare objects to each other. This class makes it easy to log what is different between the two classes.
	/// It is also used by the difference skin to compare the old model to the new model
	/// </summary>
	public abstract class ObjectComparer<TComparisonObject, TControlObject> : IObjectComparer<TComparisonObject, TControlObject>
	{
		public const string NoDifferences = "No differences";
		private readonly StringBuilder _comparisonValues = new StringBuilder();
		private readonly StringBuilder _controlValues = new StringBuilder();
		/// <summary>
		/// Placeholder 0 takes the property name and 1 the value, giving lines such as "Unit: m\n".
		/// The format constructor replaces this default.
		/// </summary>
		private readonly string _format = "{0}: {1}\n";
		private bool _isEqual = true;
		/// <summary>
		/// Only strict mismatches clear this, so a non-strict difference leaves the objects
		/// equivalent but not equal.
		/// </summary>
		private bool _isEquivalent = true;
		private bool _comparisonPerformed;

		protected ObjectComparer()
		{
		}

		protected ObjectComparer(string format)
		{
			_format = format;
		}

		public string ComparisonValues => VerifiedComparison(_comparisonValues);

		public string ControlValues => VerifiedComparison(_controlValues);

		public bool IsEqual => VerifiedState(_isEqual);

		public bool IsEquivalent => VerifiedState(_isEquivalent);

		public abstract void Compare(TComparisonObject comparison, TControlObject control);

		private void Append(string property, string comparison, string control)
		{
			_comparisonValues.AppendFormat(_format, property, NormalizeValue(comparison));
			_controlValues.AppendFormat(_format, property, NormalizeValue(control));
		}

		protected void CompareInternal(string property, bool isEqual, string comparison, string control, bool strict)
		{
			// This is set before the equality check, so comparing only equal properties still
			// unlocks the results, which then read NoDifferences.
			_comparisonPerformed = true;
			if (isEqual)
			{
				return;
			}

			_isEqual = false;
			if (strict)
			{
				_isEquivalent = false;
			}
			Append(property, comparison, control);
		}

		protected void CompareInternal(string property, string comparison, string control, bool strict = true)
		{
			// Null and empty strings count as equal, and case is ignored under the current
			// culture.
			var isEqual = StringComparer.CurrentCultureIgnoreCase.Equals(comparison ?? string.Empty, control ?? string.Empty);
			CompareInternal(property, isEqual, comparison, control, strict);
		}

		protected void CompareInternal(string property, decimal? comparison, decimal? control, bool strict = true)
		{
			var isEqual = comparison == control;
			// decimal == compares values, so 1.0 and 1.00 are equal, and a null value prints as an
			// empty string.
			CompareInternal(property, isEqual, comparison.ToString(), control.ToString(), strict);
		}

		protected void CompareInternal(string property, Enum comparison, Enum control, bool strict = true)
		{
			var isEqual = comparison.Equals(control);
			CompareInternal(property, isEqual, comparison.ToDescription(), control.ToDescription(), strict);
		}

		private static string NormalizeValue(string value)
		{
			return value.ReplaceCarriageReturn(" ").LimitWithElipsis(100);
		}

		private string VerifiedComparison(StringBuilder values)
		{
			VerifyComparisonPerformed();
			var diffs = values.ToString();
			// Each side is checked separately, and a builder holding only whitespace also reads as
			// NoDifferences.
			return diffs.IsNotNullOrWhiteSpace() ? diffs : NoDifferences;
		}

		private bool VerifiedState(bool state)
		{
			VerifyComparisonPerformed();
			return state;
		}

		private void VerifyComparisonPerformed()
		{
			if (_comparisonPerformed)
			{
				return;
			}
			throw new ObjectComparerException("No comparison has been performed");
		}
	}
}
