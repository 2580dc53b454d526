using System;
using System.Collections;

namespace CALTEVO.LASLib {
    /// <summary>
    /// objects with defining properties to be written to new LAS files.
    /// All files are automatically written as pointFormat0 files
    /// </summary>
    public class WriterManager {
        /// <summary>
        /// header struct for the LAS files to write
        /// </summary>
        public LASHdr m_hdr;

        /// <summary>
        /// number of managed writers
        /// </summary>
        public int Count { get { return m_htWriters.Count; } }

        //hashtable key=segID, value=LASBufferedWriter or null
        private Hashtable m_htWriters = new Hashtable();

        /// <summary>
        /// Constructor to create a manager that manages writers that all share
        /// the same header properties
        /// </summary>
        /// <param name="guid">unique identifier used with LAS files.  GUID MUST BE CREATED</param>
        public WriterManager(Guid guid) {
            // All managed files share this one header instance, including the same GUID, scales
            // and offsets.
            m_hdr = new LASHdr();
            // Holds one point count for each of return numbers 1 to 5.
            m_hdr.auiNumPointsByReturn = new uint[5];   //normal for 5-return system
            //create properties for the future LAS files
            //*** minimum properties as per spec	
            m_hdr.byVersionMajor = 1;       //LAS format 1.1
            m_hdr.byVersionMinor = 1;
            m_hdr.strSystemID="CALTEVO";
            m_hdr.strAuthoringSw = "LIDAR1";
            // 227 bytes is the header size that LAS 1.0 and 1.1 define.
            m_hdr.usHeaderSize = 227;
            m_hdr.uiNumVLRs = 0;            //no VLRs to start
            m_hdr.byPointDataFormatID = 0;  //point format 0 (smaller and faster), no time stamp
            // Must stay 20, the format 0 record length. Format 1 adds an 8-byte GPS time, making
            // 28.
            m_hdr.usPointDataRecordLen = 20;//point format 0 length
            // Each scale must stay the inverse of its RecipScale below: 0.01 goes with 100, and
            // 0.001 with 1000.
            m_hdr.dXScale = 0.01;           //scale s.t. coor values are to the nearest cm
            m_hdr.dYScale = 0.01;           //scale s.t. coor values are to the nearest cm
            m_hdr.dZScale = 0.001;          //scale s.t. height values are to the nearest mm
            m_hdr.dXRecipScale = 100;       //i=(int)((d - dOffset)*100)
            m_hdr.dYRecipScale = 100;       //i=(int)((d - dOffset)*100)
            m_hdr.dZRecipScale = 1000;      //i=(int)((d - dOffset)*1000)
            // With zero offsets, a signed 32-bit value at scale 0.01 reaches about ±21,474,836.47
            // in X and Y. At scale 0.001 Z reaches about ±2,147,483.647.
            m_hdr.dXOffset = 0;             //*** normally this is set to zero, but for high altitude
                                            //points and data reading limited to 32bit ints, it may become necessary
            m_hdr.dYOffset = 0;
            m_hdr.dZOffset = 0;
            m_hdr.GUID =guid;               //set unique LAS file identifier
        }

