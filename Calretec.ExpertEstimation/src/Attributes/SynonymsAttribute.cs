/*
 * Stores the given synonym strings; with no AttributeUsage it takes the defaults: any target,
 * single use, inherited.
 */
using System;

namespace Calretec.ExpertEstimation.Attributes
{
	public class SynonymsAttribute : Attribute
	{
		public SynonymsAttribute(params string[] synonyms)
		{
			Synonyms = synonyms;
		}

		public string[] Synonyms { get; }
	}
}
