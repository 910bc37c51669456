/*
 * Tracks whether one parameter is referenced in formula text, either as #name or as #[name] with
 * case ignored, and whether a def(...) or define(...) call redefines it. IsUsedIn is called once
 * per formula and folds each hit into the sticky flags, and ResetResult clears them between scans.
 */
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.Clipboard
{
	internal class ParameterUsage
	{
		#region Fields
		private bool _locallyRedefined;
		private readonly System.Text.RegularExpressions.Regex _usageRegex;
		private readonly System.Text.RegularExpressions.Regex _localRedefineRegex;
		#endregion

		#region Constructors
		public ParameterUsage(Entities.MatricesAggregate.MatrixEntity.MatrixDefines.MatrixDefine matrixDefine)
			: this(matrixDefine.Name, Enums.DefinedValueType.MatrixDefine)
		{
		}

		public ParameterUsage(Entities.MatricesAggregate.MatrixEntity.MatrixAttributes.MatrixAttribute matrixAttribute)
			: this(matrixAttribute.Name, Enums.DefinedValueType.MatrixAttribute)
		{
		}

		public ParameterUsage(string parameterName, Enums.DefinedValueType defineType)
		{
			Parameter = parameterName;
			DefineType = defineType;

			var parameter = Parameter.ToRegExCompatibleFormat();

			// The (?!\w) lookahead stops #Rate from matching inside #RateAdj; the bracketed form
			// needs no guard because the closing bracket ends the name.
			_usageRegex = new System.Text.RegularExpressions.Regex(
				$"#{parameter}(?!\\w)|#\\[{parameter}\\]", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
			// Matches text such as define( #Rate , 5): optional spaces, the parameter, a comma,
			// then at least one character before the first closing parenthesis.
			_localRedefineRegex = new System.Text.RegularExpressions.Regex(
				$"(\\bdef\\b|\\bdefine\\b)\\s*\\(\\s*(#{parameter}|#\\[{parameter}\\])\\s*\\,(.+?)\\)", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
		}
		#endregion

		#region Properties
		public bool ReferenceFound { get; private set; }
		public bool LocallyRedefined
		{
			get => _locallyRedefined;
			// Setting true also sets ReferenceFound, since a redefinition counts as a use; setting
			// false leaves it untouched, which is why ResetResult clears both.
			private set
			{
				_locallyRedefined = value;

				if (_locallyRedefined)
					ReferenceFound = true;
			}
		}
		public string Parameter { get; private set; }
		public Enums.DefinedValueType DefineType { get; private set; }
		#endregion

		#region Public Methods
		public void ResetResult()
		{
			LocallyRedefined = false;
			ReferenceFound = false;
		}

		public bool IsUsedIn(string formula)
		{
			if (formula.IsNullOrWhiteSpace())
				return false;

			bool referenceFound;

			// A redefinition is tested first, and when it matches the plain usage pattern is not
			// tried.
			if (_localRedefineRegex.IsMatch(formula))
			{
				referenceFound = true;
				LocallyRedefined = true;
			}
			else
			{
				referenceFound = _usageRegex.IsMatch(formula);
				// The OR-assignment keeps a hit from an earlier formula, while the return value
				// reflects only this one.
				ReferenceFound |= referenceFound;
			}

			return referenceFound;
		}
		#endregion
	}
}
