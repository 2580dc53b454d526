using System;

namespace CALTEVO.LASLib
{
    ///<summary>
    /// Provides a quick way to write a bunch of points buffered in an array rather than spewing them out one at a time.
    /// Also allows coordinate transform from geodetic to projected search.
    ///</summary>
    public class LASBufferedWriter
    {

        /// <summary>
        /// Buffers points and writes them to m_LAS a full buffer at a time. It tracks quantized
        /// min/max, return counts and the Z sum for the header. With a transformer set, it holds
        /// world coordinates in m_ax/m_ay/m_az and quantizes them only when flushing.
        /// </summary>
        public LAS m_LAS;

        private LASPointFormat0[] m_buf0;
        private LASPointFormat1[] m_buf1;
        private byte m_formatID;
        private int m_iBufCount;
        private int m_iID;

        /// <summary>
        /// Sum of quantized Z, not world Z. Raw-mode adds update it at once; transform-mode adds
        /// update it only inside TransformAndFlush.
        /// </summary>
        private double m_dAccumElevScaled;
        /// <summary>
        /// Extremes start inverted so the first point sets both bounds. Started also relies on
        /// m_iMaxX staying int.MinValue until a point arrives.
        /// </summary>
        private int m_iMaxX;
        private int m_iMaxY;
        private int m_iMaxZ;
        private int m_iMinX;
        private int m_iMinY;
        private int m_iMinZ;
        private double[] m_ax, m_ay, m_az;
        private bool m_bSrcToTarget;
        protected CALTEVO.Repository.Server.MO.GCTransformer m_transformer;
        public string m_strLASFile;

        /// <summary>
        /// One counter per return number 1..8, indexed by ReturnNumber - 1.
        /// </summary>
        private uint[] m_auiNumPtsByReturn;
        private bool m_bSuspended;
        private int m_nBufSizeInPoints;

        public CALTEVO.Repository.Server.MO.GCTransformer Transformer
        {
            get {
                return m_transformer;
            }
        }

        public int AverageElevationScaled
        {
            get {
                // Flush first so buffered transform-mode points have been quantized into the Z sum
                // before averaging.
                Flush();
                try {
                    return (int)Math.Round(m_dAccumElevScaled / (double)m_LAS.Header.uiNumPointRecords);
                } catch {
                    return int.MinValue;
                }
            }
        }

        public double AverageElevationWorld
        {
            get {
                Flush();
                try {
                    // Mean quantized Z back to world units. Example: mean 12345, ZScale 0.01,
                    // ZOffset 100 gives 223.45.
                    return (m_dAccumElevScaled / (double)m_LAS.Header.uiNumPointRecords) * m_LAS.Header.dZScale + m_LAS.Header.dZOffset;
                } catch {
                    return double.NegativeInfinity;
                }
            }
        }

        public LASBufferedWriter(string strLASFile)
        {
            m_strLASFile = strLASFile;
            m_LAS = null;

            m_auiNumPtsByReturn = new uint[8];
            Array.Clear(m_auiNumPtsByReturn, 0, m_auiNumPtsByReturn.Length);

            m_iMaxX = int.MinValue;
            m_iMaxY = int.MinValue;
            m_iMaxZ = int.MinValue;
            m_iMinX = int.MaxValue;
            m_iMinY = int.MaxValue;
            m_iMinZ = int.MaxValue;
        }

        ///<summary>
        /// Initialize objects and buffers only.
        ///</summary>
        public void Init(LAS LasWriteObj, int ID, int iBufferSizeInPoints, byte PtFormatID)
        {
            m_LAS = LasWriteObj;
            m_iID = ID;
            m_formatID = PtFormatID;
            m_nBufSizeInPoints = iBufferSizeInPoints;

            // Only the buffer for the requested format is allocated: 0 gets m_buf0, any other ID
            // gets m_buf1.
            if (m_formatID == 0) {
                m_buf0 = new LASPointFormat0[iBufferSizeInPoints];
            } else {
                m_buf1 = new LASPointFormat1[iBufferSizeInPoints];
            }
        }

