/*
 * Collision errors reuse the error event of CZErrorOccured and add free-form key/value data.
 * CZCollisionErrorOccuredParam carries an optional dictionary, and CZCollisionErrorOccured appends
 * one string property per entry after the standard error properties built by
 * GenerateBaseProperties.
 */
using System.Collections.Generic;
using System.Linq;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    /// <summary>
    /// Additional data for collision events for IPP.
    /// </summary>
    public class CZCollisionErrorOccuredParam : CZErrorOccuredParam
    {
        public CZCollisionErrorOccuredParam()
        {
        }

        public CZCollisionErrorOccuredParam(PredefinedError predError) : base(predError)
        {
        }

        public CZCollisionErrorOccuredParam(PredefinedError predError, Dictionary<string, string> additionalData) : base(predError)
        {
            AdditionalData = additionalData;
        }

        public Dictionary<string, string> AdditionalData { get; set; }
    }

    public class CZCollisionErrorOccured : CZErrorOccured
    {
        private readonly CZCollisionErrorOccuredParam _param;

        public CZCollisionErrorOccured(CZCollisionErrorOccuredParam arg) : base(arg)
        {
            // Kept as its own reference because AdditionalData exists only on the derived
            // parameter type, and the base class holds its parameter privately.
            _param = arg;
        }

        protected override JobResponse CreateResponse(IJobExecutionInformationStorage informationStorage)
        {
            List<Property> p = GenerateBaseProperties();

            // A null AdditionalData, as left by the first two constructors, adds nothing. Entries
            // follow the base properties, so a key equal to a base name such as MessageIdentifier
            // appears twice.
            if (_param?.AdditionalData != null)
            {
                p.AddRange(_param.AdditionalData.Select(x => new PropertyStringValue(x.Key, x.Value)));
            }

            return new JobResponseEventProperties(JobTag.CreateEventTag(1111), Name, p.ToArray());
        }
    }
}
