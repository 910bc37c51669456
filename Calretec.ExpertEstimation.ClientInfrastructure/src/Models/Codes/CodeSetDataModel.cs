/*
 * Holds a code set's settings, its root code and the list of its other codes. Every access to the
 * code list, whether reading, adding or removing, goes through one lock. Readers get a fresh list
 * rather than the live one, so callers can enumerate it while codes are added or removed
 * elsewhere.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Codes;

using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces.CodeSets;

public class CodeSetDataModel : ICodeSetBase
{
	#region Private Fields

	/// <summary>
	/// Holds the non-root codes. The array passed to the constructor is copied, so later changes to
	/// that array do not affect it.
	/// </summary>
	private readonly List<CodeDataModel> _items;
	private readonly object _lock = new();

	#endregion Private Fields

	#region Public Constructors

	public CodeSetDataModel(
		Guid id,
		string name,
		string description,
		string reference,
		bool valuesCalculatedBasedOnSpreadResults,
		CodeSetInheritAllocationsMode inheritAllocationsMode,
		CodeDataModel[] codes,
		CodeDataModel rootCode)
	{
		Id = id;
		Name = name;
		Description = description;
		Reference = reference;
		ValuesCalculatedBasedOnSpreadResults = valuesCalculatedBasedOnSpreadResults;
		InheritAllocationsMode = inheritAllocationsMode;
		_items = new(codes);
		RootCode = rootCode;
	}

	#endregion Public Constructors

	#region Public Properties

	public Guid Id { get; }
	public string Name { get; set; }
	public string Description { get; set; }
	public string Reference { get; set; }
	public bool ValuesCalculatedBasedOnSpreadResults { get; set; }
	public CodeSetInheritAllocationsMode InheritAllocationsMode { get; set; }

	public IEnumerable<CodeDataModel> Items
	{
		get
		{
			lock (_lock)
			{
				// Builds a new list under the lock, so callers iterate a stable snapshot. RootCode
				// is prepended whether or not it also appears in _items.
				return new[] { RootCode }.Concat(_items).ToList();
			}
		}
	}

	public CodeDataModel RootCode { get; private set; }

	#endregion Public Properties

	#region Public Methods

	public void AddCodes(params CodeDataModel[] codeDataModels)
	{
		lock (_lock)
		{
			// Adding and removing take the same lock as the Items getter, so a snapshot never sees
			// a half-applied change.
			_items.AddRange(codeDataModels);
		}
	}

	public void RemoveCodes(params CodeDataModel[] codeDataModels)
	{
		lock (_lock)
		{
			_items.RemoveRange(codeDataModels);
		}
	}

	#endregion Public Methods
}
