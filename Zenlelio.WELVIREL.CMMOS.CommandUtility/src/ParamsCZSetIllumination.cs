using System;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    /// <summary>
    /// Aktion's Parameter fuer SetIllumination
    /// </summary>
    public class ParamsCZSetIllumination : JobParameters
    {
        private string _IlluminationSetName = string.Empty;
        private string _Name = string.Empty;
        private int[] _Segments;
        private double _Intensity;
        private ColorOfIllumination _Color;

        /// <summary>
        /// Konstruktor von Aktion's Parameter fuer SetIllumination
        /// </summary>
        /// <param name="tag">JobTag für diese Aktion</param>
        /// <param name="responseDelegate">ReceiveJobResponseDelegate für diese Aktion</param>
        /// <param name="illuminationSetName">Name's Parameter des Beleuchtungssatzes</param>
        /// <param name="name">Name's Parameter der Beleuchtung</param>
        /// <param name="segments">Segments fuer Parameter der Beleuchtung</param>
        /// <param name="color">Farbe fuer Parameter der Beleuchtung</param>
        /// <param name="intensity">Intensität fuer Parameter der Beleuchtung</param>
        public ParamsCZSetIllumination(JobTag tag, ReceiveJobResponseDelegate responseDelegate, string illuminationSetName,
            string name, int[] segments, int color, double intensity)
            : base(tag, responseDelegate)
        {
            _IlluminationSetName = illuminationSetName;
            _Name = name;
            _Segments = segments;
            _Color = GetColor(color);
            _Intensity = intensity;
        }

        /// <summary>
        /// Konstruktor von Aktion's Parameter fuer SetIllumination
        /// </summary>
        /// <param name="tag">JobTag für diese Aktion</param>
        /// <param name="responseDelegate">ReceiveJobResponseDelegate für diese Aktion</param>
        /// <param name="parameters">die Parameter ab Position 2</param>
        public ParamsCZSetIllumination(JobTag tag, ReceiveJobResponseDelegate responseDelegate,
            CommandParameter[] parameters)
            : base(tag, responseDelegate)
        {
            // If parameter 2 is not named "Segments", or its vector is empty, Segments stays null.
            try
            {
                // Parameter layout: set name at 0, illumination name at 1, segments at 2, and
                // color and intensity always taken from the last two positions, so any extra
                // entries in between are ignored.
                int length = parameters.Length;
                _IlluminationSetName = parameters[0].StringValue;
                _Name = parameters[1].StringValue;
                // Intensity is read from the last entry and color from the one before it, counted
                // from the end rather than from a fixed index.
                _Intensity = parameters[length - 1].NumberValue;
                // The color number is truncated toward zero before the cast, so 2.9 becomes color
                // 2.
                int tempColor = (int)parameters[length - 2].NumberValue;
                _Color = GetColor(tempColor);
                // A single "Segments" value without a vector becomes a one-element array; for
                // example, 3 becomes { 3 }.
                if ("Segments".Equals(parameters[2].MethodName) && parameters[2].VectorValues == null)
                {
                    _Segments = new int[] { (int)parameters[2].NumberValue };
                }
                else if (parameters[2].VectorValues != null && parameters[2].VectorValueCount > 0 &&
                    "Segments".Equals(parameters[2].MethodName))
                {
                    // A vector of segment numbers is copied element by element, and each value is
                    // truncated to int.
                    _Segments = new int[parameters[2].VectorValueCount];
                    for (int i = 0; i < parameters[2].VectorValueCount; i++)
                    {
                        _Segments[i] = (int)parameters[2].VectorValues[i];
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Gets Name's Parameter of IlluminationSet
        /// </summary>
        /// <returns>IlluminationSetName</returns>
        public string IlluminationSetName
        {
            get { return _IlluminationSetName; }
        }

        /// <summary>
        /// Gets Name's Parameter of Illumination
        /// </summary>
        /// <returns>Name</returns>
        public string Name
        {
            get { return _Name; }
        }

        /// <summary>
        /// Gets Segments's Parameter of Illumination
        /// </summary>
        /// <returns>Segments</returns>
        public int[] Segments
        {
            get { return _Segments; }
        }

        /// <summary>
        /// Gets Intensity's Parameter of Illumination
        /// </summary>
        /// <returns>Intensity</returns>
        public double Intensity
        {
            get { return _Intensity; }
        }

        /// <summary>
        /// Gets Color's Parameter of Illumination
        /// </summary>
        /// <returns>Color</returns>
        public ColorOfIllumination Color
        {
            get { return _Color; }
        }

        /// <summary>
        /// Die Parameter in der Farbe der Beleuchtungen speichern
        /// </summary>
        /// <param name="color">die Farbe</param>
        /// <returns></returns>
        private ColorOfIllumination GetColor(int color)
        {
            // Any int is cast directly, so a number with no matching enum member still produces a
            // ColorOfIllumination value.
            return (ColorOfIllumination)color;
        }
    }
}