        ///<summary>
        /// Initialize objects and buffers only - including transformation stuff (if transformer != null, use it).
        ///</summary>
        public void Init(LAS LasWriteObj, int ID, int iBufferSizeInPoints, byte PtFormatID, CALTEVO.Repository.Server.MO.GCTransformer transformer, bool bSrcToTarget)
        {
            // Coordinate arrays match the point buffer size, since TransformAndFlush pads up to
            // m_ax.Length.
            Init(LasWriteObj, ID, iBufferSizeInPoints, PtFormatID);
            m_transformer = transformer;
            m_bSrcToTarget = bSrcToTarget;
            m_ax = new double[iBufferSizeInPoints];
            m_ay = new double[iBufferSizeInPoints];
            m_az = new double[iBufferSizeInPoints];
        }

        public int ID
        {
            get {
                return m_iID;
            }
        }

        public void Flush()
        {
            // Suspend already flushed and dropped the buffers, so there is nothing to write.
            if (m_bSuspended)
                return;

            // If we are transforming, call the appropriate flush fxn.
            if (null != m_transformer) {
                // Buffered points still lack their X/Y/Z, which come from transforming
                // m_ax/m_ay/m_az.
                TransformAndFlush();
                return;
            }

            if (m_iBufCount > 0) {
                int iWritten = 0;
                if (m_formatID == 0) {
                    iWritten = m_LAS.WritePoints(m_buf0, m_iBufCount);
                } else {
                    iWritten = m_LAS.WritePoints(m_buf1, m_iBufCount);
                }
                // On a short write the count is kept, so the buffer is not discarded before the
                // throw.
                if (iWritten != m_iBufCount) {
                    throw new Exception("Flush() requested: " + m_iBufCount + " wrote: " + iWritten);
                }

                m_iBufCount = 0;
            }
        }

        public void Close()
        {
            // Close nulls m_LAS, so a second Close returns here.
            if (m_LAS == null)
                return;

            // Must come before the stats: transform-mode min/max only include points once they are
            // quantized.
            Flush();

            // Write the min/max stuff.
            // Back-convert from (maybe) xyz unsigned ints to doubles
            if (m_bSuspended)
                Resume();

            double x, X, y, Y, z, Z;

            // Quantized ints back to world units: world = int * scale + offset. Example: 1500 *
            // 0.01 + 100 = 115.
            x = (double)m_iMinX * m_LAS.Header.dXScale + m_LAS.Header.dXOffset;
            X = (double)m_iMaxX * m_LAS.Header.dXScale + m_LAS.Header.dXOffset;
            y = (double)m_iMinY * m_LAS.Header.dYScale + m_LAS.Header.dYOffset;
            Y = (double)m_iMaxY * m_LAS.Header.dYScale + m_LAS.Header.dYOffset;
            z = (double)m_iMinZ * m_LAS.Header.dZScale + m_LAS.Header.dZOffset;
            Z = (double)m_iMaxZ * m_LAS.Header.dZScale + m_LAS.Header.dZOffset;

            m_LAS.SetStats(m_auiNumPtsByReturn, x, X, y, Y, z, Z);

            // Save the output file name before killing the writer, as the writer object
            // might not be available after the close - if the output file
            // has zero points, then the file is deleted on Close().
            string strLASOutputFNForZeroPtsCleanup = m_LAS.Filename;
            bool bFileWillNowBeDeletedAfterClose = false;
            if (m_LAS.Header.uiNumPointRecords == 0) {
                bFileWillNowBeDeletedAfterClose = true;
            }

            m_LAS.Close();
            m_LAS = null;

            // If no points were written, delete the empty output file.
            if (bFileWillNowBeDeletedAfterClose) {
                System.IO.File.Delete(strLASOutputFNForZeroPtsCleanup);
            }
        }

