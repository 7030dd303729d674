/*
 * Tool parameter ids numbered from 0. Only the first six carry Description attributes with display
 * text; PRCPExposure and PRCPAOI have none, so reading DescriptionAttribute on those two finds no
 * attribute.
 */
using System.ComponentModel;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public enum SpecificToolParam
    {
        [Description("Fixed Threshold Finder")]
        PRCPAcqThresholdFrameCGFinder = 0,
        [Description("Brightest CG Finder")]
        PRCPAcqBrightestCGFinder,
        [Description("Brightest Graysum CG Finder")]
        PRCPAcqBrightestGraySumCGFinder,
        [Description("Average CG Filter")]
        PRCPAcqAverageCGFilter,
        [Description("Longline Filter")]
        PRCPAcqLongLineCGFilter,
        [Description("Sprinkle Filter")]
        PRCPAcqSprinkleCGFilter,
        PRCPExposure,
        PRCPAOI
    }
}
