namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    ////! Encapsulates internal optical measure data object.
    public interface IOpticalMeasData
    {
        /// <summary>
        /// Declared here in place of IDisposable. Holders must call it themselves to release the
        /// data.
        /// </summary>
        void Dispose();
    }
}
