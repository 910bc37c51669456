/*
 * Class attribute, not inherited by subclasses, naming a project message type plus an optional
 * Context string set by named argument.
 */
using System;

namespace Calretec.ExpertEstimation.Attributes
{
	[AttributeUsage(AttributeTargets.Class, Inherited = false)]
	public class UseDetailsAttribute : Attribute
	{
		public UseDetailsAttribute(Type projectMessageType)
		{
			ProjectMessageType = projectMessageType;
		}

		public Type ProjectMessageType { get; set; }

		public string Context { get; set; }
	}
}
