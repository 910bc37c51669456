/*
 * Holds a take-off set's key, name, description and reference for data binding. Each setter stores
 * the value and raises a change notification only when the value actually differs, so assigning
 * the same value again stays silent.
 */
using System;

using Calretec.ExpertEstimation.ClientInfrastructure;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.TakeOffCalculations
{
	public class TakeOffSetViewModel : PropertyChangedBaseEx
	{
		private Guid id;
		private string name;
		private string description;
		private string reference;

		/// <summary>
		/// Gets/sets ref key.
		/// </summary>
		public Guid Id 
		{ 
			get { return id; }
			set 
			{
				// Guids are compared by value, so reassigning an identical key raises no
				// notification.
				if(Equals(id, value)) return;
				id = value;
				NotifyOfPropertyChange(() => Id);
			} 
		}
		/// <summary>
		/// Gets/sets a name.
		/// </summary>
		public string Name
		{
			get { return name; }
			set 
			{
				// The ordinal comparison is case-sensitive, so changing "a" to "A" still notifies;
				// null equals null, so clearing an already null name is silent.
				if(string.Equals(name, value, StringComparison.Ordinal)) return;
				name = value;
				NotifyOfPropertyChange(() => Name);
			}
		}
		/// <summary>
		/// Gets/sets a description.
		/// </summary>
		public string Description 
		{
			get { return description; }
			set 
			{
				if(string.Equals(description, value, StringComparison.Ordinal)) return;
				description = value;
				NotifyOfPropertyChange(() => Description);
			}
		}
		/// <summary>
		/// Gets/sets a reference key.
		/// </summary>
		public string Reference 
		{ 
			get { return reference; }
			set 
			{
                if (string.Equals(reference, value, StringComparison.Ordinal)) return;
				reference = value;
				NotifyOfPropertyChange(() => Reference);
			} 
		}
	}
}