        public void ChangeTransformer(CALTEVO.Repository.Server.MO.GCTransformer transformer, bool bSrcToTarget)
        {
            // Must flush any pre-existing transformer.
            Flush();
            m_transformer = transformer;
            m_bSrcToTarget = bSrcToTarget;
            // With no transformer, only the overloads without x/y/z may be used afterwards; the
            // others throw.
            if (null == m_transformer) {
                m_ax = m_ay = m_az = null;
            } else {
                // Relies on Init having set m_nBufSizeInPoints.
                m_ax = new double[m_nBufSizeInPoints];
                m_ay = new double[m_nBufSizeInPoints];
                m_az = new double[m_nBufSizeInPoints];
            }
        }

        ///<summary>
        /// Stuff a predefined .NET struct LASPointFormat0 into a buffer that gets stuffed out as a las point when capacity is decently exceeded.
        ///</summary>
        public void AddToBuffer(LASPointFormat0 pt)
        {
            // Raw overloads and x/y/z overloads cannot be mixed; which one is allowed depends on
            // whether a transformer is set.
            if (null != m_transformer)
                throw new Exception("Init/AddToBuffer mismatch");

            if (m_bSuspended)
                Resume();

            // In raw mode the point's own quantized coordinates feed the bounds and Z sum
            // directly.
            if (pt.X > m_iMaxX)
                m_iMaxX = pt.X;
            if (pt.X < m_iMinX)
                m_iMinX = pt.X;
            if (pt.Y > m_iMaxY)
                m_iMaxY = pt.Y;
            if (pt.Y < m_iMinY)
                m_iMinY = pt.Y;
            if (pt.Z > m_iMaxZ)
                m_iMaxZ = pt.Z;
            if (pt.Z < m_iMinZ)
                m_iMinZ = pt.Z;

            m_dAccumElevScaled += pt.Z;

            // Convert 'last' return type (0x00) to 'only' (0x01);
            // this is a REQUIRED convention in the LAS spec.
            if (pt.ReturnNumber == 0)
                pt.RetDirEdgeInfo++;

            try {
                // A ReturnNumber outside 1..8 indexes out of range; the catch leaves such points
                // uncounted.
                m_auiNumPtsByReturn[pt.ReturnNumber - 1]++;
            } catch {
            }

            int iWritten = 0;

            // The layout is picked from the file's point format, not the struct passed in. A
            // format 0 point going to a format 1 file is copied field by field below.
            if (m_LAS.PointDataFormat == 0) {
                m_buf0[m_iBufCount] = pt;
                m_iBufCount++;
                // Writing exactly at capacity keeps m_iBufCount below the buffer length on every
                // add.
                if (m_iBufCount == m_nBufSizeInPoints) {
                    iWritten = m_LAS.WritePoints(m_buf0, m_iBufCount);
                    if (iWritten != m_iBufCount) {
                        throw new Exception("AddToBuffer00() requested: " + m_iBufCount + " wrote: " + iWritten);
                    }
                    m_iBufCount = 0;
                }
            } else {
                unsafe {
                    // Copies the first five ints (20 bytes) of pt into the format 1 slot. This
                    // assumes both structs share that leading layout.
                    fixed (LASPointFormat1* pfp = &(m_buf1[m_iBufCount])) {
                        int* pi0, pi1;
                        pi0 = (int*)pfp;
                        pi1 = (int*)(&pt);
                        for (int i = 0; i < 5; i++) {
                            *pi0++ = *pi1++;
                        }
                        *pi0++ = *pi0 = 0;
                    }
                }
                m_iBufCount++;
                if (m_iBufCount == m_nBufSizeInPoints) {
                    iWritten = m_LAS.WritePoints(m_buf1, m_iBufCount);
                    if (iWritten != m_iBufCount) {
                        throw new Exception("AddToBuffer01() requested: " + m_iBufCount + " wrote: " + iWritten);
                    }
                    m_iBufCount = 0;
                }
            }
        }

