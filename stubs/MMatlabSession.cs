// Stand-in for the MATLAB engine session, an outside program that cannot be had here. It holds no
// engine: Connect only marks the session as connected, and SaveSurfaceData writes the points itself
// as a MATLAB level 4 MAT-file.
using System.IO;
using System.Text;

namespace Zenlelio.WELVIREL.MUMCPP
{
    public class MMatlabSession
    {
        public bool IsEngineConnected { get; private set; }

        public bool Connect()
        {
            IsEngineConnected = true;
            return true;
        }

        public void Quit()
        {
            IsEngineConnected = false;
        }

        /// <summary>
        /// Saves the surface as the matrix "ScanData", one row per point: time stamp of its line, X, Y, Z.
        /// Returns false when the session is not connected or the file cannot be written.
        /// </summary>
        public bool SaveSurfaceData(string matFilePath, BaseCalibScanSurface surface)
        {
            if (!IsEngineConnected)
                return false;
            int rows = 0;
            foreach (BaseCalibScanLine line in surface)
                rows += line._Points.Length / 3;
            try
            {
                using (BinaryWriter writer = new BinaryWriter(File.Create(matFilePath)))
                {
                    // header: type 0 (little-endian double, full matrix), rows, columns, no imaginary part, name length
                    foreach (int value in new[] { 0, rows, 4, 0, "ScanData".Length + 1 })
                        writer.Write(value);
                    writer.Write(Encoding.ASCII.GetBytes("ScanData\0"));
                    // the values follow column by column
                    for (int column = 0; column < 4; column++)
                        foreach (BaseCalibScanLine line in surface)
                            for (int i = 0; i < line._Points.Length; i += 3)
                                writer.Write(column == 0 ? line.Time : line._Points[i + column - 1]);
                }
                return true;
            }
            catch (IOException)
            {
                return false;
            }
        }
    }
}
