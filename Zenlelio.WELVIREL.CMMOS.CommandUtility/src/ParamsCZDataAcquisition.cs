/*
 * Holds the parameters for a data acquisition job: a type string, an XML settings string, and any
 * number of nine-number groups. Both constructors decode the settings string through
 * XMLStringConverter. They then split the flat number list into nine parallel arrays, x through n,
 * where index u of every array belongs to the same group. Count holds the number of groups and
 * equals the length of each array.
 */
using System;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;
using Zenlelio.WELVIREL.CMMOS.ErrorHandling;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class ParamsCZDataAcquisition : JobParameters
    {
        string type;
        string xmlSettingsString;
        /// <summary>
        /// Number of nine-value groups; every one of the nine arrays has this length.
        /// </summary>
        int count;
        double[] x;
        double[] y;
        double[] z;
        double[] i;
        double[] j;
        double[] k;
        double[] l;
        double[] m;
        double[] n;

        /// <summary>
        /// values is the flat list of groups, nine numbers per group in the order x, y, z, i, j, k,
        /// l, m, n.
        /// </summary>
        public ParamsCZDataAcquisition(JobTag tag, ReceiveJobResponseDelegate responseDelegate, string type, string xmlSettingsString, params double[] values)
            : base(tag, responseDelegate)
        {
            int valueCount = values.Length;

            // values must come in groups of nine
            if (valueCount % 9 != 0)
            {
                throw new ArgumentException("Amount of numeric values must be a multiple of nine");
            }

            this.type = type;
            // The settings string is stored decoded, not in the form passed in.
            this.xmlSettingsString = XMLStringConverter.DecodeToXmlString(xmlSettingsString);

            // For example, 18 values give count 2, and zero values give count 0 with nine empty
            // arrays.
            count = valueCount / 9;

            x = new double[count];
            y = new double[count];
            z = new double[count];
            i = new double[count];
            j = new double[count];
            k = new double[count];
            l = new double[count];
            m = new double[count];
            n = new double[count];

            int index = 0;
            // index walks the flat list once and advances nine per group, so values 0 to 8 land at
            // u = 0 and values 9 to 17 at u = 1.
            for (int u = 0; u < count; u++)
            {
                x[u] = values[index++];
                y[u] = values[index++];
                z[u] = values[index++];
                i[u] = values[index++];
                j[u] = values[index++];
                k[u] = values[index++];
                l[u] = values[index++];
                m[u] = values[index++];
                n[u] = values[index++];
            }
        }

        public ParamsCZDataAcquisition(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters)
            : base(tag, responseDelegate)
        {
            // The first two parameters are the type and settings strings, and the rest must form
            // whole groups of nine. Lengths 2, 11 and 20 pass. Lengths 0, 1 or 3 leave a nonzero
            // remainder and throw; C# keeps the sign, so length 0 gives -2.
            if ((parameters.Length - 2) % 9 != 0)
            {
                throw new BadCommandParametersException("Bad parameter count.");
            }
            else
            {
                // Types are checked one position at a time: positions 0 and 1 must be String, and
                // every later position Numerical.
                ParameterUtility.AssertSingleParameterType(parameters, (0), CommandParameterType.String);
                ParameterUtility.AssertSingleParameterType(parameters, (1), CommandParameterType.String);

                // This loop counter k is scoped to the loop, so the k assigned below is the field.
                for (int k = 2; k < parameters.Length; k++)
                {
                    ParameterUtility.AssertSingleParameterType(parameters, (k), CommandParameterType.Numerical);
                }

                this.type = parameters[0].StringValue;
                this.xmlSettingsString = XMLStringConverter.DecodeToXmlString(parameters[1].StringValue);

                // For example, 20 parameters give count (20 - 2) / 9 = 2.
                count = (parameters.Length - 2) / 9;

                x = new double[count];
                y = new double[count];
                z = new double[count];
                i = new double[count];
                j = new double[count];
                k = new double[count];
                l = new double[count];
                m = new double[count];
                n = new double[count];

                // Reading starts at 2 to skip the two strings.
                int index = 2;
                for (int u = 0; u < count; u++)
                {
                    x[u] = parameters[index++].NumberValue;
                    y[u] = parameters[index++].NumberValue;
                    z[u] = parameters[index++].NumberValue;
                    i[u] = parameters[index++].NumberValue;
                    j[u] = parameters[index++].NumberValue;
                    k[u] = parameters[index++].NumberValue;
                    l[u] = parameters[index++].NumberValue;
                    m[u] = parameters[index++].NumberValue;
                    n[u] = parameters[index++].NumberValue;
                }
            }
        }

        public string Type
        {
            get
            {
                return type;
            }
        }

        public string XmlSettingsString
        {
            get
            {
                return xmlSettingsString;
            }
        }

        public int Count
        {
            get
            {
                return count;
            }
        }

        public double[] X
        {
            get
            {
                return x;
            }
        }

        public double[] Y
        {
            get
            {
                return y;
            }
        }

        public double[] Z
        {
            get
            {
                return z;
            }
        }

        public double[] I
        {
            get
            {
                return i;
            }
        }

        public double[] J
        {
            get
            {
                return j;
            }
        }

        public double[] K
        {
            get
            {
                return k;
            }
        }

        public double[] L
        {
            get
            {
                return l;
            }
        }

        public double[] M
        {
            get
            {
                return m;
            }
        }

        public double[] N
        {
            get
            {
                return n;
            }
        }

    }
}