        /// <summary>
        /// Constructor to create a manager that manages writers that all write the
        /// same map object system
        /// </summary>
        /// <param name="EPSGCode">EPSG code of projection used for later LAS files</param>
        /// <param name="guid">unique identifier used with LAS files</param>
        public WriterManager(Int16 EPSGCode, Guid guid) {
            m_hdr = new LASHdr();
            m_hdr.auiNumPointsByReturn = new uint[5];   //normal for 5-return system
            //create properties for the future LAS files
            //*** minimum properties as per spec	
            m_hdr.byVersionMajor = 1;       //LAS format 1.1
            m_hdr.byVersionMinor = 1;
            m_hdr.strSystemID = "CALTEVO";
            m_hdr.strAuthoringSw = "LIDAR1";
            m_hdr.usHeaderSize = 227;
            // This constructor matches the other except for this VLR count and EPSGCode, so edits
            // to the shared fields belong in both.
            m_hdr.uiNumVLRs = 1;            //one VLR to start
            m_hdr.byPointDataFormatID = 0;  //point format 0 (smaller and faster), no time stamp
            m_hdr.usPointDataRecordLen = 20;//point format 0 length
            m_hdr.dXScale = 0.01;           //scale s.t. coor values are to the nearest cm
            m_hdr.dYScale = 0.01;           //scale s.t. coor values are to the nearest cm
            m_hdr.dZScale = 0.001;          //scale s.t. height values are to the nearest mm
            m_hdr.dXRecipScale = 100;       //i=(int)((d - dOffset)*100)
            m_hdr.dYRecipScale = 100;       //i=(int)((d - dOffset)*100)
            m_hdr.dZRecipScale = 1000;      //i=(int)((d - dOffset)*1000)
            m_hdr.dXOffset = 0;             //*** normally this is set to zero, but for high altitude
                                            //points and data reading limited to 32bit ints, it may become necessary
            m_hdr.dYOffset = 0;
            m_hdr.dZOffset = 0;
            m_hdr.EPSGCode = EPSGCode;
            m_hdr.GUID = guid;              //set unique LAS file identifier
        }

        /// <summary>
        /// gets the writer buffer for the indicated segID.  If no segmenter objective
        /// exists for segID, null is returned.
        /// </summary>
        /// <param name="segID">ID of the segment the writer is for</param>
        /// <returns>LASBufferedWriter that will write the segment file</returns>
        public LASBufferedWriter GetWriter(int segID) {
            // The Hashtable indexer gives null for an unknown key, so an unknown segID and a null
            // entry look the same here.
            if (m_htWriters[segID] == null)
                return null;
            LASBufferedWriter lbw=(LASBufferedWriter)m_htWriters[segID];
            //lazy initialization of LAS object that LASBufferedWriter refers to
            if (lbw.m_LAS == null) {
                LAS las=new LAS();
                // m_hdr is written when each writer first opens its file. Header changes made
                // afterwards reach only files opened later.
                las.OpenWrite(lbw.m_strLASFile);
                //write the LAS header here
                las.WriteHeader(m_hdr);
                //associate a new LAS object with this writer
                lbw.Init(las, segID, 1024, las.PointDataFormat);
            }
            return lbw;
        }

        /// <summary>
        /// associates a segment writer (LASBufferedWriter) with the file to be written.
        /// </summary>
        /// <param name="segid">segID of the LASBufferedWriter to add</param>
        /// <param name="filename">filename of the LAS/LAZ file that segment is writing into</param>
        public void Add(int segid, string filename) {
            // If segid is already present, the call does nothing and the first filename stays.
            if (m_htWriters[segid] == null) {
                LASBufferedWriter lbw = new LASBufferedWriter(filename);
                m_htWriters.Add(segid, lbw);
            }
        }

        /// <summary>
        /// closes the LAS associated with the writer and terminates the writing process
        /// </summary>
        public void CloseAll() {
            // Closes every entry, including writers never fetched through GetWriter. Entries stay
            // in the table, so Count does not change.
            foreach (int key in m_htWriters.Keys) {
                LASBufferedWriter lbw = (LASBufferedWriter)m_htWriters[key];
                lbw.Close();
            }
        }

        /// <summary>
        /// closes the LAS associated with the indicated writer and terminates the writing process
        /// </summary>
        public void Remove(int segid) {
            // An unknown segid does nothing. The writer is closed before its entry is dropped.
            if (m_htWriters[segid] != null) {
                LASBufferedWriter lbw = (LASBufferedWriter)m_htWriters[segid];
                lbw.Close();
                m_htWriters.Remove(segid);
            }
        }
    }
}
