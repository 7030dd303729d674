using System;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    /// <summary>
    /// The values run from 0 to 4 in the order written. All except normal mark list-related
    /// entries.
    /// </summary>
    public enum SDOListFlag
    {
        normal = 0,		// normal, not a list
	    list,			// normal list entry
	    dmelist,		// top of a list and DME list
	    any,			// top of a list and any list
        anyWithRCCAA,   // liste, in der rc_caa Element stehen können
    };

    /// <summary>
    /// The operation applied to an SDO value: set, add or subtract.
    /// </summary>
    public enum SDOOperator
    {
        assign = 0,
        add,
        subtract
    };		

    /// <summary>
    /// Each value is an index. Values count up from 0 in the order written, so inserting or moving
    /// a member shifts every index after it.
    /// </summary>
    public enum SDOParameter
    {
        typ = 0,        // Type of sdo, wird nicht gesetzt
        name,			// name of sdo
        comment,		// comment of sdo
        id,				// id of sdo
        number,			// serial number
        referenceProbe,	// reference to the next higher probe, sensor->holder->carrier->sdo->probetable
        calStatus,		// calibration status
        calDate,		// date of calibration
        modifyDate,		// date of modification
        geoStat,		// static type of probe geometry
        geoStatRC,      // static part of rigid connection geometry
        geoDyn,			// dynamic type of probe geometry
        shaftVekStat,	// shaft vector, static
        shaftVekDyn,	// shaft vector, dynamic
        rad,			// stylus ball radius
        calTemp,		// calibration temperature
        calDeviation,	// deviation after calibration
        numOfMin,		// points of a minimum bounding sphere around a star   - 2
        numOfMax,		// points of a maximum inscribed sphere around a star - 3
        distOfMin,		// distance of a minimum bounding sphere around a star   - 2
        distOfMax,		// distance of a maximum inscribed sphere around a star - 3
        calSpotAngle,	// relative deviation from spot to center
        autoCalib,		// modifying calibration unknown
        cncCalib,		// calibration as CNC points
        ptb,			// point to do adresses
        ptb1,			// point to do adresses for ACII
        refLenght,		// reference lenght
        calibNormal,	// calibration normal for mastersphere
        matStat,		// static transformation matrix
        dataVersion,	// data version
        /// <summary>
        /// mmtMat is 31 and mmtVek 32. bendCaaStatus then goes back to 30, filling the one gap, and
        /// bendCaaA starts again at 33. All indexes from 0 to 36 stay unique with no gaps.
        /// </summary>
        mmtMat = 31,	// transformation matrix hold and carrier        - 31
        mmtVek,			// translation vector hold and carrier           - 32
        /// <summary>
        /// Taking away the = 30 would make this 33 and clash with bendCaaA.
        /// </summary>
        bendCaaStatus = 30,  // qualifiziert ing für rigid connection        -30
        bendCaaA = 33,       // rotations vektor for rc                      - 33
        bendCaaB,
        bendCaaC,
        bendCaaMat,     // Rotations matrix für rigid connection        -36    
        /// <summary>
        /// From here on the values follow on from bendCaaMat (36): rotationAngle is 37, and so on
        /// to numOfMinS at 62.
        /// </summary>
        rotationAngle,	// rotation angle 
        shaftLength,	// shaft lenght
        shaftRad,		// shaft radius
        shaftDistance,	// distance of hemisphere to the shaft axe
        tempExpand,		// lenghtwise thermal expansion
        tipExpand,		// widthwise thermal expansion
        tipTyp,			// type of reference tip
        discThick,		// thickness of the disc
        zylLength,		// length of the cylinder
        ataktyp,		// type of reference is attackant |PTB1; ***
        calForce,		// temperature compensated force calibration
        rigidity,		// reference to the rigitence courve
        bendStatusStat, // flag for static bend flag
        bendStat,		// static bend error status
        bendStatusDyn,	// flag for dynamic bend flag
        bendDyn,		// dynamic bend error status
        calDynamic,		// calibration after dynamic compensation
        gageCalType,	// type of calibration defines the point pattern for calibration
        gageCalSpeed,	// speed of calibration
        gageCalRad,		// calibration radius
        gageCalAngle,	// calibration angle
        gageCalPoly,	// exponation coefficients of the perturbation polynomial
        geoSphere,		// type of star sphere
        radSphere,		// radius of star sphere
        devSphere,		// deviation of star sphere
        numOfMinS,		// points of a minimum bounding sphere around a star   - 62
        numOfMaxS,		// points of a maximum inscribed sphere around a star - 63
        distOfMinS,		// distance of a minimum bounding sphere around a star   - 64
        distOfMaxS,		// distance of a maximum inscribed sphere around a star - 65
        tempRange,		// temperature range of the probe
        apert,			// apertur                                            - 67
        cart,			// calibration artefact                               - 68
        cX,				// center of current AOI X-coordinate                 - 69
        cY,				// center of current AOI Y-coordinate                 - 70
        fixedHeight,	// height of camera mirror                            - 71
        focal,			// distance between focusing lens and Camera Mirror   - 72
        focus,			// nominal focus setting of vertical axis NCC         - 73
        mag,			// magnification factor of the lense                  - 74
        scaleX,			// scale in X                                         - 75
        scaleY,			// scale in Y                                         - 76
        scan,			// XYZ-Scanner,XY-Scanner                             - 77
        va,				// starting angle of the sector-zone                  - 78
        vf,				// focus displacement of the video camera/z-axis      - 79
        vl,				// Lichtart {0:llr, 1:vlr, 2:vrr, 3:llr-FFT, 4:vlr-FFT} - 80
        vw,				// offset angle of the scalpel                        - 81
        probesysmat,	// system matrix for optical sensors                  - 82
        lin1,			// N. of rows for linescanners                        - 83
        lin2,			// N. of columns for linescanners                     - 84
        lin3,			// distance betw. two k-positions for linescanners    - 85
        canScan,        // indication of suitability for scanning.            - 86
        canClamp,       // indication of suitability for clamping
        canRC_CAA,      // indication of suitability as rc. 
        owOffset,       // time offset for the calculation of the weight forces.           - 89
        sfmt,
        toolTyp,		// type of tool
        offset1,		//                                                    - 92
        offset2,		//                                                    - 93
        zoomValue,		// x,y of the zoomValue                               - 94
        /// <summary>
        /// The single underscore prefix marks the next level of parameters.
        /// </summary>
        _typ,			// On carrier level meta parameter: quality of        - 95
        _name,			// substrat is not a SDO parameters but are transformation
        _comment,		//                                                    - 97
        _id,			//                                                    - 98
        _changer,		//                                                    - 99
        _refName,		// offset that hold the reference to the carrier?     - 100
        _mass,			// hold mass                                          - 101
        _tarationValue, // value for adjustation of the forcesensor           - 102
        _sensors,		// All sensor IDs of sensor which are mountable at    - 103
        _bezHolder,		// holder of stylus sensor
        _bezSensor,		// sensor on stylus system
        _cadModelPath,
        _dataVersion,	// database version of sub parameters                - 107 
        _lastSensor,
        _firstStylus,	// Is this sensor on the first position ? - 109
        /// <summary>
        /// The double underscore prefix marks the level after that.
        /// </summary>
        __typ,			// On holder level : quality of carrier substrat    - 110
        __name,
        __comment,
        __id,
        __changer,
        __mmtMat,		// axis tranformation matrix - 115
        __mmtVek,		// offset of axis origin - 116
        __massMat,		// matrix to detect mass shift - 117
        __dataVersion,	// database version of carrier sub parameters        - 118 
        __lastHolder,	// last sensor on carrier - 119
        __axisTyp,		// 0 for X, 1 for Y, 2 for Z, 3 for *,  
        __softLimit,	// Axis soft limit not yet used
        __angleStep,	// only for rotation axis !! not yet implemented
        __rdsOffset,
        __caaPossible,
        __caaFile,
        __number,       // number of rds (e.g. 1-1, 1-2)
        __axisOrientation,
        __axisOrder,    // axis order for kinematic calculation (CCC)
        __carrierAxisOffset,
        /// <summary>
        /// The triple underscore prefix marks the last level.
        /// </summary>
        ___changer,		// On SDO level: change state of sensor (SDO) - 130
        ___reproduceable,
        ___version,		//
        ___lockingStatus,
        ___dataVersion,	// database version of body sdo parameters - 134 
        ___lastCarrier,	// last sensor - 135
        ___status,		// status of the SDO like "is selftesting"
        ___refVector,	// vector to detect tool rotation
        /// <summary>
        /// lastParameter is 138, one past ___refVector. It serves as the count and the upper bound,
        /// so it must stay last.
        /// </summary>
        lastParameter	// Dummy, parameters do have index kleiner lastParameter
        
    };

    /// <summary>
    /// The levels of the SDO chain, in the order written: sensor, holder, carrier, sdo.
    /// </summary>
    public enum SDOParts
    {
        sensor,	// Sensor
        holder,	// Holder
        carrier,// Carrier
        sdo		// sdo
    };
}
