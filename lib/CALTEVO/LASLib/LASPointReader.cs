using System;

namespace CALTEVO.LASLib {
    /// <summary>
    /// enables reading points from LAS files in native LAS format
    /// </summary>
    public class AbstractLasPointReader {
        /// <summary>
        /// The reader uses the file's header and read calls but never closes the file.
        /// </summary>
        protected LAS m_las;                    //LAS file object (not owned by LASPointReader)
        protected byte m_pointDataFormat;       //0==format0 or 1==format1 
        protected double m_dXScale, m_dYScale, m_dZScale;       //scales
        protected double m_dXOffset, m_dYOffset, m_dZOffset;    //offsets
        /// <summary>
        /// Only the array matching m_pointDataFormat is allocated. The other stays null, so every
        /// access below branches on the format first.
        /// </summary>
        protected LASPointFormat0[] m_fmt0Pnts=null; //point input array
        protected LASPointFormat1[] m_fmt1Pnts=null; //point input array

        /// <summary>
        /// Constructor gets references for important things from LAS file
        /// </summary>
        /// <param name="las">file to read</param>
        /// <param name="bufferSize">number of points in buffer to be read</param>
        public AbstractLasPointReader(LAS las, int bufferSize) {
            // las must be non-null with its header already loaded, because it is dereferenced
            // straight away.
            m_las = las;
            // Any format other than 0 or 1 throws below. After construction the format is
            // therefore always 0 or 1, and no GetPoint overload needs an else branch.
            m_pointDataFormat = m_las.PointDataFormat;
            // Scales and offsets are copied once. Later changes to the file header are not seen,
            // and the setters below change only this reader's conversions.
            m_dXScale = m_las.Header.dXScale;
            m_dYScale = m_las.Header.dYScale;
            m_dZScale = m_las.Header.dZScale;
            m_dXOffset = m_las.Header.dXOffset;
            m_dYOffset = m_las.Header.dYOffset;
            m_dZOffset = m_las.Header.dZOffset;

            //get buffers, both for internal and out use
            if (m_pointDataFormat == 0)
                m_fmt0Pnts = new LASPointFormat0[bufferSize];
            else if (m_pointDataFormat == 1)
                m_fmt1Pnts = new LASPointFormat1[bufferSize];
            else throw new Exception("Invalid LAS Point Format");
        }

        //=== Public APIs
        /// <summary>
        /// gets or sets the X scale of the points in the file
        /// </summary>
        public double XScale {
            // Buffered points stay in integer form, so a new scale applies to every later GetPoint
            // call, including points already read.
            get { return m_dXScale; }
            set { m_dXScale = value; }
        }
        /// <summary>
        /// gets or sets the Y scale of the points in the file
        /// </summary>
        public double YScale {
            // Changes only this reader's Y conversion; the file header is untouched.
            get { return m_dYScale; }
            set { m_dYScale = value; }
        }
        /// <summary>
        /// gets or sets the Z scale of the points in the file
        /// </summary>
        public double ZScale {
            // Changes only this reader's Z conversion; the file header is untouched.
            get { return m_dZScale; }
            set { m_dZScale = value; }
        }
        /// <summary>
        /// gets or sets the X offset of the points in the file
        /// </summary>
        public double XOffset {
            // Changes only this reader's X conversion; the file header is untouched.
            get { return m_dXOffset; }
            set { m_dXOffset = value; }
        }
        /// <summary>
        /// gets or sets the Y offset of the points in the file
        /// </summary>
        public double YOffset {
            // Changes only this reader's Y conversion; the file header is untouched.
            get { return m_dYOffset; }
            set { m_dYOffset = value; }
        }
        /// <summary>
        /// gets or sets the Z offset of the points in the file
        /// </summary>
        public double ZOffset {
            get { return m_dZOffset; }
            // Changes only this reader's Z conversion; the file header is untouched.
            set {
                m_dZOffset = value;
            }
        }

        /// <summary>
        /// reads a set of points into the PointReader's buffer (read is sequential)
        /// </summary>
        /// <returns>the number of points actually read, 0 for EOF</returns>
        public virtual int ReadPoints() {
            // The buffer keeps the size given to the constructor. The returned count is the number
            // of valid indices for GetPoint after this call.
            if (m_pointDataFormat == 0)
                return m_las.ReadPoints(m_fmt0Pnts);
            else if (m_pointDataFormat == 1)
                return m_las.ReadPoints(m_fmt1Pnts);
            else throw new Exception("Invalid LAS Point Format");
        }

