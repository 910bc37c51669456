/*
 * Holds one code set's identifier and display name for binding, and each setter raises a change
 * notification only when the incoming value differs from the stored one.
 */
using System;
using Calretec.ExpertEstimation.ClientInfrastructure;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.CodeSetValues
{
	public class CodeSetModel : PropertyChangedBaseEx
	{
		private Guid _id;
		private string _name;

		public Guid Id
		{
			get { return _id; }
			set
			{
				if (Equals(_id, value)) { return; }
				_id = value;
				NotifyOfPropertyChange();
			}
		}

		public string Name
		{
			get { return _name; }
			set
			{
				// Ordinal comparison, so a change in letter case alone, such as "Walls" to
				// "WALLS", still counts as a new name and notifies.
				if (String.Equals(_name, value, StringComparison.Ordinal)) { return; }
				_name = value;
				NotifyOfPropertyChange();
			}
		}
	}
}
