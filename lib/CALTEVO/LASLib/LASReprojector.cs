using System;
using QuaneRex;
using CALTEVO.Repository.Server.MO;
using ESRI.MapObjects2.Core;      //for PCS

namespace CALTEVO.LASLib {
    public class LASReprojector {
        public string strInFile;    //input file name
        public string strOutFile;   //output file name
        public GCTransformer gcTransformer;     //transformer object
        Array m_aInPts=null;        //point file input array
        public UInt16 SrcID;        //mode 2 from LAS, set SrcID
        public bool bSetSrcID;      //mode 2 from LAS, set SrcID
        
        public LASReprojector() {bSetSrcID = false;}

        //=========================================================
        public void Run() {
            LAS las = new LAS();     //input file
            las.OpenRead(strInFile); //open LAS file
            LAS lasOut = new LAS();   //output file
            lasOut.OpenWrite(strOutFile); //open LAS file

            //=== Determine if disk space is adequate - fail if not.
            long nMinDiskSpaceNeeded = (long)(((long)las.Header.uiNumPointRecords * (long)las.Header.usPointDataRecordLen + (long)las.Header.uiOffsetToData) * 1.2);
            long nFreeSpace = NetworkShare.GetFreeDiskSpace(System.IO.Path.GetDirectoryName(strOutFile));
            if (nFreeSpace < nMinDiskSpaceNeeded)
                throw new Exception(string.Format("Inadequate disk space at {0}", System.IO.Path.GetDirectoryName(strOutFile)));

            //=== Determine if vertical transformation is valid - fail if not
            if (!gcTransformer.VertTransformValidFwd)
                throw new Exception(string.Format("Invalid vertical transform: {0}", strOutFile));
            
            //=== Store EPSG Code in the LAS header
            LASHdr hdr = las.Header;    //get the header
            Int16 nCode = -1;
            object oTgtProjection = gcTransformer.TgtMapObjectCoordSys;
            bool bGeographic = false;   //true if output file is geographic
            if (oTgtProjection is ESRI.MapObjects2.Core.ProjCoordSys) {
                nCode = (Int16)((ProjCoordSys)oTgtProjection).Type;
            }
            else if (oTgtProjection is ESRI.MapObjects2.Core.GeoCoordSys) {
                nCode=(Int16)((GeoCoordSys)oTgtProjection).Type;
                bGeographic = true;     //set flag
            }
            hdr.EPSGCode = nCode;

            //=== Set the scales and offsets
            if (bGeographic) {
                //out scale may not be 0.01.  For geographic outputs, set it to 0.0000001
                hdr.dXScale = 0.0000001; hdr.dXRecipScale = 10000000;
                hdr.dYScale = 0.0000001; hdr.dYRecipScale = 10000000;
            }
            else {   //keep the X and Y scales at 0.01
                hdr.dXScale = 0.01; hdr.dXRecipScale = 100;
                hdr.dYScale = 0.01; hdr.dYRecipScale = 100;
                //*** set the Z scale too for non-geographic outputs.
                hdr.dZScale = 0.001; hdr.dZRecipScale = 1000;
            }
            hdr.dXOffset = hdr.dYOffset = hdr.dZOffset = 0;

            //*** set system name, authoring software
            hdr.strSystemID = "CALTEVO";
            hdr.strAuthoringSw = "LAS Reprojector";
            
            //=== Write the header with or without the tile layout info
            //    (kept where the horizontal coordinates stay, its grid in the output's scales and offsets)
            LASTileInfo ltInfo = las.TileLayoutInfo;
            if (ltInfo != null && GCTransformer.HorizCoordinateSystemsAreSame(gcTransformer.SrcMapObjectsCoordSys, oTgtProjection)) {
                ltInfo.iGridOriginX = (int)Math.Round((ltInfo.iGridOriginX * las.Header.dXScale + las.Header.dXOffset - hdr.dXOffset) / hdr.dXScale);
                ltInfo.iGridOriginY = (int)Math.Round((ltInfo.iGridOriginY * las.Header.dYScale + las.Header.dYOffset - hdr.dYOffset) / hdr.dYScale);
                ltInfo.uiTileSizeX = (uint)Math.Round(ltInfo.uiTileSizeX * las.Header.dXScale / hdr.dXScale);
                ltInfo.uiTileSizeY = (uint)Math.Round(ltInfo.uiTileSizeY * las.Header.dYScale / hdr.dYScale);
                lasOut.WriteHeader(hdr, ltInfo);
            }
            else
                lasOut.WriteHeader(hdr);
                
            LASBufferedWriter wr = new LASBufferedWriter(strOutFile);
            wr.Init(lasOut, 0, 65536, las.PointDataFormat, gcTransformer, true); //reproject == true

            //=== define array of points structures to read/write
            const int BUFSIZE = 1048576;    //number of points read from/written to file
            if (m_aInPts != null) {
                if (las.PointDataFormat == 0) {
                    if (!(m_aInPts is LASPointFormat0[]))
                        m_aInPts = null;
                }
                else if (1 == las.PointDataFormat) {
                    if (!(m_aInPts is LASPointFormat1[]))
                        m_aInPts = null;
                }
            }
            //new point arrays
            if (m_aInPts==null)
                if (las.PointDataFormat == 0)
                    m_aInPts = new LASPointFormat0[BUFSIZE];
                else
                    m_aInPts = new LASPointFormat1[BUFSIZE];

            double dXScale = las.Header.dXScale;        //shorthand
            double dXOffset = las.Header.dXOffset;
            double dYScale = las.Header.dYScale;
            double dYOffset = las.Header.dYOffset;
            double dZScale = las.Header.dZScale;
            double dZOffset = las.Header.dZOffset;
            int num;    //number of points read

            //=== Read and reproject the points until none are left
            do {
                if (las.PointDataFormat == 0) {    //*** write as pointFormat 0 points
                    LASPointFormat0[] ptsInF0 = (LASPointFormat0[])m_aInPts;
                    num = las.ReadPoints(ptsInF0);
                    if (num == 0) break;    //no more points

                    for (int i = 0; i < num; i++) {       //transform each point in turn
                        if (bSetSrcID)
                            ptsInF0[i].UserBitField = SrcID;
                        double sx = ptsInF0[i].X * dXScale + dXOffset;
                        double sy = ptsInF0[i].Y * dYScale + dYOffset;
                        double sz = ptsInF0[i].Z * dZScale + dZOffset;
                        wr.AddToBuffer(ptsInF0[i], sx, sy, sz);
                    }
                }
                else {                             //***write as pointFormat 1 points
                    LASPointFormat1[] ptsInF1 = (LASPointFormat1[])m_aInPts;
                    num = las.ReadPoints(ptsInF1);
                    if (num == 0) break;    //no more points

                    for (int i = 0; i < num; i++) {       //transform each point in turn
                        if (bSetSrcID)
                            ptsInF1[i].UserBitField = SrcID;
                        double sx = ptsInF1[i].X * dXScale + dXOffset;
                        double sy = ptsInF1[i].Y * dYScale + dYOffset;
                        double sz = ptsInF1[i].Z * dZScale + dZOffset;
                        wr.AddToBuffer(ptsInF1[i], sx, sy, sz);
                    }
                }
            } while (num == BUFSIZE);

            wr.Close();
            las.Close();
            lasOut.Close();
        }
    }
}
