using System;

namespace Calretec.ExpertEstimation.Attributes
{
	/// <summary>
	/// Only one per class; the id string must parse as a Guid or reading the attribute throws.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
	public class PrivilegeMetaDataAttribute : Attribute
	{
		private readonly string _displayName;
		private readonly Guid _id;

		/// <summary>
		/// The guidString must be a string Guid.Parse accepts, else FormatException when the attribute is
		/// read.
		/// </summary>
		public PrivilegeMetaDataAttribute(string guidString, string name)
		{
			_displayName = name;
			_id = Guid.Parse(guidString);
		}

		public Guid Id => _id;

		public string DisplayName => _displayName;
	}
}
