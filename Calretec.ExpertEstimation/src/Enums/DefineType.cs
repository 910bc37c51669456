/*
 * Kinds of define, implicitly numbered 0 to 11, with None at 0 as the default. Only
 * MatrixInputAttribute, MatrixOutputAttribute and ResourceUsage carry captions.
 */
using System;
using System.ComponentModel;

namespace Calretec.ExpertEstimation.Enums
{
    public enum DefineType
    {
        None, 
        Global, 
        TakeOff, 
        Matrix, 
        [Description("Input Matrix Attribute")]MatrixInputAttribute,
        [Description("Output Matrix Attribute")]MatrixOutputAttribute,
        Automatic,
        Local,
        Question,
        Managed,
        [Description("Resource Usage Reference")] ResourceUsage,
        SystemTokenMacroDefinition
    }
}
