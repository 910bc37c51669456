/*
 * Compares each global define that is tied to a spreadsheet attachment against the named cell it
 * references, and turns every missing cell or mismatched value into a project message.
 * CheckSpreadsheetValue loads the defines and attachments for one project and resolves each value
 * and display name through the two private helpers. It then hands the collected messages to the
 * unit of work as a deferred callback for the Excel-linked-values source.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.GlobalDefinesAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAttachmentsAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using Calretec.ExpertEstimation.ProjectMessageTypes.GlobalDefines;

namespace Calretec.ExpertEstimation.Domain.Services.Check.ExcelLinkValues;

public class GlobalDefineValuesCheckerDomainService : DomainServiceThatWritesAggregates, IGlobalDefineValuesCheckerDomainService
{
	private readonly IGlobalDefineListRepository _globalDefineListRepository;

	private readonly IProjectMessageManagementDomainService _projectMessageManagementDomainService;

	private readonly IProjectAttachmentRepository _projectAttachmentRepository;

	public GlobalDefineValuesCheckerDomainService(IUnitOfWork unitOfWork, IGlobalDefineListRepository globalDefineListRepository, IProjectMessageManagementDomainService projectMessageManagementDomainService, IProjectAttachmentRepository projectAttachmentRepository)
		: base(unitOfWork)
	{
		_globalDefineListRepository = globalDefineListRepository;
		_projectMessageManagementDomainService = projectMessageManagementDomainService;
		_projectAttachmentRepository = projectAttachmentRepository;
	}

	public void CheckSpreadsheetValue(Guid projectId)
	{
		IEnumerable<GlobalDefine> globalDefines = _globalDefineListRepository.GetForRead(projectId).Items;
		IEnumerable<IProjectAttachment> attachments = _projectAttachmentRepository.GetForRead(projectId).Items;
		// An attachment's named cells become a name-to-value dictionary only when a define first
		// asks for that attachment. ToDictionary throws if two attachments share an Id or one
		// attachment has two cells with the same name.
		Dictionary<Guid, Lazy<Dictionary<string, decimal>>> attachmentLookup = attachments.ToDictionary((IProjectAttachment i) => i.Id, (IProjectAttachment i) => new Lazy<Dictionary<string, decimal>>(() => i.NamedCellDefineList.Items.ToDictionary((NamedCellDefine j) => j.Name, (NamedCellDefine j) => j.Value)));
		IEnumerable<GlobalDefine> spreadsheetLinkedDefines = globalDefines.Where((GlobalDefine d) => d.SpreadsheetId != Guid.Empty);
		Dictionary<Guid, string> attachmentNameLookup = attachments.ToDictionary((IProjectAttachment i) => i.Id, (IProjectAttachment i) => i.FileName);
		List<ProjectMessage> projectMessageToAdd = new List<ProjectMessage>();
		foreach (GlobalDefine item in spreadsheetLinkedDefines)
		{
			decimal? spreadsheetValue = GetSpreadsheetValue(item.SpreadsheetId, item.SpreadsheetNamedReference, attachmentLookup);
			string spreadsheetDisplayName = GetSpreadsheetDisplayName(item.SpreadsheetId, item.SpreadsheetNamedReference, attachmentLookup, attachmentNameLookup);
			if (!spreadsheetValue.HasValue)
			{
				projectMessageToAdd.Add(new GlobalDefineLinkedToSpreadsheetDoesntContainNamedCellProjectMessage(item.Name, spreadsheetDisplayName));
				continue;
			}
			decimal value = item.Value;
			decimal? num = spreadsheetValue;
			// Decimal equality compares numeric value, so a define of 1.0 and a cell of 1.00 count
			// as in sync, while 1.5 against 1.25 produces a message.
			if (!(value == num))
			{
				projectMessageToAdd.Add(new GlobalDefineValueOutOfSyncProjectMessage(item.Name, item.Value, spreadsheetDisplayName, spreadsheetValue));
			}
		}
		// The messages are registered with the unit of work rather than written here; the closure
		// captures the list, and the whole set for this source is passed even when it is empty.
		base.UnitOfWork.AddProjectMessageUpdateCallback(delegate
		{
			_projectMessageManagementDomainService.ReplaceMessagesForProjectSource(projectId, ProjectMessageSource.ExcelLinkedValuesDiff, projectMessageToAdd.ToArray());
		});
	}

	/// <summary>
	/// With "rates.xlsx" and "Labour" this yields "rates.xlsx.Labour"; an empty or unknown id falls
	/// back to the bare reference. The first lookup only checks presence and does not build the
	/// lazy cell dictionary.
	/// </summary>
	private static string GetSpreadsheetDisplayName(Guid spreadsheetId, string spreadsheetNamedReference, Dictionary<Guid, Lazy<Dictionary<string, decimal>>> attachmentLookup, Dictionary<Guid, string> attachmentNameLookup)
	{
		if (spreadsheetId == Guid.Empty)
		{
			return spreadsheetNamedReference;
		}
		if (!attachmentLookup.TryGetValue(spreadsheetId, out var _))
		{
			return spreadsheetNamedReference;
		}
		if (!attachmentNameLookup.TryGetValue(spreadsheetId, out var value))
		{
			return spreadsheetNamedReference;
		}
		return "{0}.{1}".FormatWith(value, spreadsheetNamedReference);
	}

	/// <summary>
	/// Returns null rather than zero for an empty id, an unknown attachment or an unknown cell
	/// name, so the caller can tell a missing cell from a zero value; reading Value here is what
	/// builds the lazy dictionary.
	/// </summary>
	private static decimal? GetSpreadsheetValue(Guid spreadsheetId, string spreadsheetNamedReference, Dictionary<Guid, Lazy<Dictionary<string, decimal>>> attachmentLookup)
	{
		if (spreadsheetId == Guid.Empty)
		{
			return null;
		}
		if (!attachmentLookup.TryGetValue(spreadsheetId, out var value))
		{
			return null;
		}
		if (!value.Value.TryGetValue(spreadsheetNamedReference, out var value2))
		{
			return null;
		}
		return value2;
	}
}
