/*
 * Keeps a separate GlobalVariables store for each matrix id. A store is created lazily on the
 * first SetValue for that id. Reads on an unknown id return null or false rather than throwing,
 * and usage reset or change checks cover every matrix store.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions
{
	public class MatricesVariables
	{
		private readonly IDictionary<Guid, GlobalVariables> _vars = new Dictionary<Guid, GlobalVariables>();

		protected IDictionary<Guid, GlobalVariables> Vars => _vars;

		public GlobalVariables Get(Guid matrixId)
		{
			if (!Vars.ContainsKey(matrixId))

			{
				// An unknown matrix id yields null, not an empty store, so callers must check the
				// result.
				return null;
			}
			else
			{
				return Vars[matrixId];
			}
		}

		public bool TryGet(Guid matrixId, string name, out Variable value) => TryGetInternal(matrixId, name, out value);

		protected virtual bool TryGetInternal(Guid matrixId, string name, out Variable value)
		{
			if (!Vars.ContainsKey(matrixId))
			{
				value = null;
				return false;
			}
			return Vars[matrixId].TryGet(name, out value);
		}

		public void ResetUsage()
		{
			foreach (var v in this.Vars.Values)
			{
				v.ResetUsage();
			}
		}

		public virtual void SetValue(Guid matrixId, string name, decimal value, string description)
		{
			// The name is normalised here and again inside GlobalVariables.SetValue. The
			// three-argument overload is used, so entries created here are GlobalVariable objects.
			var n = GlobalVariables.FixName(name);
			if (!Vars.ContainsKey(matrixId))
			{
				Vars[matrixId] = new GlobalVariables();
			}
			Vars[matrixId].SetValue(n, value, description);
		}

		public bool HaveUsagesChangedSinceLastReset() => Vars.Values.Any(v => v.HaveUsagesChangedSinceLastReset());
	}
}
