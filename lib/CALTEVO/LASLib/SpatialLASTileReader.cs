using System;

namespace CALTEVO.LASLib {
    /// <summary>
    /// enables iterating over all tiles in a LAS file that intersect a spatial rectangle.
    /// Used to iterate over segments.  Also will let the calling app know if the tile
    /// intersects the spatial rectangle.  If the rectangle encloses all the points
    /// in the tile, the GetNext method does no filtering
    /// </summary>
    public class SpatialLASTileReader {

        private int m_ixs, m_iys;            //starting point of lidar scene (aka World2File)
        private int m_ixe, m_iye;            //end point of lidar scene (aka World2File)
        private double m_xs, m_ys, m_xe, m_ye;   //save double calcs - compare int later
        private int[] m_aCols, m_aRows;      //col,row index array
        private int[] m_anNdx;               //array of indices to tiles that are relevant
        private bool[] abPartial;            //true if tile not completely inside search region
        private int m_nTilesToRead;          //total number of elements in col, row, ndx, partial
        private int m_nNextTile;             //index into col, row, ndx, partial array
        private bool m_done = true;          //true if done reading tiles
        private LAS m_las;                  //the file
        private AbstractTiledLasPointReader m_atlpr;   //LAS method wrapper

        public bool Done { get { return m_done; } }

        /// <summary>
        /// starts the process returning the indicated tiles.  This acts on a single LAS file object.
        /// The LAS file must exist during entire process.  LAS file can be owned by another object, if necessary.
        /// GetPoints should these be the absolute points in the tile, even if some of the points lie outside the AOI
        /// </summary>
        /// <param name="xStart">AOI starting (west) X coor in world coords</param>
        /// <param name="xEnd">AOI ending (east) X coor in world coords</param>
        /// <param name="yStart">AOI starting (north) Y coor in world coords</param>
        /// <param name="yEnd">AOI ending (south) Y coor in world coords</param>
        public void Begin(LAS las, double xStart, double xEnd, double yStart, double yEnd) {
            m_done = true;  //assume the answer
            m_nNextTile = 0;
            m_las = las;
            m_atlpr = new AbstractTiledLasPointReader(las);     //create wrapper
            m_ixs = (int)((xStart - las.Header.dXOffset) * las.Header.dXRecipScale);
            m_ixe = (int)((xEnd - las.Header.dXOffset) * las.Header.dXRecipScale);
            m_iys = (int)((yStart - las.Header.dYOffset) * las.Header.dYRecipScale);
            m_iye = (int)((yEnd - las.Header.dYOffset) * las.Header.dYRecipScale);
            m_xs = xStart; m_ys = yStart; m_xe = xEnd; m_ye = yEnd;       //save double vals
            las.GetIntersectingTileInfo(m_ixs, m_iys, m_ixe, m_iye,
                out m_aCols, out m_aRows, out m_anNdx, out abPartial);
            m_nTilesToRead = 0;
            if (m_anNdx != null) {
                m_nTilesToRead = m_anNdx.Length;
            }
            else {      //no points in that area
                m_nTilesToRead = 0;
                return;
            }

            //get index of first non-empty tile
            m_nNextTile = GetNextNonEmptyTile(m_nNextTile);
            if (m_nNextTile >= 0 && m_nNextTile < m_nTilesToRead)
                m_done = false;
        }

        /// <summary>
        /// returns the 3D arrays of X, Y, and Z for all the tile's points that are inside the AOI.  
        /// If the AOI is smaller than the tile, the partialTile is true, and the tile has points outside
        /// the AOI, the returned points are only those within the AOI.
        /// </summary>
        /// <param name="ax">if bValidPts is true, will be double[nReadTotal] where nReadTotal=size of tile+buffer-outside AOI</param>
        /// <param name="ay">if bValidPts is true, will be double[nReadTotal] where nReadTotal=size of tile+buffer-outside AOI</param>
        /// <param name="az">if bValidPts is true, will be double[nReadTotal] where nReadTotal=size of tile+buffer-outside AOI</param>
        /// <returns>the number of points in the tile that are inside the AOI</returns>
        public int GetNext(ref double[] ax, ref double[] ay, ref double[] az) {
            //explode structure for efficiency
            AbstractLidarPointTSXYZCIRU pDF = new AbstractLidarPointTSXYZCIRU();
            bool bPartial;
            int nRead = GetNext(out bPartial);
            if (nRead == 0) return 0;   //shouldn't happen
            int nNum = 0;
            if (ax.Length < nRead) {
                ax = new double[nRead];
                ay = new double[nRead];
                az = new double[nRead];
            }
            for (int i = 0; i < nRead; i++) {
                m_atlpr.GetPoint(i, ref pDF);
                if (!bPartial || PointIsInside(pDF.X, pDF.Y)) {
                    ax[nNum] = pDF.X;
                    ay[nNum] = pDF.Y;
                    az[nNum++] = pDF.Z;
                }
            }
            return nNum;
        }