        ///<summary>
        /// Stuff a predefined .NET struct LASPointFormat1 into a buffer that gets stuffed out as a las point when capacity is decently exceeded.
        ///</summary>
        public void AddToBuffer(LASPointFormat1 pt)
        {
            if (null != m_transformer)
                throw new Exception("Init/AddToBuffer mismatch");

            if (m_bSuspended)
                Resume();

            if (pt.X > m_iMaxX)
                m_iMaxX = pt.X;
            if (pt.X < m_iMinX)
                m_iMinX = pt.X;
            if (pt.Y > m_iMaxY)
                m_iMaxY = pt.Y;
            if (pt.Y < m_iMinY)
                m_iMinY = pt.Y;
            if (pt.Z > m_iMaxZ)
                m_iMaxZ = pt.Z;
            if (pt.Z < m_iMinZ)
                m_iMinZ = pt.Z;

            m_dAccumElevScaled += pt.Z;

            // Convert 'last' return type (0x00) to 'only' (0x01);
            // this is a REQUIRED convention in the LAS spec.
            if (pt.ReturnNumber == 0)
                pt.RetDirEdgeInfo++;

            try {
                m_auiNumPtsByReturn[pt.ReturnNumber - 1]++;
            } catch {
                // Consume exception due to bad/missing attribute (i.e. point is classified as a TIN vertex)... just think how easily you caused an exception for THIS exception processing!!
            }

            int iWritten = 0;

            if (m_LAS.PointDataFormat == 1) {
                m_buf1[m_iBufCount] = pt;
                m_iBufCount++;
                if (m_iBufCount == m_nBufSizeInPoints) {
                    iWritten = m_LAS.WritePoints(m_buf1, m_iBufCount);
                    if (iWritten != m_iBufCount) {
                        throw new Exception("AddToBuffer11() requested: " + m_iBufCount + " wrote: " + iWritten);
                    }
                    m_iBufCount = 0;
                }
            } else {
                unsafe {
                    // Format 1 to format 0: only the shared first 20 bytes are copied, and the
                    // rest of pt is dropped.
                    fixed (LASPointFormat0* pfp = &(m_buf0[m_iBufCount])) {
                        int* pi0, pi1;
                        pi1 = (int*)(&pt);
                        pi0 = (int*)pfp;
                        for (int i = 0; i < 5; i++) {
                            *pi0++ = *pi1++;
                        }
                    }
                }
                m_iBufCount++;
                if (m_iBufCount == m_nBufSizeInPoints) {
                    iWritten = m_LAS.WritePoints(m_buf0, m_iBufCount);
                    if (iWritten != m_iBufCount) {
                        throw new Exception("AddToBuffer10() requested: " + m_iBufCount + " wrote: " + iWritten);
                    }
                    m_iBufCount = 0;
                }
            }
        }

        ///<summary>
        /// Stuff a predefined .NET struct LASPointFormat1 into a buffer that gets stuffed out as a las point when capacity is decently exceeded.
        ///</summary>
        public void AddToBuffer(LASPointFormat1 pt, double x, double y, double z)
        {
            // These overloads need a transformer. Bounds and the Z sum are skipped here;
            // TransformAndFlush updates them after quantizing.
            if (null == m_transformer)
                throw new Exception("Init/AddToBuffer mismatch");

            if (m_bSuspended)
                Resume();

            // Convert 'last' return type (0x00) to 'only' (0x01);
            // this is a REQUIRED convention in the LAS spec.
            if (pt.ReturnNumber == 0)
                pt.RetDirEdgeInfo++;

            try {
                m_auiNumPtsByReturn[pt.ReturnNumber - 1]++;
            } catch {
                // Consume exception due to bad/missing attribute (i.e. point is classified as a TIN vertex)... just think how easily you caused an exception for THIS exception processing!!
            }

            // Coordinates share the point's buffer index so the quantized results land back in the
            // matching record.
            m_ax[m_iBufCount] = x;
            m_ay[m_iBufCount] = y;
            m_az[m_iBufCount] = z;

            if (m_LAS.PointDataFormat == 1) {
                m_buf1[m_iBufCount] = pt;
                m_iBufCount++;
                if (m_iBufCount == m_nBufSizeInPoints) {
                    TransformAndFlush();
                }
            } else {
                unsafe {
                    fixed (LASPointFormat0* pfp = &(m_buf0[m_iBufCount])) {
                        int* pi0, pi1;
                        pi1 = (int*)(&pt);
                        pi0 = (int*)pfp;
                        for (int i = 0; i < 5; i++) {
                            *pi0++ = *pi1++;
                        }
                    }
                }
                m_iBufCount++;
                if (m_iBufCount == m_nBufSizeInPoints) {
                    TransformAndFlush();
                }
            }
        }

