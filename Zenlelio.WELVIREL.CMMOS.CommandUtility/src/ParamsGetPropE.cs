/*
 * Holds a list of property names for a job. One constructor stores a given string array; the other
 * asserts that the parsed parameters exist and are of MethodSimple type, then builds the array
 * with ParameterUtility.GetPropertyNames.
 */
namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
#region Using directives

using System;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

#endregion Using directives

public class ParamsGetPropE: JobParameters
{
#region Public Constructors

    /// <summary>
    /// Initialisiert eine Instanz der <see cref="ParamsGetPropE"/>-Klasse
    /// </summary>
    public ParamsGetPropE(JobTag tag, ReceiveJobResponseDelegate responseDelegate,
        String[] properties)
        : base(tag, responseDelegate)
    {
        // The array is kept as the caller's own reference, so any change the caller makes later is
        // also seen through Properties.
        this.properties = properties;
    }

    /// <summary>
    /// Initialisiert eine Instanz der <see cref="ParamsGetPropE"/>-Klasse
    /// </summary>
    public ParamsGetPropE(JobTag tag, ReceiveJobResponseDelegate responseDelegate,
        CommandParameter[] parameters)
        : base(tag, responseDelegate)
    {
        ParameterUtility.AssertParametersExist(parameters);
        ParameterUtility.AssertParameterType(parameters, CommandParameterType.MethodSimple);
        properties = ParameterUtility.GetPropertyNames(parameters);
    }
#endregion Public Constructors

#region Private Fields

    private String[] properties;
#endregion Private Fields

#region Public Properties

    public String[] Properties
    {
        get { return properties; }
    }
#endregion Public Properties

}
}