        //=== Access points in file
        /// <summary>
        /// gets a point from the point reader buffer.  PointFormat0 and PointFormat1 files
        /// </summary>
        /// <param name="index">array index to point read from file</param>
        /// <param name="pnt">point that is read from point reader buffer</param>
        public void GetPoint(int index, ref AbstractLidarPointXYZCIRU pnt) {
            // index must be below the count from the last read. Past the array length the array
            // access throws.
            if (m_pointDataFormat == 0) {
                LASPointFormat0 pDF0 = m_fmt0Pnts[index];
                // X, Y and Z are copied in internal integer units, with no scale or offset
                // applied.
                pnt.X = pDF0.X; pnt.Y = pDF0.Y; pnt.Z = pDF0.Z;
                pnt.Classification = pDF0.Classification;
                pnt.I = pDF0.I;
                pnt.ReturnNumber = pDF0.ReturnNumber;
                pnt.UserBitField = pDF0.UserBitField;
            }
            else if (m_pointDataFormat == 1) {
                LASPointFormat1 pDF1 = m_fmt1Pnts[index];
                pnt.X = pDF1.X; pnt.Y = pDF1.Y; pnt.Z = pDF1.Z;
                pnt.Classification = pDF1.Classification;
                pnt.I = pDF1.I;
                pnt.ReturnNumber = pDF1.ReturnNumber;
                pnt.UserBitField = pDF1.UserBitField;
            }
        }
        /// <summary>
        /// gets a point from the point reader buffer.  PointFormat0 and PointFormat1 files
        /// </summary>
        /// <param name="index">array index to point read from file</param>
        /// <param name="pnt">point that is read from point reader buffer</param>
        public void GetPoint(int index, ref AbstractLidarPointTSXYZCRdeiU pnt) {
            // This overload copies the packed return, direction and edge byte as one field instead
            // of splitting it.
            if (m_pointDataFormat == 0) {
                LASPointFormat0 pDF0 = m_fmt0Pnts[index];
                // Converted to world units. For example, X 12345 with scale 0.01 and offset 500000
                // gives 500123.45.
                pnt.X = pDF0.X * m_dXScale + m_dXOffset;
                pnt.Y = pDF0.Y * m_dYScale + m_dYOffset;
                pnt.Z = pDF0.Z * m_dZScale + m_dZOffset;
                pnt.Classification = pDF0.Classification;
                pnt.RetDirEdgeInfo = pDF0.RetDirEdgeInfo;
                pnt.UserBitField = pDF0.UserBitField;
            }
            else if (m_pointDataFormat == 1) {
                LASPointFormat1 pDF1 = m_fmt1Pnts[index];
                pnt.X = pDF1.X * m_dXScale + m_dXOffset;
                pnt.Y = pDF1.Y * m_dYScale + m_dYOffset;
                pnt.Z = pDF1.Z * m_dZScale + m_dZOffset;
                pnt.Classification = pDF1.Classification;
                pnt.RetDirEdgeInfo = pDF1.RetDirEdgeInfo;
                pnt.UserBitField = pDF1.UserBitField;
            }
        }
        /// <summary>
        /// gets a point from the point reader buffer.  PointFormat0 and PointFormat1 files
        /// </summary>
        /// <param name="index">array index to point read from file</param>
        /// <param name="pnt">point that is read from point reader buffer</param>
        public void GetPoint(int index, ref AbstractLidarPointTSXYZCIRU pnt) {
            if (m_pointDataFormat == 0) {
                LASPointFormat0 pDF0 = m_fmt0Pnts[index];
                pnt.X = pDF0.X * m_dXScale + m_dXOffset;
                pnt.Y = pDF0.Y * m_dYScale + m_dYOffset;
                pnt.Z = pDF0.Z * m_dZScale + m_dZOffset;
                pnt.Classification = pDF0.Classification;
                pnt.I = pDF0.I;
                pnt.ReturnNumber = pDF0.ReturnNumber;
                pnt.UserBitField = pDF0.UserBitField;
            }
            else if (m_pointDataFormat == 1) {
                LASPointFormat1 pDF1 = m_fmt1Pnts[index];
                pnt.X = pDF1.X * m_dXScale + m_dXOffset;
                pnt.Y = pDF1.Y * m_dYScale + m_dYOffset;
                pnt.Z = pDF1.Z * m_dZScale + m_dZOffset;
                pnt.Classification = pDF1.Classification;
                pnt.I = pDF1.I;
                pnt.ReturnNumber = pDF1.ReturnNumber;
                pnt.UserBitField = pDF1.UserBitField;
            }
        }
        /// <summary>
        /// gets a point from the point reader buffer.  PointFormat0 and PointFormat1 files
        /// </summary>
        /// <param name="index">array index to point read from file</param>
        /// <param name="pnt">point that is read from point reader buffer</param>
        public void GetPoint(int index, ref AbstractLidarPointfTSXYZCIRU pnt) {
            // Results are narrowed to float after converting in double. At large coordinates this
            // rounds: 500123.45 becomes 500123.4375, since floats near that value are spaced
            // 0.03125 apart.
            if (m_pointDataFormat == 0) {
                LASPointFormat0 pDF0 = m_fmt0Pnts[index];
                pnt.X = (float)(pDF0.X * m_dXScale + m_dXOffset);
                pnt.Y = (float)(pDF0.Y * m_dYScale + m_dYOffset);
                pnt.Z = (float)(pDF0.Z * m_dZScale + m_dZOffset);
                pnt.Classification = pDF0.Classification;
                pnt.I = pDF0.I;
                pnt.ReturnNumber = pDF0.ReturnNumber;
                pnt.UserBitField = pDF0.UserBitField;
            }
            else if (m_pointDataFormat == 1) {
                LASPointFormat1 pDF1 = m_fmt1Pnts[index];
                pnt.X = (float)(pDF1.X * m_dXScale + m_dXOffset);
                pnt.Y = (float)(pDF1.Y * m_dYScale + m_dYOffset);
                pnt.Z = (float)(pDF1.Z * m_dZScale + m_dZOffset);
                pnt.Classification = pDF1.Classification;
                pnt.I = pDF1.I;
                pnt.ReturnNumber = pDF1.ReturnNumber;
                pnt.UserBitField = pDF1.UserBitField;
            }
        }
        /// <summary>
        /// gets a point from the point reader buffer.  PointFormat0 and PointFormat1 files
        /// </summary>
        /// <param name="index">array index to point read from file</param>
        /// <param name="pnt">point that is read from point reader buffer</param>
        public void GetPoint(int index, ref AbstractLidarPointXYZ pnt) {
            // Raw integer coordinates only; no other attributes are copied.
            if (m_pointDataFormat == 0) {
                LASPointFormat0 pDF0=m_fmt0Pnts[index];
                pnt.X = pDF0.X; pnt.Y = pDF0.Y; pnt.Z= pDF0.Z;
            }
            else if (m_pointDataFormat == 1) {
                LASPointFormat1 pDF1 = m_fmt1Pnts[index];
                pnt.X = pDF1.X; pnt.Y = pDF1.Y; pnt.Z = pDF1.Z;
            }
        }
        /// <summary>
        /// gets a point from the point reader buffer.  PointFormat0 and PointFormat1 files
        /// </summary>
        /// <param name="index">array index to point read from file</param>
        /// <param name="pnt">point that is read from point reader buffer</param>
        public void GetPoint(int index, ref AbstractLidarPointFullNative pnt) {
            // Format 0 records carry no time stamp, so GPSTime is set to 0 rather than left at its
            // earlier value.
            if (m_pointDataFormat == 0) {
                LASPointFormat0 pDF0 = m_fmt0Pnts[index];
                pnt.X = pDF0.X;
                pnt.Y = pDF0.Y;
                pnt.Z = pDF0.Z;
                pnt.Classification = pDF0.Classification;
                pnt.I = pDF0.I;
                pnt.FileMarker = pDF0.FileMarker;
                pnt.RetDirEdgeInfo = pDF0.RetDirEdgeInfo;
                pnt.ScanAngleRank = pDF0.ScanAngleRank;
                pnt.GPSTime = 0;
                pnt.UserBitField = pDF0.UserBitField;
            }
            else if (m_pointDataFormat == 1) {
                LASPointFormat1 pDF1 = m_fmt1Pnts[index];
                pnt.X = pDF1.X;
                pnt.Y = pDF1.Y;
                pnt.Z = pDF1.Z;
                pnt.Classification = pDF1.Classification;
                pnt.I = pDF1.I;
                pnt.FileMarker = pDF1.FileMarker;
                pnt.RetDirEdgeInfo = pDF1.RetDirEdgeInfo;
                pnt.ScanAngleRank = pDF1.ScanAngleRank;
                pnt.GPSTime = pDF1.GPSTime;
                pnt.UserBitField = pDF1.UserBitField;
            }
        }
        /// <summary>
        /// gets a point from the point reader buffer.  PointFormat0 and PointFormat1 files
        /// </summary>
        /// <param name="index">array index to point read from file</param>
        /// <param name="pnt">point that is read from point reader buffer</param>
        public void GetPoint(int index, ref AbstractLidarPointFullDerived pnt) {
            // This overload copies the return fields one by one (edge, count, number, direction)
            // instead of the packed byte.
            if (m_pointDataFormat == 0) {
                LASPointFormat0 pDF0 = m_fmt0Pnts[index];
                pnt.X = pDF0.X;
                pnt.Y = pDF0.Y;
                pnt.Z = pDF0.Z;
                pnt.Classification = pDF0.Classification;
                pnt.I = pDF0.I;
                pnt.FileMarker = pDF0.FileMarker;
                pnt.EdgeOfFlightLine = pDF0.EdgeOfFlightLine;
                pnt.NumberOfReturns = pDF0.NumberOfReturns;
                pnt.ReturnNumber = pDF0.ReturnNumber;
                pnt.ScanDirection = pDF0.ScanDirection;
                pnt.ScanAngleRank = pDF0.ScanAngleRank;
                pnt.GPSTime = 0;
                pnt.UserBitField = pDF0.UserBitField;
            }
            else if (m_pointDataFormat == 1) {
                LASPointFormat1 pDF1 = m_fmt1Pnts[index];
                pnt.X = pDF1.X;
                pnt.Y = pDF1.Y;
                pnt.Z = pDF1.Z;
                pnt.Classification = pDF1.Classification;
                pnt.I = pDF1.I;
                pnt.FileMarker = pDF1.FileMarker;
                pnt.EdgeOfFlightLine = pDF1.EdgeOfFlightLine;
                pnt.NumberOfReturns = pDF1.NumberOfReturns;
                pnt.ReturnNumber = pDF1.ReturnNumber;
                pnt.ScanDirection = pDF1.ScanDirection;
                pnt.ScanAngleRank = pDF1.ScanAngleRank;
                pnt.GPSTime = pDF1.GPSTime;
                pnt.UserBitField = pDF1.UserBitField;
            }
        }
        /// <summary>
        /// Gets a point in the native LAS format.  PointFormat0 and PointFormat1 files
        /// </summary>
        /// <param name="index">index of point in input file</param>
        /// <param name="pnt">native LAS format point</param>
        public void GetPoint(int index, ref LASPointFormat1 pnt) {
            // Widens a format 0 record into format 1 fields, with GPSTime set to 0. For format 1
            // files the whole buffered record is assigned.
            if (m_pointDataFormat == 0) {
                LASPointFormat0 pDF0 = m_fmt0Pnts[index];
                pnt.X = pDF0.X;
                pnt.Y = pDF0.Y;
                pnt.Z = pDF0.Z;
                pnt.Classification = pDF0.Classification;
                pnt.I = pDF0.I;
                pnt.RetDirEdgeInfo = pDF0.RetDirEdgeInfo;
                pnt.ScanAngleRank = pDF0.ScanAngleRank;
                pnt.GPSTime = 0;
                pnt.FileMarker = pDF0.FileMarker;
                pnt.UserBitField = pDF0.UserBitField;
            }
            else if (m_pointDataFormat == 1) {
                pnt = m_fmt1Pnts[index];    //***copy the struct
            }
        }
        /// <summary>
        /// Gets a point with normalized X,Y and Z. PointFormat0 and PointFormat1 files
        /// </summary>
        /// <param name="index">index of point in input file</param>
        /// <param name="pnt">point</param>
        public void GetPoint(int index, ref AbstractLidarPointF0XYZTime pnt) {
            // Format0Point keeps the raw record. For format 1 the time stamp moves into the
            // separate GPSTime field.
            if (m_pointDataFormat == 0) {
                pnt.Format0Point = m_fmt0Pnts[index];
                pnt.GPSTime = 0;
            }
            else if (m_pointDataFormat == 1) {
                LASPointFormat1 pDF1 = m_fmt1Pnts[index];
                pnt.Format0Point.Classification = pDF1.Classification;
                pnt.Format0Point.FileMarker = pDF1.FileMarker;
                pnt.Format0Point.I = pDF1.I;
                pnt.Format0Point.RetDirEdgeInfo = pDF1.RetDirEdgeInfo;
                pnt.Format0Point.ScanAngleRank = pDF1.ScanAngleRank;
                pnt.Format0Point.UserBitField = pDF1.UserBitField;
                pnt.Format0Point.X = pDF1.X;
                pnt.Format0Point.Y = pDF1.Y;
                pnt.Format0Point.Z = pDF1.Z;
                pnt.GPSTime = pDF1.GPSTime;
            }
            // Conversion runs after both branches from the raw copy, so both formats use the same
            // scale and offset.
            pnt.X = pnt.Format0Point.X * m_dXScale + m_dXOffset;
            pnt.Y = pnt.Format0Point.Y * m_dYScale + m_dYOffset;
            pnt.Z = pnt.Format0Point.Z * m_dZScale + m_dZOffset;
        }
        /// <summary>
        /// Gets a point with normalized X and Y. PointFormat0 and PointFormat1 files
        /// </summary>
        /// <param name="index">index of point in input file</param>
        /// <param name="pnt">point</param>
        public void GetPoint(int index, ref AbstractLidarPointF0XY pnt) {
            // Only X and Y are converted. Z remains available only as the raw integer in
            // Format0Point.
            if (m_pointDataFormat == 0) {
                pnt.Format0Point = m_fmt0Pnts[index];
            }
            else if (m_pointDataFormat == 1) {
                LASPointFormat1 pDF1 = m_fmt1Pnts[index];
                pnt.Format0Point.Classification = pDF1.Classification;
                pnt.Format0Point.FileMarker = pDF1.FileMarker;
                pnt.Format0Point.I = pDF1.I;
                pnt.Format0Point.RetDirEdgeInfo = pDF1.RetDirEdgeInfo;
                pnt.Format0Point.ScanAngleRank = pDF1.ScanAngleRank;
                pnt.Format0Point.UserBitField = pDF1.UserBitField;
                pnt.Format0Point.X = pDF1.X;
                pnt.Format0Point.Y = pDF1.Y;
                pnt.Format0Point.Z = pDF1.Z;
            }
            // Uses the raw copy filled by either branch above.
            pnt.X = pnt.Format0Point.X * m_dXScale + m_dXOffset;
            pnt.Y = pnt.Format0Point.Y * m_dYScale + m_dYOffset;
        }
        /// <summary>
        /// Gets a point with normalized X, Y and Z. PointFormat0 and PointFormat1 files
        /// </summary>
        /// <param name="index">index of point in input file</param>
        /// <param name="pnt">point</param>
        public void GetPoint(int index, ref AbstractLidarPointXYZf pnt) {
            // X and Y stay double while Z is narrowed to float, so horizontal precision is kept at
            // large coordinates.
            if (m_pointDataFormat == 0) {
                LASPointFormat0 pDF0 = m_fmt0Pnts[index];
                pnt.X = pDF0.X * m_dXScale + m_dXOffset;
                pnt.Y = pDF0.Y * m_dYScale + m_dYOffset;
                pnt.Z = (float)(pDF0.Z * m_dZScale + m_dZOffset);
            }
            else if (m_pointDataFormat == 1) {
                LASPointFormat1 pDF1 = m_fmt1Pnts[index];
                pnt.X = pDF1.X * m_dXScale + m_dXOffset;
                pnt.Y = pDF1.Y * m_dYScale + m_dYOffset;
                pnt.Z = (float)(pDF1.Z * m_dZScale + m_dZOffset);
            }
        }
    }
}
