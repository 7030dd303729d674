/*
 * Describes a move target in one of three forms, recorded in Kind: a coordinate target with X, Y,
 * Z and R, an axis target with Tool.A, Tool.B and Tool.C, or a general property list. The two
 * typed constructors choose the form directly. The Property and CommandParameter constructors
 * split their input by name and choose the form from what is left over. Each value outside the
 * chosen form is set to NaN, and Properties is null in the Coordinates and Axes forms, so readers
 * should switch on Kind before reading any fields.
 */
using System;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class ParamsGoTo : JobParameters
    {
        public ParamsGoTo(JobTag tag,
                          ReceiveJobResponseDelegate responseDelegate,
                          double x, double y, double z, double r)
            : base(tag, responseDelegate)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.r = r;
            // NaN marks a value as not given; test it with double.IsNaN, because NaN is unequal
            // even to itself.
            this.toolA = double.NaN;
            this.toolB = double.NaN;
            this.toolC = double.NaN;
            this.properties = null;
            this.kind = GoToKind.Coordinates;
        }

        public ParamsGoTo(JobTag tag,
                          ReceiveJobResponseDelegate responseDelegate,
                          double toolA, double toolB, double toolC)
            : base(tag, responseDelegate)
        {
            this.x = double.NaN;
            this.y = double.NaN;
            this.z = double.NaN;
            this.r = double.NaN;
            this.toolA = toolA;
            this.toolB = toolB;
            this.toolC = toolC;
            this.properties = null;
            this.kind = GoToKind.Axes;
        }

        public ParamsGoTo(JobTag tag,
                          ReceiveJobResponseDelegate responseDelegate,
                          Property[] properties)
            :base(tag, responseDelegate)
        {
            // For pure position or axes commands create X, Y, Z, R or A, B, C parameters
            bool isNumerical = properties.Length > 0;
            for (int i = 0; i < properties.Length; ++i)
            {
                if (properties[i].Type != PropertyType.PropertyNumericValue)
                {
                    isNumerical = false;
                }
            }
            Property[] coordProperties, rest1;
            // Both extractions run over the full list. The slot arrays are read by position in the
            // order of their name arrays, and a null slot becomes NaN.
            Property.ExtractProperties(properties, new string[]{"X", "Y", "Z", "R"}, out coordProperties, out rest1);
            Property[] toolProperties, rest2;
            Property.ExtractProperties(properties, new string[]{"Tool.A", "Tool.B", "Tool.C"}, out toolProperties, out rest2);
            if (isNumerical &&
                (rest1.Length == 0 || rest2.Length == 0))
            {
                // rest1 is tested first, so the coordinate form wins if both remainders are empty.
                // For X=10 and Z=5, both taken by the first extraction, rest1 is empty and the
                // result is x=10, y=NaN, z=5, r=NaN.
                if (rest1.Length == 0)
                {
                    // The cast to PropertyNumericValue relies on isNumerical having checked the
                    // Type tag of every property.
                    this.x = coordProperties[0] == null ? double.NaN : ((Zenlelio.WELVIREL.CMMOS.DMEInterface.PropertyNumericValue)coordProperties[0]).NumericValue;
                    this.y = coordProperties[1] == null ? double.NaN : ((Zenlelio.WELVIREL.CMMOS.DMEInterface.PropertyNumericValue)coordProperties[1]).NumericValue;
                    this.z = coordProperties[2] == null ? double.NaN : ((Zenlelio.WELVIREL.CMMOS.DMEInterface.PropertyNumericValue)coordProperties[2]).NumericValue;
                    this.r = coordProperties[3] == null ? double.NaN : ((Zenlelio.WELVIREL.CMMOS.DMEInterface.PropertyNumericValue)coordProperties[3]).NumericValue;
                    this.toolA = double.NaN;
                    this.toolB = double.NaN;
                    this.toolC = double.NaN;
                    this.properties = null;
                    this.kind = GoToKind.Coordinates;
                }
                else
                {
                    this.x = double.NaN;
                    this.y = double.NaN;
                    this.z = double.NaN;
                    this.r = double.NaN;
                    this.toolA = toolProperties[0] == null ? double.NaN : ((Zenlelio.WELVIREL.CMMOS.DMEInterface.PropertyNumericValue)toolProperties[0]).NumericValue;
                    this.toolB = toolProperties[1] == null ? double.NaN : ((Zenlelio.WELVIREL.CMMOS.DMEInterface.PropertyNumericValue)toolProperties[1]).NumericValue;
                    this.toolC = toolProperties[2] == null ? double.NaN : ((Zenlelio.WELVIREL.CMMOS.DMEInterface.PropertyNumericValue)toolProperties[2]).NumericValue;
                    this.properties = null;
                    this.kind = GoToKind.Axes;
                }

            }
            else
            {
                // A mix such as X=10 with Tool.A=5 leaves something in both remainders, as does
                // any non-numeric property; in that case the whole list is kept as it is and every
                // number stays NaN.
                this.x = double.NaN;
                this.y = double.NaN;
                this.z = double.NaN;
                this.r = double.NaN;
                this.toolA = double.NaN;
                this.toolB = double.NaN;
                this.toolC = double.NaN;
                this.properties = properties;
                this.kind = GoToKind.General;
            }
        }




        /// <summary>
        /// Makes the same choice for parsed command parameters, but without the isNumerical scan;
        /// the MethodNumerical type assertion at the top takes its place.
        /// </summary>
        public ParamsGoTo(JobTag tag,
                          ReceiveJobResponseDelegate responseDelegate,
                          CommandParameter[] parameters)
            : base(tag, responseDelegate)
        {
            ParameterUtility.AssertParametersExist(parameters);
            ParameterUtility.AssertParameterType(parameters, CommandParameterType.MethodNumerical);
            CommandParameter[] coordParameters, rest1;
            ParameterUtility.ExtractNamedParameters(parameters, new string[]{"X", "Y", "Z", "R"}, true, true, out coordParameters, out rest1);
            CommandParameter[] toolParameters, rest2;
            ParameterUtility.ExtractNamedParameters(parameters, new string[]{"Tool.A", "Tool.B", "Tool.C"}, true, true, out toolParameters, out rest2);
            // If neither remainder is empty, for example X(1) together with Tool.A(2), the General
            // branch stores ParameterUtility.GetProperties over the whole parameter list, not over
            // one remainder.
            if (rest1.Length == 0 || rest2.Length == 0)
            {
                if (rest1.Length == 0)
                {
                    this.x = coordParameters[0] == null ? double.NaN : coordParameters[0].NumberValue;
                    this.y = coordParameters[1] == null ? double.NaN : coordParameters[1].NumberValue;
                    this.z = coordParameters[2] == null ? double.NaN : coordParameters[2].NumberValue;
                    this.r = coordParameters[3] == null ? double.NaN : coordParameters[3].NumberValue;
                    this.toolA = double.NaN;
                    this.toolB = double.NaN;
                    this.toolC = double.NaN;
                    this.properties = null;
                    this.kind = GoToKind.Coordinates;
                }
                else
                {
                    this.x = double.NaN;
                    this.y = double.NaN;
                    this.z = double.NaN;
                    this.r = double.NaN;
                    this.toolA = toolParameters[0] == null ? double.NaN : toolParameters[0].NumberValue;
                    this.toolB = toolParameters[1] == null ? double.NaN : toolParameters[1].NumberValue;
                    this.toolC = toolParameters[2] == null ? double.NaN : toolParameters[2].NumberValue;
                    this.properties = null;
                    this.kind = GoToKind.Axes;
                }
            }
            else
            {
                this.x = double.NaN;
                this.y = double.NaN;
                this.z = double.NaN;
                this.r = double.NaN;
                this.toolA = double.NaN;
                this.toolB = double.NaN;
                this.toolC = double.NaN;
                this.properties = ParameterUtility.GetProperties(parameters);
                this.kind = GoToKind.General;
            }
        }

        #region Properties

        /// <summary>
        /// Coordinates uses X, Y, Z and R; Axes uses ToolA, ToolB and ToolC; General uses only
        /// Properties.
        /// </summary>
        public enum GoToKind { General, Coordinates, Axes };
        private GoToKind kind;

        public GoToKind Kind
        {
            get{ return kind; }
        }
        private double x;
        public double X
        {
            get{ return x; }
        }
        private double y;
        public double Y
        {
            get{ return y; }
        }
        private double z;
        public double Z
        {
            get{ return z; }
        }
        private double r;
        public double R
        {
            get{ return r; }
        }
        private double toolA;
        public double ToolA
        {
            get{ return toolA; }
        }
        private double toolB;
        public double ToolB
        {
            get{ return toolB; }
        }
        private double toolC;
        public double ToolC
        {
            get{ return toolC; }
        }

        /// <summary>
        /// In the General form built by the Property constructor, this is the caller's own array,
        /// not a copy.
        /// </summary>
        private Property[] properties;
        public Property[] Properties
        {
            get{ return properties; }
        }
        #endregion
    }
}
