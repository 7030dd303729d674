/*
 * Holds the parameters for defining a point of interest: an identifying string, twelve numbers and
 * an XML settings string, fourteen values in all. The layout matches ParamsCZLineVolumeOfInterest
 * without w, h1, h2, t and tn, so sl, sr and or follow n directly. Both constructors store the
 * numbers unchanged and decode the settings string through XMLStringConverter before keeping it.
 */
using System;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;
using Zenlelio.WELVIREL.CMMOS.ErrorHandling;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class ParamsCZPointOfInterest : JobParameters
    {
        string guid;
        double x;
        double y;
        double z;
        double i;
        double j;
        double k;
        double l;
        double m;
        double n;
        double sl;
        double sr;
        double or;
        /// <summary>
        /// Stored only in decoded form, never as the raw parameter text.
        /// </summary>
        string xmlSettingsString;

        /// <summary>
        /// Arguments follow the same order as the array positions, but are stored without type or
        /// count checks.
        /// </summary>
        public ParamsCZPointOfInterest(JobTag tag, ReceiveJobResponseDelegate responseDelegate, string guid, double x, double y, double z, double i, double j, double k, double l, double m, double n, double sl, double sr, double or, string xmlSettingsString)
            : base(tag, responseDelegate)
        {
            this.guid = guid;
            this.x = x;
            this.y = y;
            this.z = z;
            this.i = i;
            this.j = j;
            this.k = k;
            this.l = l;
            this.m = m;
            this.n = n;
            this.sl = sl;
            this.sr = sr;
            this.or = or;
            // Decoded here as in the array constructor, so XmlSettingsString holds decoded text on
            // both paths.
            this.xmlSettingsString = XMLStringConverter.DecodeToXmlString(xmlSettingsString);
        }

        public ParamsCZPointOfInterest(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters)
            : base(tag, responseDelegate)
        {
            // Fourteen positions: 0 is guid, 1 to 12 are numbers and 13 is the settings.
            ParameterUtility.AssertExactParameterCount(parameters, 14);
            // String at the first and last positions and Numerical at the twelve between; this
            // array, the count and the indices below must stay in step.
            ParameterUtility.AssertMixedParameterTypes(parameters, new CommandParameterType[] { CommandParameterType.String, CommandParameterType.Numerical, CommandParameterType.Numerical, CommandParameterType.Numerical, CommandParameterType.Numerical, CommandParameterType.Numerical, CommandParameterType.Numerical, CommandParameterType.Numerical, CommandParameterType.Numerical, CommandParameterType.Numerical, CommandParameterType.Numerical, CommandParameterType.Numerical, CommandParameterType.Numerical, CommandParameterType.String });

            // The guid is kept as text, without parsing.
            guid = parameters[0].StringValue;
            // x to n take positions 1 to 9, in declaration order.
            x = parameters[1].NumberValue;
            y = parameters[2].NumberValue;
            z = parameters[3].NumberValue;
            i = parameters[4].NumberValue;
            j = parameters[5].NumberValue;
            k = parameters[6].NumberValue;
            l = parameters[7].NumberValue;
            m = parameters[8].NumberValue;
            n = parameters[9].NumberValue;
            // sl follows n at position 10; in the line volume layout the same slot holds w, and sl
            // moves to 11.
            sl = parameters[10].NumberValue;
            sr = parameters[11].NumberValue;
            or = parameters[12].NumberValue;
            // For example, a 14-element array maps parameters[12] to or and, after decoding,
            // parameters[13] to XmlSettingsString.
            xmlSettingsString = XMLStringConverter.DecodeToXmlString(parameters[13].StringValue);
        }

        public string Guid
        {
            get
            {
                return guid;
            }
        }

        public double X
        {
            get
            {
                return x;
            }
        }

        public double Y
        {
            get
            {
                return y;
            }
        }

        public double Z
        {
            get
            {
                return z;
            }
        }

        public double I
        {
            get
            {
                return i;
            }
        }

        public double J
        {
            get
            {
                return j;
            }
        }

        public double K
        {
            get
            {
                return k;
            }
        }

        public double L
        {
            get
            {
                return l;
            }
        }

        public double M
        {
            get
            {
                return m;
            }
        }

        public double N
        {
            get
            {
                return n;
            }
        }

        public double SL
        {
            get
            {
                return sl;
            }
        }

        public double SR
        {
            get
            {
                return sr;
            }
        }

        public double OR
        {
            get
            {
                return or;
            }
        }

        public string XmlSettingsString
        {
            get
            {
                return xmlSettingsString;
            }
        }
    }
}