        ///<summary>
        /// Stuff a predefined .NET struct LASPointFormat0 into a buffer that gets stuffed out as a las point when capacity is decently exceeded.
        ///</summary>
        public void AddToBuffer(LASPointFormat0 pt, double x, double y, double z)
        {
            if (null == m_transformer)
                throw new Exception("Init/AddToBuffer mismatch");

            if (m_bSuspended)
                Resume();

            // Convert 'last' return type (0x00) to 'only' (0x01);
            // this is a REQUIRED convention in the LAS spec.
            if (pt.ReturnNumber == 0)
                pt.RetDirEdgeInfo++;

            try {
                m_auiNumPtsByReturn[pt.ReturnNumber - 1]++;
            } catch {
                // Consume exception due to bad/missing attribute (i.e. point is classified as a TIN vertex)... just think how easily you caused an exception for THIS exception processing!!
            }

            m_ax[m_iBufCount] = x;
            m_ay[m_iBufCount] = y;
            m_az[m_iBufCount] = z;

            if (m_LAS.PointDataFormat == 0) {
                m_buf0[m_iBufCount] = pt;
                m_iBufCount++;
                if (m_iBufCount == m_nBufSizeInPoints) {
                    TransformAndFlush();
                }
            } else {
                unsafe {
                    fixed (LASPointFormat1* pfp = &(m_buf1[m_iBufCount])) {
                        int* pi0, pi1;
                        pi0 = (int*)pfp;
                        pi1 = (int*)(&pt);
                        for (int i = 0; i < 5; i++) {
                            *pi0++ = *pi1++;
                        }
                        *pi0++ = *pi0 = 0;
                    }
                }
                m_iBufCount++;
                if (m_iBufCount == m_nBufSizeInPoints) {
                    TransformAndFlush();
                }
            }
        }

