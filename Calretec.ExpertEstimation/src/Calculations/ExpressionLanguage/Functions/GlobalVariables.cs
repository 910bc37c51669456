/*
 * Holds named Variable objects under normalised names, so lookups ignore case and a single leading
 * '#'. The three SetValue overloads create a GlobalVariable or LocalVariable the first time a name
 * is set. After that they change the existing object in place, so anyone holding that Variable
 * sees the new value. Usage tracking is delegated to each stored variable.
 */
using Calretec.ExpertEstimation.Exceptions.CostEstimates;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions
{
	using System.Collections.Generic;
	using System.Linq;

	public class GlobalVariables
	{
		public bool TryGet(string name, out Variable value)
		{
			var n = FixName(name);
			return TryGetInternal(n, out value);
		}

		protected virtual bool TryGetInternal(string name, out Variable value)
		{
			if (!_vars.TryGetValue(name, out var val2))
			{
				value = null;
				return false;
			}
			else
			{
				value = val2;
				return true;
			}
		}

		public virtual void SetValue(string name, decimal value, string description)
		{
			var n = FixName(name);

			if (!_vars.TryGetValue(n, out var valExisting))
			{
				// The key is the normalised name, but the variable is constructed with the
				// caller's original spelling.
				_vars[n] = new GlobalVariable(name, value, description);
			}
			else
			{
				// Update value in place.
				valExisting.Value = value;

				if (valExisting is GlobalVariable gv)
				{
					// We need to update the description if it changes too (for advanced content).
					gv.Description = description;
				}
			}
		}

		public virtual void SetValue(
			string name,
			decimal value,
			string description,
			int lineNumber
		)
		{
			var n = FixName(name);

			if (!_vars.TryGetValue(n, out var valExisting))
			{
				_vars[n] = new LocalVariable(name, value, description, lineNumber);
			}
			else
			{
				// This overload will not turn an existing non-local entry into a local one. It
				// throws with the existing entry's type name instead.
				if (!(valExisting is LocalVariable lv))
				{
					throw new CostEstimateVariableIsNotLocalDefineTypeException(valExisting.GetType().Name);
				}
				// Update value in place.
				lv.Value = value;

				// We need to update the description if it changes too (for advanced content).
				lv.Description = description;
				lv.LineNumber = lineNumber;
			}
		}

		public virtual void SetValue(
			string name,
			decimal value,
			string description,
			string reference
		)
		{
			var n = FixName(name);

			// This overload only changes Value on an existing entry. Its description and reference
			// stay as they were when the entry was first created.
			if (!_vars.TryGetValue(n, out var valExisting))
			{
				_vars[n] = new GlobalVariable(name, value, description, reference);
			}
			else
			{
				// Update value in place.
				valExisting.Value = value;
			}
		}

		/// <summary>
		/// Upper-casing uses the current culture, and only one leading '#' is removed. For example,
		/// "#abc" becomes "ABC", while "##x" becomes "#X".
		/// </summary>
		public static string FixName(string name)
		{
			name = name.ToUpper();
			if (name.StartsWith("#"))
			{
				name = name.Substring(1);
			}
			return name;
		}

		public void ResetUsage()
		{
			foreach (var v in this._vars.Values)
			{
				v.ResetUsage();
			}
		}

		public bool HaveUsagesChangedSinceLastReset() => _vars.Values.Any(v => v.HaveUsagesChangedSinceLastReset());

		/// <summary>
		/// This returns the live internal dictionary typed as read-only, so later SetValue calls
		/// show through it. Its keys are normalised names.
		/// </summary>
		public IReadOnlyDictionary<string, Variable> GetVariables() => this._vars;

		private readonly Dictionary<string, Variable> _vars = new Dictionary<string, Variable>();
	}
}
