/*
 * Wraps a project policy DTO in a bindable model. The constructor copies the definition id and
 * name; afterwards the id can be set only inside the class, and the name notifies when set to a
 * different value.
 */
using System;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.ProjectPolicies;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Project;

public class ProjectPolicyModel : ValidatedModelBase, IProjectPolicy, IGetPersisted
{
	public ProjectPolicyModel( ProjectPolicyDto policy )
	{
		PolicyDefinitionId = policy.PolicyDefinitionId;
		PolicyName = policy.PolicyName;
	}

	private Guid _policyDefinitionId;

	public Guid PolicyDefinitionId
	{
		get => _policyDefinitionId;
		// The only assignment of this property in the class is in the constructor, so the id stays
		// as copied from the DTO.
		private set
		{
			if( Equals( _policyDefinitionId, value ) )
				return;
			_policyDefinitionId = value;
			NotifyOfPropertyChange( nameof( PolicyDefinitionId ) );
		}
	}

	private string _policyName;

	public string PolicyName
	{
		get => _policyName;
		set
		{
			// Ordinal comparison is case-sensitive, so changing only letter case counts as a new
			// name and notifies, while two nulls compare equal and do not.
			if( String.Equals( _policyName, value, StringComparison.Ordinal ) )
				return;
			_policyName = value;
			NotifyOfPropertyChange( nameof( PolicyName ) );
		}
	}
}
