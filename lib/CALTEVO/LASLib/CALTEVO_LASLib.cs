using System;
using System.IO;

namespace CALTEVO.LASLib
{
    /// <summary>
    /// Tis class takes as input an LAS file, and outputs a new LAS file 
    /// where the points are clustered into square tiles.  Header information 
    /// related to the min and max vals of Latitude, Longitude and Altitde are 
    /// set so that they import into ArcGIS 10 as MultiPoint data with Z negative-elevation Enabled.  
    /// 
    /// </summary>
    public class LASTiler
    {
        private LAS m_lasIn;
        private LAS m_lasOut;
        private string m_strInFile;
        private string m_strOutFile;
        private uint[] m_auiRGBHist;
        private int m_iMaxBufSize;      //input max buf size in bytes, 0 for default
        private double m_dGSD;

        private Array m_aInPts;
        private Array m_aOutPts;
        private int[] m_aiTileID;

        private BinaryReader m_brTLUT;          //tile-look-up-table binaryreader

        private class TLDEntry
        {
            public uint count;          //number of points in tile
            public uint firstNdx;      //file index of 1st point contributing to the tile
            public uint lastNdx;       //last file index of a point contributing to the tile
            public uint bufOffset;     //index of 1st point in the buffer
            public Int64 fileOffset;    //byte offset of the tile 
            public TLDEntry()
            {
                count = 0;
                firstNdx = lastNdx = bufOffset = uint.MaxValue;
                fileOffset = Int64.MaxValue;
            }
        }

        private int m_nAvgElevScaled = int.MinValue;
        private double m_dAvgElevWorld = double.NegativeInfinity;

        public LASTiler(string strInFile, string strOutFile, double dGSD, int iMaxBufSizeMbytes)
        {
            m_strInFile = strInFile;
            m_strOutFile = strOutFile;
            m_dGSD = dGSD;

            if (0 == iMaxBufSizeMbytes)
            {
                //default is 100 megabytes
                Microsoft.Win32.RegistryKey RegKey = Microsoft.Win32.Registry.LocalMachine;
                RegKey = RegKey.OpenSubKey(@"Software\CALTEVO\LASTiler");
                m_iMaxBufSize = 1024 * 1024 * (RegKey == null ? 100 : (int)RegKey.GetValue("MaxBufSizeMbytes", 100));
                if (RegKey != null)
                    RegKey.Close();
            }
            else
                m_iMaxBufSize = iMaxBufSizeMbytes * 1024 * 1024;
        }

        public string InFile
        {
            get { return m_strInFile; }
        }

        public string OutFile
        {
            get { return m_strOutFile; }
        }

        public double AverageElevationWorld
        {
            get
            {
                return m_dAvgElevWorld;
            }
        }

        public int AverageElevationScaled
        {
            get
            {
                return m_nAvgElevScaled;
            }
        }

        public uint[] auiRGBHist
        {
            get
            {
                return m_auiRGBHist;
            }
        }

        public double InputGSD
        {
            get
            {
                return m_dGSD;
            }
        }

        public int MaxBufSize
        {
            get
            {
                return m_iMaxBufSize;
            }
        }

