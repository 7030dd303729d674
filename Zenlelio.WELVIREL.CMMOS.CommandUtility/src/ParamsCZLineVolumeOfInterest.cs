/*
 * Holds the parameters for defining a line volume of interest: an identifying string, fifteen
 * numbers, a string t, a number tn and an XML settings string, nineteen values in all. The typed
 * constructor takes them one by one. The array constructor checks count and per-position types,
 * then copies each position into its field. In both cases the settings string is decoded through
 * XMLStringConverter before it is stored, while guid and t are kept as given. Values are exposed
 * unchanged through read-only properties.
 */
using System;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;
using Zenlelio.WELVIREL.CMMOS.ErrorHandling;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class ParamsCZLineVolumeOfInterest : JobParameters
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
        double w;
        double sl;
        double sr;
        double or;
        double h1;
        double h2;
        string t;
        double tn;
        /// <summary>
        /// Holds the decoded form produced by XMLStringConverter, never the raw parameter text.
        /// </summary>
        string xmlSettingsString;

        /// <summary>
        /// Parameter order here matches the array positions read by the other constructor, but
        /// nothing is validated on this path.
        /// </summary>
        public ParamsCZLineVolumeOfInterest(JobTag tag, ReceiveJobResponseDelegate responseDelegate, string guid, double x, double y, double z, double i, double j, double k, double l, double m, double n, double w, double sl, double sr, double or, double h1, double h2, string t, double tn, string xmlSettingsString)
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
            this.w = w;
            this.sl = sl;
            this.sr = sr;
            this.or = or;
            this.h1 = h1;
            this.h2 = h2;
            this.t = t;
            this.tn = tn;
            // Decoded here too, so both constructors leave XmlSettingsString in the same decoded
            // form.
            this.xmlSettingsString = XMLStringConverter.DecodeToXmlString(xmlSettingsString);
        }

        public ParamsCZLineVolumeOfInterest(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters)
            : base(tag, responseDelegate)
        {
            // Nineteen positions: 0 is guid, 1 to 15 are the numbers x through h2, 16 is t, 17 is
            // tn and 18 is the settings.
            ParameterUtility.AssertExactParameterCount(parameters, 19);
            // Expected types by position are String at 0, 16 and 18 and Numerical everywhere else;
            // adding a field means updating this array, the count above and the indices below
            // together.
            ParameterUtility.AssertMixedParameterTypes(parameters, new CommandParameterType[] { CommandParameterType.String, CommandParameterType.Numerical, CommandParameterType.Numerical, CommandParameterType.Numerical, CommandParameterType.Numerical, CommandParameterType.Numerical, CommandParameterType.Numerical, CommandParameterType.Numerical, CommandParameterType.Numerical, CommandParameterType.Numerical, CommandParameterType.Numerical, CommandParameterType.Numerical, CommandParameterType.Numerical, CommandParameterType.Numerical, CommandParameterType.Numerical, CommandParameterType.Numerical, CommandParameterType.String, CommandParameterType.Numerical, CommandParameterType.String });

            guid = parameters[0].StringValue;
            // x through n fill positions 1 to 9, in the same order as in ParamsCZPointOfInterest.
            x = parameters[1].NumberValue;
            y = parameters[2].NumberValue;
            z = parameters[3].NumberValue;
            i = parameters[4].NumberValue;
            j = parameters[5].NumberValue;
            k = parameters[6].NumberValue;
            l = parameters[7].NumberValue;
            m = parameters[8].NumberValue;
            n = parameters[9].NumberValue;
            // w sits at position 10, between the nine numbers x to n and the five numbers sl to
            // h2.
            w = parameters[10].NumberValue;
            sl = parameters[11].NumberValue;
            sr = parameters[12].NumberValue;
            or = parameters[13].NumberValue;
            h1 = parameters[14].NumberValue;
            h2 = parameters[15].NumberValue;
            // Position 16 is read as a string even though it sits between numbers; its Numerical
            // neighbour at 17 goes to tn.
            t = parameters[16].StringValue;
            tn = parameters[17].NumberValue;
            // Only this last string is decoded; guid and t are stored as received.
            xmlSettingsString = XMLStringConverter.DecodeToXmlString(parameters[18].StringValue);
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

        public double W
        {
            get
            {
                return w;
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

        public double H1
        {
            get
            {
                return h1;
            }
        }

        public double H2
        {
            get
            {
                return h2;
            }
        }

        public string T
        {
            get
            {
                return t;
            }
        }

        public double TN
        {
            get
            {
                return tn;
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
