using System;
using System.Collections.Generic;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    // Defines the types of cmm's

    public enum TO_CMMType
    {
        /// <summary>
        /// The types step by 0x1000, leaving the low 12 bits free. For example, TO_PRISMO is 0x4000
        /// and TO_CONTURA is 0x5000.
        /// </summary>
        TO_VISTA = 0x1000,
        TO_ECLIPSE = 0x2000,
        TO_DUALBEAM = 0x3000,
        TO_PRISMO = 0x4000,
        TO_CONTURA = 0x5000,
        TO_CENTERMAX = 0x6000,
        TO_UPMC550 = 0x7000,
        TO_UPMC1200 = 0x8000,
        TO_MMZ = 0x9000,
        TO_HAM1 = 0xA000,
        TO_HAM2 = 0xB000,
        TO_PRO1 = 0xC000,
        TO_PRO2 = 0xD000,
        TO_GAGEMAX = 0xE000,
        TO_SVAFUSION	= 0xF000,
        TO_HERA			= 0x10000,
        TO_MCT			= 0x11000,
        TO_MMZBE		= 0x12000, // Vorserie
        TO_MMZGT		= 0x13000,
        TO_ATHENA		= 0x14000,
        TO_UPMC			= 0x15000,
        TO_UPMC_H		= 0x16000,
        TO_UMC			= 0x17000,
        TO_UMC_H		= 0x18000,
        TO_UMM			= 0x19000,
        TO_UMM_H		= 0x1A000,
        TO_MC			= 0x1B000,
        TO_MC_H			= 0x1C000,
        TO_PMC			= 0x1D000,
        TO_PMC_H		= 0x1E000,
        TO_OMC			= 0x1F000,
        TO_ZMC			= 0x20000,
        TO_F25			= 0x21000,
        TO_METROTOM		= 0x22000,
        TO_C700			= 0x23000,
        TO_SMM1         = 0x24000,
        TO_SMM2         = 0x25000,
        TO_SMC1         = 0x26000,
        TO_SMC2         = 0x27000,
        TO_OINSPECT     = 0x28000,
        /// <summary>
        /// anyCMM is implicit, so it is 0x28001, one past TO_OINSPECT. Adding a type after
        /// TO_OINSPECT moves it.
        /// </summary>
        anyCMM
    };

    // Defines parameter to get from sdo list
    public enum TO_Flags
    {
        /// <summary>
        /// These are bit values combined with | even though the enum has no Flags attribute.
        /// </summary>
        TO_FLAG_CONTROL_DATA	= 0x01,		// holt nur alle Parameter, die für die Steuerung wichtig sind
        TO_FLAG_READ_ACCESS		= 0x02,		// holt nur Parameter, die andere in den DSE entry schreiben
        TO_FLAG_WRITE_ACCESS	= 0x04,		// Parameter, die andere in den DSE entry schreiben
        TO_FLAG_DSE_DATA		= 0x08,		// holt alle Parameter im DSE entry	
        TO_FLAG_VERSION			= 0x10,		// holt die Version aus dem CAN-SDO
        TO_FLAG_LIST_DATA		= 0x10000,	// holt Daten aus der List
        /// <summary>
        /// The sum of READ and WRITE, 0x02 | 0x04, which is 0x06.
        /// </summary>
        TO_FLAG_DEFAULT_ACCESS	= TO_FLAG_READ_ACCESS | TO_FLAG_WRITE_ACCESS,
		/// <summary>
		/// 0x20 follows TO_FLAG_VERSION (0x10). The values from 0x40 up to 0x8000 are unused.
		/// </summary>
		TO_FLAG_CONTROL_READ_SDO_DATA = 0x20,
		/// <summary>
		/// This is 0, so a bitwise test for it is always false. Compare with == instead.
		/// </summary>
		TO_FLAG_ALL_DATA = 0
	};
    
    
    public enum TO_ToolKind
	{
	    /// <summary>
	    /// NormalTool is 0, meaning no marker is set. The others count up from 1.
	    /// </summary>
	    NormalTool = 0,      // no marker flag is set!!!!!!
	    NoTool,              // completely deleted button, often character "<none>" 
	    UnDefTool,           // not defined button, often character '?' could be replaced with correct tool
	    RefTool,             // this tool must be placed along with target tool at the same position
	    BaseTool,            // this button will never be changed (may be used for initial base tool)
	};

}
