/*
 * Thrown by ObjectComparer when results are read before any comparison.
 */
using System;


namespace Calretec.ExpertEstimation.Utils
{
	public sealed class ObjectComparerException : Exception
	{
		public ObjectComparerException(string message) : base(message)
		{
		}
	}
}