        /// <summary>
        /// Transforms the buffered coordinates, quantizes them into the point buffer, updates
        /// bounds and the Z sum, and writes the points.
        /// </summary>
        public void TransformAndFlush()
        {
            if (m_iBufCount > 0) {
                // Last batch of points might not completely fill buffer, and
                // trying to transform/flush with an unfilled buffer will hose ESRI's DLL calls...
                // so fill with entries of first point.
                if (m_iBufCount != m_ax.Length) {
                    double dup_ax, dup_ay, dup_az;
                    dup_ax = m_ax[0];
                    dup_ay = m_ay[0];
                    dup_az = m_az[0];
                    // Padding copies are transformed but never quantized or written; only the
                    // first m_iBufCount entries are used below.
                    for (int i = m_iBufCount; i < m_ax.Length; i++) {
                        m_ax[i] = dup_ax;
                        m_ay[i] = dup_ay;
                        m_az[i] = dup_az;
                    }
                }

                // Got a transformer.
                m_transformer.TransformPoints(ref m_ax, ref m_ay, ref m_az, m_bSrcToTarget);

                int iWritten = 0;

                // Quantize.
                if (m_formatID == 0) {
                    for (int i = 0; i < m_iBufCount; i++) {
                        // Convert the transformed doubles into output int's.
                        int x, y, z;
                        // Quantize: (world - offset) * 1/scale, truncated toward zero by the cast.
                        // Example: (115.007 - 100) * 100 = 1500.7 gives 1500.
                        x = (int)((m_ax[i] - m_LAS.Header.dXOffset) * m_LAS.Header.dXRecipScale);
                        if (x > m_iMaxX)
                            m_iMaxX = x;
                        if (x < m_iMinX)
                            m_iMinX = x;
                        m_buf0[i].X = x;

                        y = (int)((m_ay[i] - m_LAS.Header.dYOffset) * m_LAS.Header.dYRecipScale);
                        if (y > m_iMaxY)
                            m_iMaxY = y;
                        if (y < m_iMinY)
                            m_iMinY = y;
                        m_buf0[i].Y = y;

                        z = (int)((m_az[i] - m_LAS.Header.dZOffset) * m_LAS.Header.dZRecipScale);
                        if (z > m_iMaxZ)
                            m_iMaxZ = z;
                        if (z < m_iMinZ)
                            m_iMinZ = z;
                        m_buf0[i].Z = z;

                        m_dAccumElevScaled += z;
                    }
                    iWritten = m_LAS.WritePoints(m_buf0, m_iBufCount);
                } else {
                    for (int i = 0; i < m_iBufCount; i++) {
                        // Convert the transformed doubles into output int's.
                        int x, y, z;
                        x = (int)((m_ax[i] - m_LAS.Header.dXOffset) * m_LAS.Header.dXRecipScale);
                        if (x > m_iMaxX)
                            m_iMaxX = x;
                        if (x < m_iMinX)
                            m_iMinX = x;
                        m_buf1[i].X = x;

                        y = (int)((m_ay[i] - m_LAS.Header.dYOffset) * m_LAS.Header.dYRecipScale);
                        if (y > m_iMaxY)
                            m_iMaxY = y;
                        if (y < m_iMinY)
                            m_iMinY = y;
                        m_buf1[i].Y = y;

                        z = (int)((m_az[i] - m_LAS.Header.dZOffset) * m_LAS.Header.dZRecipScale);
                        if (z > m_iMaxZ)
                            m_iMaxZ = z;
                        if (z < m_iMinZ)
                            m_iMinZ = z;
                        m_buf1[i].Z = z;

                        m_dAccumElevScaled += z;
                    }
                    iWritten = m_LAS.WritePoints(m_buf1, m_iBufCount);
                }

                if (iWritten != m_iBufCount) {
                    throw new Exception("TransformAndFlush() requested: " + m_iBufCount + " wrote: " + iWritten);
                }

                m_iBufCount = 0;
            }
        }

        /// <summary>
        /// In transform mode the bounds change only at flush, so the buffer count also signals that
        /// points were added.
        /// </summary>
        public bool Started
        {
            get {
                return int.MinValue != m_iMaxX || m_iBufCount > 0;
            }
        }

        public void Suspend()
        {
            // Flushes before closing the writer so no buffered point is lost. m_LAS is kept for
            // Resume.
            Flush();
            m_ax = null;
            m_ay = null;
            m_az = null;
            m_buf0 = null;
            m_buf1 = null;
            m_LAS.PointWriter.Close();
            m_bSuspended = true;
        }

        public void Resume()
        {
            if (m_bSuspended) {
                // Seeking to the end makes later points append after those already written.
                m_LAS.PointWriter.Open(m_strLASFile, 0);
                m_LAS.PointWriter.Seek(0, (int)LAS_SEEK.FILE_END);
                if (m_formatID == 0) {
                    m_buf0 = new LASPointFormat0[m_nBufSizeInPoints];
                } else {
                    m_buf1 = new LASPointFormat1[m_nBufSizeInPoints];
                }
                // Coordinate arrays come back only in transform mode, matching Init and
                // ChangeTransformer.
                if (null != m_transformer) {
                    m_ax = new double[m_nBufSizeInPoints];
                    m_ay = new double[m_nBufSizeInPoints];
                    m_az = new double[m_nBufSizeInPoints];
                }
                m_bSuspended = false;
            }
        }

        public bool Suspended
        {
            get {
                return m_bSuspended;
            }
        }
    }
}
