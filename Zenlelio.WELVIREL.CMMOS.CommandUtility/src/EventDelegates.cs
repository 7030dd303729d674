namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    ////! Delegattyp for events OpticalParsChanged.
    public delegate void OpticalParsChanged(object sender, OpticalParsEventArgs eventArgs);
    //! Delegattyp for events ScanParsChanged.
    public delegate void ScanParsChanged(object sender, ScanParsEventArgs eventArgs);
    //! Delegattyp for events PtMeasParsChanged.
    public delegate void PtMeasParsChanged(object sender, PtMeasParsEventArgs eventArgs);
}
