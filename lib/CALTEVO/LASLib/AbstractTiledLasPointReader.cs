using System;

namespace CALTEVO.LASLib {

    /// <summary>
    /// enables reading of all tiles of a tiled LAS file.
    /// POINT DATA MUST BE UNCOMPRESSED!  read via tiles.  Also method to determine
    /// footprint of each tile.
    /// </summary>
    public class AbstractTiledLasPointReader : AbstractLasPointReader {
        /// <summary>
        /// A buffer size of 0 is passed because ReadTiles allocates a new point array sized to the
        /// tiles requested on every call.
        /// </summary>
        public AbstractTiledLasPointReader(LAS las):base(las,0){}

        //=== Public APIs
        // number of tiles in file
        public int NumberOfTiles { get { return m_las.TileLayoutInfo.usTileCols * m_las.TileLayoutInfo.usTileRows; } }
        // number of points in the indexed tile
        public uint GetNumberOfPointsForTile(uint nTile) { return m_las.TileLayoutInfo.tlo[nTile].length; }
        // read tiles where 0<= nTile < m_las.TileLayoutInfo.usTileCols * m_las.TileLayoutInfo.usTileRows
        public int ReadTiles(uint nStartTile, int nNumTiles) {
            //determine number of points needed to accommodate nNumTiles
            uint uiNum = 0;
            // Sums the point counts of tiles nStartTile through nStartTile + nNumTiles - 1. Every
            // tile in that range must be below NumberOfTiles, or the tlo lookup goes out of range.
            for (uint nTile = nStartTile; nTile < nStartTile + nNumTiles; nTile++)
                uiNum += GetNumberOfPointsForTile(nTile);
            // Returns before any allocation, so the arrays from the previous call stay in place.
            if (uiNum == 0) return 0;   //no points in the requested tiles

            object obj = null;
            byte bID = m_pointDataFormat;
            // The array is sized to the exact total. Points of the requested tiles then sit at
            // indices 0 to uiNum - 1 for GetPoint. Only the array for the file's format is
            // replaced.
            switch (bID) {
                case (0): m_fmt0Pnts = new LASPointFormat0[uiNum]; obj = m_fmt0Pnts; break;
                case (1): m_fmt1Pnts = new LASPointFormat1[uiNum]; obj = m_fmt1Pnts; break;
                default: throw new Exception("Invalid LAS Point Format");
            }
            return m_las.ReadTiles(nStartTile, obj, nNumTiles);
        }
        // return extent of tile in world coords
        public DRect GetFootprintForTile(uint nTile) {
            double xStart, yStart;
            ConvertFromInternalToWorld(m_las.TileLayoutInfo.iGridOriginX, m_las.TileLayoutInfo.iGridOriginY, out xStart, out yStart);
            // Tile size is stored in internal units. For example, uiTileSizeX 50000 with dXScale
            // 0.01 gives a tile 500 world units wide.
            double deltaX = (double)(m_las.TileLayoutInfo.uiTileSizeX) * m_las.Header.dXScale;
            double deltaY = (double)(m_las.TileLayoutInfo.uiTileSizeY) * m_las.Header.dYScale;
            DRect d=new DRect();

            // Tiles are numbered row by row. With 3 columns, tile 7 is row 2, column 1.
            uint r = nTile / (uint)m_las.TileLayoutInfo.usTileCols;
            uint c = nTile - (r * (uint)m_las.TileLayoutInfo.usTileCols);
            d.left = xStart + deltaX * c;
            d.right = d.left + deltaX;
            // The grid origin is the top-left corner, so rows step down in Y. With yStart 1000,
            // deltaY 500 and row 2, top is 0 and bottom is -500.
            d.top = yStart - deltaY * r;
            d.bottom = d.top - deltaY;
            return d;
        }
        // convert from internal representation to world
        public void ConvertFromInternalToWorld(int ix, int iy, out double dx, out double dy) {
            // World value is internal times scale plus offset. For example, 12345 * 0.01 + 0 =
            // 123.45.
            dx = ix * m_dXScale + m_dXOffset;
            dy = iy * m_dYScale + m_dYOffset;
        }
        //***hide normal ReadPoints method - no sense in calling this
        public override int ReadPoints() { return 0; }
    }
}