        public bool Tile(out uint nNumPoints, out double dMaxDensity, out uint [] auiIHist)
        {
            dMaxDensity = 0.0;
            nNumPoints = 0;
            double dAvgElevWorldSum = 0.0;
            auiIHist = new uint[65536];
            m_lasIn = new LAS();
            m_lasIn.OpenRead(m_strInFile);
            LASHdr hdrIn = m_lasIn.Header;

            if (0 == hdrIn.uiNumPointRecords)       //bail if no points are present
            {
                m_lasIn.Close();
                return true;
            }
            uint uiPtSpacingInPix;
            if (0.0 == m_dGSD)          //0 means determine it, otherwise, idiot user gave us a forced value
            {
                uiPtSpacingInPix = m_lasIn.CalcSimpleNormalizedPtSpacing();
                m_dGSD = hdrIn.dXScale * uiPtSpacingInPix;
            }
            else
            {
                uiPtSpacingInPix = (uint)Math.Round(m_dGSD * hdrIn.dXRecipScale);
            }

            bool bRGBAvail = false;
            if (bRGBAvail = isRGBAvailable())
                m_auiRGBHist = new uint[65536];

            LASTileInfo ltiQuadrants = new LASTileInfo();
            ltiQuadrants.iGridOriginX = (int)Math.Round((hdrIn.dMinX - hdrIn.dXOffset) * hdrIn.dXRecipScale);
            ltiQuadrants.iGridOriginY = (int)Math.Round((hdrIn.dMaxY - hdrIn.dYOffset) * hdrIn.dYRecipScale);
            int iMaxEasting = (int)Math.Round((hdrIn.dMaxX - hdrIn.dXOffset) * hdrIn.dXRecipScale);
            int iMinNorthing = (int)Math.Round((hdrIn.dMinY - hdrIn.dYOffset) * hdrIn.dYRecipScale);

            //Since we're using the extents in World Coordinates to infer our Easting and Northing, we need
            //to make the extents ver so slightly wider, so that no values are aliased onto the edge of the tile grid
            //As a by-product of this, we ensure that several extra contributing pixels are included in each tile generated
            //Thus ensuring a roll-up that doesnt split the grid produces more of an emphasis on seamless roll-up
            ltiQuadrants.iGridOriginX--;
            ltiQuadrants.iGridOriginY++;
            iMaxEasting++;
            iMinNorthing--;

            uint uiTotalWidthInPix = (uint)(iMaxEasting - ltiQuadrants.iGridOriginX + 1);
            uint uiTotalHeightInPix = (uint)(ltiQuadrants.iGridOriginY - iMinNorthing + 1);

            if (hdrIn.uiNumPointRecords < 16384)
            {
                ltiQuadrants.uiTileSizeX = uiTotalWidthInPix;
                ltiQuadrants.uiTileSizeY = uiTotalHeightInPix;
                ltiQuadrants.usTileCols = ltiQuadrants.usTileRows = 1;
            }
            else
            {
                //Set the size of a tile to 128 times the expected point spacing of the data
                ltiQuadrants.uiTileSizeX = (uint)128 * uiPtSpacingInPix;              //Basic tile sizes at 20pts/m^2 = 32768 points
                ltiQuadrants.uiTileSizeY = (uint)128 * uiPtSpacingInPix;

                //Determine how many tiles we need to account for all our 
                ltiQuadrants.usTileCols = (ushort)Math.Ceiling((double)uiTotalWidthInPix / (double)ltiQuadrants.uiTileSizeX);
                ltiQuadrants.usTileRows = (ushort)Math.Ceiling((double)uiTotalHeightInPix / (double)ltiQuadrants.uiTileSizeY);
            }
            uint nTotalTiles = (uint)ltiQuadrants.usTileCols * ltiQuadrants.usTileRows;

            //split into at least 1024 tiles if the average num-pts-per-tile is > 256k
            if (m_lasIn.Header.uiNumPointRecords / nTotalTiles > 262144)
            {
                while (nTotalTiles < 1024 && ltiQuadrants.uiTileSizeX > 1 && ltiQuadrants.uiTileSizeY > 1)
                {
                    ltiQuadrants.uiTileSizeX /= 2;
                    ltiQuadrants.uiTileSizeY /= 2;
                    ltiQuadrants.usTileCols = (ushort)Math.Ceiling((double)uiTotalWidthInPix / (double)ltiQuadrants.uiTileSizeX);
                    ltiQuadrants.usTileRows = (ushort)Math.Ceiling((double)uiTotalHeightInPix / (double)ltiQuadrants.uiTileSizeY);
                    nTotalTiles = (uint)ltiQuadrants.usTileCols * ltiQuadrants.usTileRows;
                }
            }

            m_lasOut = new LAS();
            try
            {
                m_lasOut.OpenWrite(m_strOutFile);
            }
            catch
            {
                m_lasIn.Close();
                return false;
            }

            LASHdr hdr = m_lasIn.Header;
            hdr.strSystemID = "CALTEVO";
            hdr.strAuthoringSw = "LIDAR1 tiled";

            //for open and write fstreams
            string strTempFile = System.IO.Path.GetTempFileName();
            System.IO.File.Delete(strTempFile);
            uint n = 0;
            string strTLTfile;
            do       //need to loop around the exists function since GetTempFilename doesnt checkfor existing files, switching back and forth due to mram reboot could have thrown us off
            {
                strTLTfile = Path.Combine(Path.GetDirectoryName(strTempFile), Path.GetFileNameWithoutExtension(strTempFile) + (n++).ToString() + ".tlt");
            } while (System.IO.File.Exists(strTLTfile));

            FileStream fsTLUT = new FileStream(strTLTfile, FileMode.CreateNew, FileAccess.Write, FileShare.None, 1024 * 1024);
            BinaryWriter brwTLUT = new BinaryWriter(fsTLUT);

            TLDEntry[] aTLD = new TLDEntry[nTotalTiles];         //tile lookup table - identifies number of points in each tile, firstNdx in the file contributing to a tile, and the lastNDx
            for (int ti = 0; ti < nTotalTiles; ti++)
                aTLD[ti] = new TLDEntry();

            if (m_lasIn.PointDataFormat == 0)
                m_aInPts = new LASPointFormat0[1024 * 1024];
            else
                m_aInPts = new LASPointFormat1[1024 * 1024];

            m_aiTileID = new Int32[1024 * 1024];
            int nPtsCtr = 0;
            UInt32 nFileIndex = 0;

            int nInPts;      //number read
            do
            {
                int ptIdx;
                UInt32 ulTileID;

                if (m_lasIn.PointDataFormat == 0)       //cast array of points to known type after they are readn
                {
                    LASPointFormat0[] inPts = (LASPointFormat0[])m_aInPts;
                    nInPts = m_lasIn.ReadPoints(inPts);         //returns number requested if all is well

                    if (nInPts == 0)
                        break;

                    for (ptIdx = 0; ptIdx < nInPts; ptIdx++)
                    {
                        //get the TileID
                        int Easting = (int)(inPts[ptIdx].X - ltiQuadrants.iGridOriginX) / (int)ltiQuadrants.uiTileSizeX;
                        int Northing = (int)(ltiQuadrants.iGridOriginY - inPts[ptIdx].Y) / (int)ltiQuadrants.uiTileSizeY;
                        ulTileID = (uint)(Northing * ltiQuadrants.usTileCols + Easting);

                        //store the tileID in our buffered tile identifier in our member variable list so we dont have to find it twice
                        brwTLUT.Write(ulTileID);            //ulTileID
                        try
                        { aTLD[ulTileID].count++; }
                        catch
                        {
                            double dTP_X = inPts[ptIdx].X * hdrIn.dXScale + hdrIn.dXOffset;
                            double dTP_Y = inPts[ptIdx].Y * hdrIn.dYScale + hdrIn.dYOffset;
                            string strError = dTP_X.ToString() + ", " + dTP_Y.ToString() + " is outside header MBR";
                            throw new Exception(strError);
                        }

                        if (1 == aTLD[ulTileID].count)         //need first and last indices for reading, so set up first now
                            aTLD[ulTileID].firstNdx = nFileIndex;

                        aTLD[ulTileID].lastNdx = nFileIndex++;        //and now make sure this last index points to the last point so far

                        //final, gather 16-bit Intensity Histogram
                        auiIHist[inPts[ptIdx].I]++;

                        //collect the average elevation
                        dAvgElevWorldSum += (double)inPts[ptIdx].Z;

                    }   //for (int ptIdx = 0; ptIdx < nInPts; ptIdx++)

                }
                else            //plain old point record 1, data is already populated, retain color info
                {
                    if (!bRGBAvail)
                    {
                        LASPointFormat1[] inPts = (LASPointFormat1[])m_aInPts;
                        nInPts = m_lasIn.ReadPoints(inPts);

                        if (nInPts == 0)
                            break;

                        for (ptIdx = 0; ptIdx < nInPts; ptIdx++)
                        {
                            //get the TileID
                            int Easting = (int)(inPts[ptIdx].X - ltiQuadrants.iGridOriginX) / (int)ltiQuadrants.uiTileSizeX;
                            int Northing = (int)(ltiQuadrants.iGridOriginY - inPts[ptIdx].Y) / (int)ltiQuadrants.uiTileSizeY;
                            ulTileID = (uint)(Northing * ltiQuadrants.usTileCols + Easting);

                            //store the tileID in our buffered tile identifier in our member variable list so we dont have to find it twice
                            brwTLUT.Write(ulTileID);            //ulTileID
                            try
                            { aTLD[ulTileID].count++; }
                            catch
                            {
                                double dTP_X = inPts[ptIdx].X * hdrIn.dXScale + hdrIn.dXOffset;
                                double dTP_Y = inPts[ptIdx].Y * hdrIn.dYScale + hdrIn.dYOffset;
                                string strError = dTP_X.ToString() + ", " + dTP_Y.ToString() + " is outside header MBR";
                                throw new Exception(strError);
                            }

                            if (1 == aTLD[ulTileID].count)     //need first and last indices for reading, so set up first now
                                aTLD[ulTileID].firstNdx = nFileIndex;

                            aTLD[ulTileID].lastNdx = nFileIndex++;     //and now make sure this last index points to the last point so far

                            //final, gather 16-bit Intensity Histogram
                            auiIHist[inPts[ptIdx].I]++;

                            //collect the average elevation
                            dAvgElevWorldSum += inPts[ptIdx].Z;
                        }   //for (int ptIdx = 0; ptIdx < nInPts; ptIdx++)
                    }
                    else
                    {
                        LASPointFormat1[] inPts = (LASPointFormat1[])m_aInPts;
                        nInPts = m_lasIn.ReadPoints(inPts);
                        if (nInPts == 0)
                            break;

                        uint ul;
                        for (ptIdx = 0; ptIdx < nInPts; ptIdx++)
                        {
                            //get the TileID
                            int Easting = (int)(inPts[ptIdx].X - ltiQuadrants.iGridOriginX) / (int)ltiQuadrants.uiTileSizeX;
                            int Northing = (int)(ltiQuadrants.iGridOriginY - inPts[ptIdx].Y) / (int)ltiQuadrants.uiTileSizeY;
                            ulTileID = (uint)(Northing * ltiQuadrants.usTileCols + Easting);

                            //store the tileID in our buffered tile identifier in our member variable list so we dont have to find it twice
                            brwTLUT.Write(ulTileID);            //ulTileID
                            try
                            { aTLD[ulTileID].count++; }
                            catch
                            {
                                double dTP_X = inPts[ptIdx].X * hdrIn.dXScale + hdrIn.dXOffset;
                                double dTP_Y = inPts[ptIdx].Y * hdrIn.dYScale + hdrIn.dYOffset;
                                string strError = dTP_X.ToString() + ", " + dTP_Y.ToString() + " is outside header MBR";
                                throw new Exception(strError);
                            }

                            if (1 == aTLD[ulTileID].count)     //need first and last indices for reading, so set up first now
                                aTLD[ulTileID].firstNdx = nFileIndex;

                            aTLD[ulTileID].lastNdx = nFileIndex++;     //and now make sure this last index points to the last point so far

                            //final, gather 16-bit Intensity Histogram
                            auiIHist[inPts[ptIdx].I]++;

                            //collect the average elevation
                            dAvgElevWorldSum += inPts[ptIdx].Z;

                            //RGB - color
                            ul = (uint)BitConverter.DoubleToInt64Bits(inPts[ptIdx].GPSTime);
                            m_auiRGBHist[(byte)(ul & 0x000000ff)]++;
                            ul >>= 8;
                            m_auiRGBHist[(byte)(ul & 0x000000ff)]++;
                            ul >>= 8;
                            m_auiRGBHist[(byte)(ul & 0x000000ff)]++;
                        }
                    }
                }
                nPtsCtr += nInPts;
            } while (nInPts == m_aInPts.Length);


            try
            {
                double dAvgElevWorld = dAvgElevWorldSum / m_lasIn.Header.uiNumPointRecords;
                m_nAvgElevScaled = (int)Math.Round(dAvgElevWorld);
                m_dAvgElevWorld = dAvgElevWorld * m_lasIn.Header.dZScale + m_lasIn.Header.dZOffset;
            }
            catch { }

            brwTLUT.Close();        //close write stream handles
            fsTLUT.Close();

            fsTLUT = new FileStream(strTLTfile, FileMode.Open, FileAccess.Read);
            m_brTLUT = new BinaryReader(fsTLUT);

            //Note: not all entries in the bufies will have valid data, but we write them anyways so we can read indices based on file location
            aTLD[0].fileOffset = 0;
            int nPtRecLen;
            if (m_lasIn.PointDataFormat == 0)
                nPtRecLen = 20;
            else
                nPtRecLen = 28;

            for (int ti = 1; ti < nTotalTiles; ti++)
                aTLD[ti].fileOffset = aTLD[ti - 1].fileOffset + nPtRecLen * aTLD[ti - 1].count;

            //Now bully the header into using the previously determined MBR.
            UInt32 nTilesWithMaxPts = 0;
            ltiQuadrants.tlo = new LASTileInfo.TileLengthOffset[nTotalTiles];
            for (int ti = 0; ti < nTotalTiles; ti++)
            {
                ltiQuadrants.tlo[ti] = new LASTileInfo.TileLengthOffset();
                ltiQuadrants.tlo[ti].length = aTLD[ti].count;
                nNumPoints += aTLD[ti].count;
                if (aTLD[ti].count > nTilesWithMaxPts)
                    nTilesWithMaxPts = aTLD[ti].count;
                ltiQuadrants.tlo[ti].offset = aTLD[ti].fileOffset;
            }

            //Calculate the Max density of the tiles in Pts/m_squared.
            //Doesnt seem like a very useful metric, for the area is determined by our tiling scheme which aint all that meaningful to users.  
            //keeping it for namesake, but not doing much with it
            double dAreaInM_squared = hdrIn.dXScale * ltiQuadrants.uiTileSizeX * (hdrIn.dYScale * ltiQuadrants.uiTileSizeY);
            if (dAreaInM_squared > 0.0 && nTilesWithMaxPts >= 1)
                dMaxDensity = nTilesWithMaxPts / dAreaInM_squared;
            else
                dMaxDensity = 0.0;

            //Write outthe header and seek past it so we can start writing out points
            m_lasOut.WriteHeader(hdr, ltiQuadrants);

            //In-core buffers are sized in bytes from -i command-line option, or registry
            int iMaxBufSize = m_iMaxBufSize;
            int iMaxPtsInBuf = iMaxBufSize / nPtRecLen;

            if (iMaxPtsInBuf > m_lasIn.Header.uiNumPointRecords)   //if larger than we need, we're over allocating
                iMaxPtsInBuf = (int)m_lasIn.Header.uiNumPointRecords;
            if (nInPts > iMaxPtsInBuf)                      //but despite what we thought, we need to keep this buffer around to do our work (read, re-order, write)
                iMaxPtsInBuf = nInPts;
            if (nTilesWithMaxPts > iMaxPtsInBuf)            //the output buffer must hold at least the largest single tile
                iMaxPtsInBuf = (int)nTilesWithMaxPts;

            int iStartTileID = 0;

            GC.Collect();

            if (m_lasIn.PointDataFormat == 0)
                m_aOutPts = new LASPointFormat0[iMaxPtsInBuf];
            else
                m_aOutPts = new LASPointFormat1[iMaxPtsInBuf];

            do
            {
                int istartStartTileID = iStartTileID;
                uint nFirstNdx, nLastNdx;       //desired indices to load

                //Can we read every tile in our file into memory at once, then write them sequentially.
                determineLastTile(aTLD, istartStartTileID, iMaxPtsInBuf, nPtRecLen, out iStartTileID, out nFirstNdx, out nLastNdx);

                populateTiles(nFirstNdx, nLastNdx, aTLD);

                iStartTileID++;         //set to the next tile
            } while (iStartTileID < nTotalTiles);

            m_lasOut.updateTimeStampVLR();

            m_lasIn.Close();
            m_lasOut.Close();
            m_brTLUT.Close();
            fsTLUT.Close();

            File.Delete(strTLTfile);
            File.Delete(strTempFile);

            return true;
        }

