/*
 * Declares the shared types of the LAS library: a read interface, a rectangle, a
 * variable-length-record header, a seek-origin enum, and plain structs that bundle lidar point
 * attributes. The structs mix integer, float and double coordinates with different sets of
 * attributes. They are meant for readability rather than compact storage.
 */
namespace CALTEVO.LASLib
{
    #region Interfaces

    // Burn this in concrete as generic headers for other subsequent LAS versions...
    // Need a way to compartmentalize attributes (headers, but maybe attribution bytes too (ScanAngleRank)) that
    // need to be addressed on a version-by-version basis.
    public interface ILAS
    {

        void OpenRead(string Filename);
        void Close();
        /// <summary>
        /// nXYZICR is passed by ref, so an implementation may hand back a different array, not only
        /// fill the one given.
        /// </summary>
        int ReadPoints(bool bFromPoint, uint uiFromPoint, ref int[] nXYZICR, bool bIncludeDeletedPoints);
        bool GeneratePRJFromMOCS(string strPRJFilename);

        LASHdr Header { get; }
    }

    #endregion
    #region LAS_1.1-stuff

    public struct DRect
    {
        public double left, right, top, bottom;
    }

    public struct LASVLRHdr
    {
        public string strUserID;
        public ushort usRecordID;
        /// <summary>
        /// A ushort, so one record's payload length cannot exceed 65535 bytes.
        /// </summary>
        public ushort usRecordLengthAfterHeader;
        public string strDescription;
        public byte[] abyData;
    }

    internal enum LAS_SEEK
    {
        /// <summary>
        /// LASBufferedWriter.Resume casts FILE_END to int for PointWriter.Seek so a reopened file
        /// is appended to. The members take the implicit values 0, 1 and 2, so reordering them
        /// changes what Seek receives.
        /// </summary>
        FILE_BEGIN, FILE_CURRENT, FILE_END
    }

    #endregion
    #region "Abstract" .NET structs to make code more readable (but less efficient)

    public struct AbstractLidarPointXYZ
    {
        public int X, Y, Z;
    }

    public struct AbstractLidarPointXYZf
    {
        public double X, Y;
        /// <summary>
        /// Z is a float while X and Y are doubles, so elevation keeps only about seven significant
        /// digits.
        /// </summary>
        public float Z;
    }

    public struct AbstractLidarPointXYZCIRU
    {
        public int X, Y, Z;
        public byte Classification;
        public ushort I;
        public byte ReturnNumber;
        public ushort UserBitField;
    }

    public struct AbstractLidarPointfTSXYZCIRU
    {
        public float X, Y, Z;
        public ushort I;
        public byte Classification;
        public byte ReturnNumber;
        public ushort UserBitField;
    }

    public struct AbstractLidarPointTSXYZCIRU
    {
        public double X, Y, Z;
        public ushort I;
        public byte Classification;
        public byte ReturnNumber;
        public ushort UserBitField;
    }

    public struct AbstractLidarPointTSXYZCRdeiU
    {
        public double X, Y, Z;
        public byte Classification;
        public byte RetDirEdgeInfo;
        public ushort UserBitField;
    }

    public struct AbstractLidarPointFullNative
    {
        public double GPSTime;
        public int X, Y, Z;
        public ushort I;
        public ushort UserBitField;
        public byte Classification;
        public byte FileMarker;
        /// <summary>
        /// This struct holds a single byte here, while AbstractLidarPointFullDerived holds
        /// ReturnNumber, NumberOfReturns, ScanDirection and EdgeOfFlightLine as separate fields.
        /// </summary>
        public byte RetDirEdgeInfo;
        public byte ScanAngleRank;
    }

    public struct AbstractLidarPointFullDerived
    {
        public double GPSTime;
        public int X, Y, Z;
        public ushort I;
        public ushort UserBitField;
        public byte Classification;
        public byte ReturnNumber;
        public byte FileMarker;
        public byte ScanAngleRank;
        public byte NumberOfReturns;
        public byte ScanDirection;
        public bool EdgeOfFlightLine;
    }

    public struct AbstractLidarPointF0XY
    {
        /// <summary>
        /// Pairs a format-0 point with double coordinates, the same pairing the writer's
        /// transforming AddToBuffer overloads take as separate arguments.
        /// </summary>
        public LASPointFormat0 Format0Point;
        public double X, Y;
    }

    public struct AbstractLidarPointF0XYZTime
    {
        public LASPointFormat0 Format0Point;
        public double X, Y, Z, GPSTime;
    }

    #endregion
}