        /// <summary>
        /// returns the 3D arrays of X, Y, and Z for all the tile's points that are inside the AOI.  
        /// If the AOI is smaller than the tile, the partialTile is true, and the tile has points outside
        /// the AOI, the returned points are only those within the AOI.
        /// </summary>
        /// <param name="ax">if bValidPts is true, will be double[nReadTotal] where nReadTotal=size of tile+buffer-outside AOI</param>
        /// <param name="ay">if bValidPts is true, will be double[nReadTotal] where nReadTotal=size of tile+buffer-outside AOI</param>
        /// <param name="az">if bValidPts is true, will be int[nReadTotal] where nReadTotal=size of tile+buffer-outside AOI</param>
        /// <returns>the number of points in the tile that are inside the AOI</returns>
        public int GetNext(ref double[] ax, ref double[] ay, ref int[] az) {
            //explode structure for efficiency
            AbstractLidarPointF0XY pDF0 = new AbstractLidarPointF0XY();
            bool bPartial;
            int nRead = GetNext(out bPartial);
            if (nRead == 0) return 0;   //shouldn't happen
            int nNum = 0;
            if (ax.Length < nRead) {
                ax = new double[nRead];
                ay = new double[nRead];
                az = new int[nRead];
            }
            for (int i = 0; i < nRead; i++) {
                m_atlpr.GetPoint(i, ref pDF0);
                if (!bPartial || PointIsInside(pDF0.X, pDF0.Y)) {
                    ax[nNum] = pDF0.X;
                    ay[nNum] = pDF0.Y;
                    az[nNum++] = pDF0.Format0Point.Z;
                }
            }
            return nNum;
        }

        /// <summary>
        /// returns the 3D arrays of X, Y, and float Z for all the tile's points that are inside the AOI.  
        /// If the AOI is smaller than the tile, the partialTile is true, and the tile has points outside
        /// the AOI, the returned points are only those within the AOI.
        /// </summary>
        /// <param name="ax">if bValidPts is true, will be double[nReadTotal] where nReadTotal=size of tile+buffer-outside AOI</param>
        /// <param name="ay">if bValidPts is true, will be double[nReadTotal] where nReadTotal=size of tile+buffer-outside AOI</param>
        /// <param name="az">if bValidPts is true, will be float[nReadTotal] where nReadTotal=size of tile+buffer-outside AOI</param>
        /// <returns>the number of points in the tile that are inside the AOI</returns>
        public int GetNext(ref double[] ax, ref double[] ay, ref float[] az) {
            //explode structure for efficiency
            AbstractLidarPointXYZf pDF = new AbstractLidarPointXYZf();
            bool bPartial;
            int nRead = GetNext(out bPartial);
            if (nRead == 0) return 0;   //shouldn't happen
            int nNum = 0;
            if (ax.Length < nRead) {
                ax = new double[nRead];
                ay = new double[nRead];
                az = new float[nRead];
            }
            for (int i = 0; i < nRead; i++) {
                m_atlpr.GetPoint(i, ref pDF);
                if ( !bPartial || PointIsInside(pDF.X,pDF.Y)) {
                    ax[nNum] = pDF.X;
                    ay[nNum] = pDF.Y;
                    az[nNum++] = pDF.Z;
                }
            }
            return nNum;
        }
        /// <summary>
        /// This Get returns all the relevant point attribut arrays.
        /// </summary>
        public int GetNext(ref double[] ax, ref double[] ay, ref double[] az, ref UInt16[] aI,
            ref byte[] aRDEI, ref byte[] aClass, ref byte[] aFileMarker, ref UInt16[] aUserBitField, ref double[] aTime) {
            //explode structure for efficiency
            AbstractLidarPointF0XYZTime pDF = new AbstractLidarPointF0XYZTime();
            bool bPartial;
            int nRead = GetNext(out bPartial);
            if (nRead == 0) return 0;   //shouldn't happen
            int nNum = 0;
            if (ax.Length < nRead) {
                ax = new double[nRead];
                ay = new double[nRead];
                az = new double[nRead];
                aI = new UInt16[nRead];
                aRDEI = new byte[nRead];
                aClass = new byte[nRead];
                aFileMarker = new byte[nRead];
                aUserBitField = new UInt16[nRead];
                aTime = new double[nRead];
            }
            for (int i = 0; i < nRead; i++) {
                m_atlpr.GetPoint(i, ref pDF);
                if (!bPartial || PointIsInside(pDF.Format0Point.X, pDF.Format0Point.Y)) {
                    ax[nNum] = pDF.X;
                    ay[nNum] = pDF.Y;
                    az[nNum] = pDF.Z;
                    aI[nNum] = pDF.Format0Point.I;
                    aRDEI[nNum] = pDF.Format0Point.RetDirEdgeInfo;
                    aClass[nNum] = pDF.Format0Point.Classification;
                    aFileMarker[nNum] = pDF.Format0Point.FileMarker;
                    aUserBitField[nNum] = pDF.Format0Point.UserBitField;
                    aTime[nNum++] = pDF.GPSTime;
                }
            }
            return nNum;
        }
        private bool PointIsInside(double x, double y) { 
            return (x>=m_xs && x<=m_xe && y<=m_ys && y>=m_ye); 
        }
        private bool PointIsInside(int x, int y) {
            return (x >= m_ixs && x <= m_ixe && y <= m_iys && y >= m_iye);
        }
        /// <summary>
        /// read the tile in question, then advance to the next non-empty tile
        /// </summary>
        /// <param name="bPartial">set if tile is not completely inside the AOI. 
        ///                        that tile has points outside the AOI</param>
        /// <returns>number of points read</returns>
        private int GetNext(out bool bPartial) {
            if (m_done) throw new Exception("SpatialLASTileReader GetNext called when already done.");
            bPartial = abPartial[m_nNextTile];          //set partial flag
            int nReadTotal = m_atlpr.ReadTiles((uint)m_anNdx[m_nNextTile++], 1);
            //SKIP empty tiles
            m_nNextTile = GetNextNonEmptyTile(m_nNextTile);
            if (m_nNextTile < 0)
                m_done = true;      //no more tiles to try
            return nReadTotal;
        }

        //returns index of next non-empty tile from starting tile.  -1 if no more tiles
        private int GetNextNonEmptyTile(int nStartTile) {
            for (int i = nStartTile; i < m_nTilesToRead; i++)
                if (m_las.TileLayoutInfo.tlo[m_anNdx[i]].length > 0)
                    return i;
            return -1;
        }
    }
}
