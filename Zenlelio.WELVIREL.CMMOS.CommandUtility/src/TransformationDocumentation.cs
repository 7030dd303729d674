using System;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    //! Attribute for KSYS documentation
    public enum TransformationDocumentation
    {
        // default
        NoDocumentation,

        // use CompleteDocumentation of a geometrical element, when the resulting transposition matrix doesn't 
        // correspond to a kinematical operation. (E.g. Erstellen eines Teilekoordinatensystem anhand
        // aus Teileausrichtung in der KAS)
        CompleteDocumentation,

        // use MultiArmCsy when the resulting transposition matrix corresponds to a 
        // (tool) top/base  transpostion. 
        // The value xTdy must be documented separately 
        MultipleArmCsy,
        
        // use MoveableCsy when the resulting transposition matrix corresponds to a 
        // (machine) tool/table transpostion. The value xTdy must be documented seperately 
        MoveableMachineCsy,

        // use PartCsy if the resulting transportation matrix is the orientation of a part. 
        // The value xTdy must be documented seperately 
        PartCsy
    }
}
