using System;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    //! Format of measured raw data values of optical measurement
    public enum RawDataTransmissionFormat
    {
        //! SensorInterface does not provide any values
        None = 0,

        //! Positioning values are float values
        Float = 1,

        //! Positioning values are double values
        Double = 2,

        //! Positioning values are CZMatlabDouble values
        CzMatlabDouble = 3,

        //! Positioning values are signed integer values
        Int32 = 4,

        //! Positioning values are bytes
        Byte = 5,

        //! Positioning values are CZDouble values
        CzDouble = 6
        
    }
}