        //We alwasy start at iTIDstart, and work our way down to iTIDend
        static private void determineLastTile(TLDEntry[] TLD, int iTIDstart, int nOutBufSzInPts, int nPtSz, out int iTIDend, out uint nFirstNdx, out uint nLastNdx)
        {
            int nTiles = TLD.Length;

            uint nThisTilesCount = TLD[iTIDstart].count;

            iTIDend = iTIDstart;

            if (0 == nThisTilesCount)
            {
                nFirstNdx = 0x7fffffff;
                nLastNdx = 0;
            }
            else
            {
                nFirstNdx = TLD[iTIDstart].firstNdx;
                nLastNdx = TLD[iTIDstart].lastNdx;
            }

            //Okay - while we still arent at the end of the array and while we still have room in the output buffer, increment the iTIDend
            //This may be the most elegent method ever
            while (iTIDend < nTiles - 1 && (nOutBufSzInPts >= (TLD[iTIDend + 1].count + nThisTilesCount)))
            {
                iTIDend++;
                if ((0 != TLD[iTIDend].count))
                {
                    nThisTilesCount += TLD[iTIDend].count;
                    if (nFirstNdx > TLD[iTIDend].firstNdx)
                        nFirstNdx = TLD[iTIDend].firstNdx;
                    if (nLastNdx < TLD[iTIDend].lastNdx)
                        nLastNdx = TLD[iTIDend].lastNdx;
                }
            }

            for (int ti = 0; ti < nTiles; ti++)
                TLD[ti].bufOffset = uint.MaxValue;

            for (int ti = iTIDstart; ti <= iTIDend; ti++)
                TLD[ti].bufOffset = (uint)((TLD[ti].fileOffset - TLD[iTIDstart].fileOffset) / nPtSz);
        }

