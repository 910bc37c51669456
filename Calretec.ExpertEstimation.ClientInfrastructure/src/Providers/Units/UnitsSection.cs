namespace Calretec.ExpertEstimation.ClientInfrastructure.Providers.Units;

/// <summary>   Values that represent UnitsSection. </summary>
[Flags]
public enum UnitsSection
{
    /// <summary>
    /// AllResourceUnits combines two flags: BaseResources | GroupResources = 2 | 4 = 6. Test for it
    /// with a mask or HasFlag, not with equality.
    /// </summary>
    BaseResources = 0b0000000010, // 2
    GroupResources = 0b0000000100, // 4
    DirectCostSchedule = 0b00000001000, // 8
    OverheadCostSchedule = 0b00000010000, // 16
    CodeSet = 0b0000000100000, // 32
    Matrices = 0b0000001000000, // 64
    TakeOff = 0b0000010000000, // 128


    AllResourceUnits = BaseResources | GroupResources,

    /// <summary>
    /// Names the units lookups and the server policy use: Resource is the base resources' list,
    /// Labor the group resources' list (Resource | Labor is AllResourceUnits), Codes the code sets'.
    /// </summary>
    Resource = BaseResources,
    Labor = GroupResources,
    Codes = CodeSet
}
