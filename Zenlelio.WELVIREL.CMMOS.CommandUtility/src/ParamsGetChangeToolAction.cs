/*
 * Wraps a single tool name for a job, either given as a string or read from the sole String
 * parameter of a parsed command; after construction the name can only be read, through ToolName.
 */
namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
#region Using directives

using System;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

#endregion Using directives

/// <summary>
/// Parameterklasse für ParamsGetChangeToolAction
/// </summary>
public class ParamsGetChangeToolAction: JobParameters
{
#region Public Constructors

    /// <summary>
    /// Initialisiert eine Instanz der <see cref="ParamsGetChangeToolAction"/>-Klasse
    /// </summary>
    public ParamsGetChangeToolAction(JobTag tag,
        ReceiveJobResponseDelegate responseDelegate,
        string toolName)
        : base(tag, responseDelegate)
    {
        this.toolName = toolName;
    }

    /// <summary>
    /// The parsing variant asserts exactly one parameter of String type before reading
    /// parameters[0], so the index is reached only after those checks have run.
    /// </summary>
    public ParamsGetChangeToolAction(JobTag tag,
        ReceiveJobResponseDelegate responseDelegate,
        CommandParameter[] parameters)
        : base(tag, responseDelegate)
    {
        ParameterUtility.AssertExactParameterCount(parameters, 1);
        ParameterUtility.AssertParameterType(parameters, CommandParameterType.String);

        this.toolName = parameters[0].StringValue;
    }
#endregion Public Constructors

    private string toolName;

    public string ToolName
    {
        get { return toolName; }
    }

}

}
