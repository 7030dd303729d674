using System;
using System.Runtime.CompilerServices;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    ////! Verschiedene Definitionen
    public enum RackComponents
    {
        /// <summary>
        /// The values are implicit, from 0 to 2.
        /// </summary>
        RackHolder = 0,
        Rack,
        Port
    }
    public enum XXT_Types
    {
        /// <summary>
        /// Unknown is 7, after the seven real types.
        /// </summary>
        XXT_5Polig = 0,	// invalid interface type
        XXT_TL1_5Polig,
        XXT_TL2_5Polig,
        XXT_TL1_18Polig,
        XXT_TL2_18Polig,
        XXT_TL3_18Polig,
        XXT_TL4_18Polig,
        Unknown,
    };
    public enum XDT_Types
    {
        /// <summary>
        /// Unknown is 3.
        /// </summary>
        XDT_TL1_18Polig = 0,
        XDT_TL2_18Polig,
        XDT_TL3_18Polig,
        Unknown
    };


    public enum ProbeVectorDocumentation
    {
        /// <summary>
        /// NoDocumentation is 0. The other values are implicit.
        /// </summary>
        NoDocumentation = 0,	// no docoumentation
        CompleteDocumentation, 	// use CompleteDocumenation of a geometrical element, which presents a measurement value the measurement result of 
        // which is expectible. E.g. definition of an point or a plane with the current stylus (not a reference nomal)
        IndividualDocumentation,		// use Individual Documentation for the measurement value, which is relative in sensor coordinates. E.g. to do a point on 
        // top of a hole where center and radius of the hole are known well. 

    };


    //! Type of camera tool e.g. Viscan or Manta
    public enum VideoTypes
    {
        /// <summary>
        /// Unknown is 0, the default.
        /// </summary>
        Unknown,
        Viscan,
        Manta,
        TriggeredCameraTool,
        PointGrey_USB
    }
}
