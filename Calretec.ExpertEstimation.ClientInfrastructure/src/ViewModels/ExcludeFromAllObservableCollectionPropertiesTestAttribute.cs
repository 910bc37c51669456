using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;

/// <summary>
/// Defines an attribute to exclude a viewmodel's property being tested in
/// Calretec.ExpertEstimation.ClientInfrastructure.Tests.ViewModelTests.ViewModelAllObservableCollectionProperties
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public sealed class ExcludeFromAllObservableCollectionPropertiesTestAttribute : Attribute
{
}
