using System;

namespace Calretec.ExpertEstimation.Attributes
{
	/// <summary>
	/// Names the value of another enum that a field starts with.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class DefaultEnumValueAttribute : Attribute
	{
		public DefaultEnumValueAttribute(Type enumType, object value)
		{
			EnumType = enumType;
			Value = value;
		}

		public Type EnumType { get; }

		public object Value { get; }
	}
}