        //This routine takes the input file, seeks to the nFirstNdx position and starts RW Operations
        //It reads a block, finds its tile Index from aTI, then writes to the appropriate area in the output que
        void populateTiles(uint nFirstNdx, uint nLastNdx, TLDEntry[] TLD)
        {
            if (nFirstNdx > nLastNdx)
                throw new Exception("Inconsistent indices in LASTiler.populateTiles()");

            m_lasIn.Seek(nFirstNdx, SeekOrigin.Begin);      //move to desired block
            m_brTLUT.BaseStream.Seek(nFirstNdx * sizeof(UInt32), SeekOrigin.Begin);   //tile-file-index must also be advanced

            int fi = m_lasIn.Header.byPointDataFormatID == 0 ? 0 : 1;    //maybe the points should be read as the actual type, fi==0 means pt format 0

            uint nMaxPtsInBuf;     //output routines only see one tile at a time, but we need to buffer as many as we can to build those tiles
            LASPointFormat0[] InPtsFmt0 = null;
            LASPointFormat0[] OutPtsFmt0 = null;

            LASPointFormat1[] InPtsFmt1 = null;
            LASPointFormat1[] OutPtsFmt1 = null;

            if (fi == 0)
            {
                InPtsFmt0 = (LASPointFormat0[])m_aInPts;              //used when ReadPoints is called
                OutPtsFmt0 = (LASPointFormat0[])m_aOutPts;
                nMaxPtsInBuf = (uint)InPtsFmt0.Length;
            }
            else
            {
                InPtsFmt1 = (LASPointFormat1[])m_aInPts;
                OutPtsFmt1 = (LASPointFormat1[])m_aOutPts;
                nMaxPtsInBuf = (uint)InPtsFmt1.Length;
            }

            uint PtsInBuf = 0;
            uint BuffAvail = nLastNdx - nFirstNdx + 1;       //according to the tileIDs, this is the number of points in the Ques, due to input que length, they wont all be collected in one pass, so retain value
            int ptIdx;
            uint nChunk = BuffAvail;
            do
            {
                if (BuffAvail > nMaxPtsInBuf)
                    nChunk = nMaxPtsInBuf;
                else
                    nChunk = BuffAvail;

                //read in the list of every point's tileID that we're about to read
                for (ptIdx = 0; ptIdx < nChunk; ptIdx++)
                    m_aiTileID[ptIdx] = m_brTLUT.ReadInt32();       //m_lasIn.Seek is used in ReadPoints, so it's okay that it's already past the 1st chunks worth of Tile IDs

                BuffAvail -= nChunk;      //keep track of any remaining points to buffer

                int ti;     //tileIdx

                if (fi == 0)            //input pts of format 0:
                {
                    //Read points into buffers - all of them, until its exhausted the ondisk tile list
                    int nInPts = m_lasIn.ReadPoints(InPtsFmt0);
                    if (nInPts < nChunk)
                        throw new Exception("Mismatch between TLUT and LAS reads");

                    for (ptIdx = 0; ptIdx < nChunk; ptIdx++)
                    {
                        //Get the tileIndex
                        ti = m_aiTileID[ptIdx];
                        //Test tile state for inclusion
                        if (TLD[ti].bufOffset != uint.MaxValue)
                        {
                            OutPtsFmt0[TLD[ti].bufOffset++] = InPtsFmt0[ptIdx];
                            PtsInBuf++;
                        }
                    }
                }
                else         //fi == 1        Input pts of format 1
                {
                    //Read points into buffers - all of them, until its exhausted the ondisk tile list
                    int nInPts = m_lasIn.ReadPoints(InPtsFmt1);
                    if (nInPts < nChunk)
                        throw new Exception("Mismatch between TLUT and LAS reads");

                    for (ptIdx = 0; ptIdx < nChunk; ptIdx++)
                    {
                        //Get the tileIndex
                        ti = m_aiTileID[ptIdx];
                        //Test tile state for inclusion
                        if (TLD[ti].bufOffset != uint.MaxValue)
                        {
                            OutPtsFmt1[TLD[ti].bufOffset++] = InPtsFmt1[ptIdx];
                            PtsInBuf++;
                        }
                    }
                }

            } while (BuffAvail > 0);

            //Write out the points in buffers that used for input - though it might be slightly slower due to extra buffer copying (2nd buffer required) the code may be easier to read
            uint ptsWritten = 0;
            if (fi == 0)
                ptsWritten = (uint)m_lasOut.WritePoints(OutPtsFmt0, (int)PtsInBuf);
            else
                ptsWritten = (uint)m_lasOut.WritePoints(OutPtsFmt1, (int)PtsInBuf);

            if (ptsWritten != PtsInBuf)
                throw new SystemException("Tiler 1stNdx: " + nFirstNdx.ToString() + " LastNdx: " + nLastNdx.ToString() + "rqstd: " + PtsInBuf.ToString() + " wrote: " + ptsWritten.ToString());

        }   //End void PopulateTiles

        bool isRGBAvailable()
        {
            bool bRGB = true;

            if (1 != m_lasIn.PointDataFormat)     //point type 0 will not have a pt format 7 because it dont have enough room for one
                return false;

            int nPtsToTest = 10;
            LASPointFormat1[] aPtsTest = new LASPointFormat1[nPtsToTest];
            nPtsToTest = m_lasIn.ReadPoints(aPtsTest);
            m_lasIn.Seek(0, SeekOrigin.Begin);
            if (0 == nPtsToTest)
                return false;       //weirdo point file with no points

            for (int ti = 0; ti < nPtsToTest; ti++)
            {
                UInt64 ul = (UInt64)BitConverter.DoubleToInt64Bits(aPtsTest[ti].GPSTime);
                if ((ul & 0xffffffff00000000) != 0xcacacaca00000000)
                {
                    bRGB = false;
                    break;
                }
            }
            return bRGB;
        }
    }   //End classs Las Tiler
}
