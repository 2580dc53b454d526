/*
 * Holds helpers for a LAS point-cloud workflow that stores its state in a repository. TriLibImport
 * declares native triangulation and gridding entry points. License checks out a license, or
 * requeues the waiting work when that fails. LasIdSet, GrndProductEntityExtendedInfo and
 * SourceIDMap keep their data as binary-serialized blobs in entity extended info or repository
 * parameters, and read them back through StoredDataBinder, which limits the types that can be
 * created. ReturnFilter and ClassFilter each build a 256-entry lookup table once, so that each
 * point byte can then be tested with a single array index.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;


using ESRI.MapObjects2.Core;

using QuaneRex.Colors;
using CALTEVO.Repository.API;
using CALTEVO.Repository.Client;


namespace CALTEVO.iDEMSLib.TriLib
{
    /// <summary>
    /// Platform-invoke declarations for TriLib.dll. CreateDT returns an int handle, and every other
    /// entry point takes that handle as its first argument.
    /// </summary>
    public class TriLibImport
    {
        [DllImport("TriLib.dll")]
        public static extern int CreateDT();

        [DllImport("TriLib.dll")]
        public static extern int FreeDT(int handle);

        /// <summary>
        /// pIn is passed as a raw pointer, so the caller must supply unmanaged or pinned memory
        /// holding nPts points that stays valid for the whole call.
        /// </summary>
        [DllImport("TriLib.dll")]
        public static extern int InitializeDT(int handle, IntPtr pIn, int nPts);

        /// <summary>
        /// Fills a cols by rows grid that starts at (xs, ys) with steps dx and dy into the
        /// caller-owned buffer at pOut. The buffer must be large enough for the whole grid, because
        /// the marshaller passes only the pointer.
        /// </summary>
        [DllImport("TriLib.dll")]
        public static extern int InterpolateDT(int handle, double xs, double ys, double dx, double dy, int cols, int rows, double dMaxArea, [Out, In] IntPtr pOut);

        /// <summary>
        /// Same as InterpolateDT, plus a bufWidth for the output buffer and a secondary
        /// interpolation mode.
        /// </summary>
        [DllImport("TriLib.dll")]
        public static extern int InterpolateDTEx(int handle, double xs, double ys, double dx, double dy, int cols, int rows, double dMaxArea, [Out, In] IntPtr pOut, int bufWidth, eSecondaryInterp secIntrp);

        [DllImport("TriLib.dll")]
        public static extern int TriangulateDT(int handle);
  
    }

} // end namespace CALTEVO.iDEMSLib.TriLib



namespace CALTEVO.iDEMSLib
{
	public class License
	{
        /// <summary>
        /// Attempt to get license by  locking license entity
        /// 
        /// if license couldn't be checked out then queue step scripts
        /// for when license becomes available, and
        /// release its locks on the specified input entities
        /// as well as deleting it.
        /// 
        /// it the license was checked out then return it to calling context
        /// </summary>
        /// <param name="gcUtil">gcUtil instance for accessing repository</param>
        /// <param name="gcCreds">gcCredentials instance for accessing repository</param>
        /// <param name="LicenseComponentID">License id to obtain</param>
        /// <param name="nPrjID">Project containing the license component and input entities</param>
        /// <param name="nParentID">Parent project of the project (need to look up queues)</param>
        /// <param name="nEnvID">Environment with the input entities</param>
        /// <param name="nQID">Queue id of queue created to execute input entities</param>
        /// <param name="lockType">the type of lock the calling context has on the input entities</param>
        /// <param name="nStepNdx">step to be re-run when license is obtained</param>
        /// <param name="strErr">error message if license is not obtained</param>
        /// <returns>Null if license is not obtained,  else, the GCClientLicenseBroker</returns>
        public static GCClientLicenseBroker getLicense(IGCUtility gcUtil, IGCCredentials gcCreds,
                          Guid LicenseComponentID, int nPrjID, int nParentID, int nEnvID, int nQID,
                          GCStatusValues lockType, int nStepNdx, out string strErr)
        {
            // The broker is returned only when checkout succeeds. On failure strErr holds the
            // checkout message, which is also written into each entity's checklist.
            GCClientLicenseBroker iLicense = new GCClientLicenseBroker(gcCreds, gcUtil);

            if (!iLicense.CheckoutLicense(LicenseComponentID, out strErr))
            {
                IGCQueue iQueue = null;

                // A positive nQID names the queue to use directly. Otherwise the first local queue
                // available under the parent project is taken.
                if (nQID > 0)
                    iQueue = gcUtil.GetQueue(nQID);
                else
                {
                    // retrieve script for repository. We just use first queue
                    // available
                    IGCQueuesCollection iQueues = gcUtil.GetAvailableQueuesList(
                        nParentID, 0,
                        GCQueueType.GCQUEUE_TYPE_LOCAL);

                    if (iQueues.Count >= 1)
                        iQueue = iQueues[0];

                    // The collection is disposed once the chosen queue has been pulled out of it.
                    iQueues.Dispose();
                    iQueues = null;
                }

                // With no queue, or an empty one, the method returns null and leaves every entity
                // and lock untouched.
                if (iQueue == null || iQueue.Items.Count == 0)
                    return null;   // nothing we can do at this point

                // The queue items only carry layer and entity IDs, so the project is opened to
                // turn them into entity objects.
                IGCProject iProj = gcUtil.OpenProject(nPrjID);

                ArrayList alEntities = new ArrayList();

                // Entities are collected into a list first, so the status change and the lock
                // release below each run over the same set.
                foreach (IGCQueueItem iItem in iQueue.Items)
                {
                    alEntities.Add(iProj.FindEntityByID(iItem.LayerID,
                       iItem.EntityID));
                }

                GCChecklistChanger ckLstChgr = new GCChecklistChanger(gcCreds);
                IGCChecklist iChkLst = null;

                // For each entity, the step at nStepNdx in its checklist for nEnvID is set to
                // refreshed. This is what lets the step run again later.
                foreach (IGCEntity iEntity in alEntities)
                {
                    iChkLst = iEntity.GetChecklistForEnvID(nEnvID);
                    ckLstChgr.Checklist = iChkLst;
                    // nStepNdx must be a valid index into that checklist's Steps for every queued
                    // entity.
                    ckLstChgr.Step = iChkLst.Steps[nStepNdx];

                    ckLstChgr.ChangeStatus(GCChecklistStatus.CHECKLIST_REFRESHED,
                        "",
                        "Could not get license. " + strErr);
                }

                // Releases the lock of type lockType that the caller holds on each input entity.
                foreach (IGCEntity iEntity in alEntities)
                    iEntity.SetStatusValue(lockType, false, 0, gcCreds);

                // Notifies listeners of the entity changes before the queue is deleted.
                iQueue.FireChangeNotificationForEntities(
                    GCEntityChangeFlags.GCENTITY_CHANGE_ALL,
                    0, 0);

                // The queue is removed once its entities have been reset and unlocked. The method
                // then returns null to signal failure.
                gcUtil.DeleteQueue(iQueue.ID);

                return null;

            }

            return iLicense;

        }

	} // end class License

    /// <summary>
    /// An XML-serializable sparse histogram that keeps only the non-zero bins.
    /// </summary>
    public class SerializableHistogramData
    {
        public struct HistogramData
        {
            public UInt16 Intensity;
            public UInt32 Count;
        }
        
        public HistogramData[] data;

        public SerializableHistogramData() { }
        /// <summary>
        /// Takes two passes over the bins. The first counts the non-zero ones to size the array,
        /// and the second fills it with each bin's index as Intensity. For example, bins [0,5,0,2]
        /// give {(1,5),(3,2)}.
        /// </summary>
        public SerializableHistogramData(UInt32[] auiHist)
        {
            UInt32 count = 0;
            foreach (UInt32 bin in auiHist)
                if (bin != 0)
                    ++count;
            data = new HistogramData[count];
            // The counter is reset here so it can be reused as the write position for the second
            // pass.
            count = 0;
            UInt16 intensity = 0;
            foreach (UInt32 bin in auiHist)
            {
                if (bin != 0)
                {
                    data[count].Intensity = intensity;
                    data[count++].Count = bin;
                }
                ++intensity;
            }
        }
        /// <summary>
        /// Serializes the whole object to filename. Any failure is shown in a message box and
        /// reported as false.
        /// </summary>
        public bool SaveToXML(string filename)
        {
            try
            {
                StreamWriter writer = new StreamWriter(filename);
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(SerializableHistogramData));
                xmlSerializer.Serialize(writer, this);
                writer.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns null on any failure: a missing file, bad XML or a type mismatch.
        /// </summary>
        public static SerializableHistogramData CreateFromXML(string filename)
        {
            try
            {
                FileStream reader = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read);
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(SerializableHistogramData));
                // DTD processing is prohibited and no resolver is set, so the XML cannot pull in
                // external content while it is read.
                XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
                SerializableHistogramData SHD = (SerializableHistogramData)xmlSerializer.Deserialize(XmlReader.Create(reader, settings));
                reader.Close();
                return SHD;
            }
            catch
            {
                return null;
            }
        }
    } // end class SerializableHistogramData

/// <summary>
/// A nonGC object that holds a LAS ID Set.  This is used to map
/// las file id's to other information about the file.  For example
/// which pointsource the file stems from and whether the file contains
/// all data or is an overlap.
/// </summary>
public class LasIdSet : IDisposable
{
    /// <summary>
    /// Format version of the stored set. It is written out with the table and restored on load.
    /// </summary>
    public int m_version;
    /// <summary>
    /// Maps keys to LasIdSetRow objects. dump casts each key to int. Callers change this table
    /// directly and must call Write to store the changes.
    /// </summary>
    public Hashtable m_ht;

    IGCLayer m_layer;
    IGCEntity m_entity;
    int m_nGCType;
    IGCCredentials m_gccreds;

    /// <summary>
    /// Finds or creates the single LAS ID Set entity on the project's first PROJECT layer, takes a
    /// write lock on it, and then either starts an empty table or loads the stored one. The lock is
    /// held until Dispose.
    /// </summary>
    public LasIdSet(IGCProject iGCProj, IGCUtility gcUtil, IGCCredentials gcCreds)
    {
        m_version = 1;

        m_ht = null;
        m_entity = null;
        m_layer = null;

        m_gccreds = gcCreds;
        IGCLayerTypesCollection oLTC = GCRepository.GetIGCLayerTypesCollection(m_gccreds);

        // Create / Find an entity as a place set the LIDO info
        IGCLayersCollection ilcLayers = iGCProj.Layers.FindByType(oLTC.FindByName("PROJECT", "GC").ID);
        // The project must have at least one layer of the PROJECT type, or this index fails.
        m_layer = ilcLayers[0];
        ilcLayers.Dispose();
        ilcLayers = null;

        // create an entity so we will know when a LIDO is in there.
        IGCEntityTypesCollection iEntityC = GCRepository.GetIGCEntityTypesCollection(m_gccreds);
        m_nGCType = iEntityC.FindByName("Non-Graphic Data", "LAS ID Set").ID;

        IGCEntitiesCollection iEntC = m_layer.Entities.FindByType(m_nGCType);

        // When the entity is new, it is only created in memory here. The Write call further down
        // stores it.
        if (0 == iEntC.Count)
        {
            m_entity = m_layer.CreateEntity(m_nGCType, m_gccreds);
            m_entity.Name = "LAS ID Set";
        }
        else
        {
            m_entity = iEntC[0];
        }

        // The lock request uses a value of 30 as its last argument. If it throws, the code below
        // looks up the current holder.
        try
        {
            m_entity.SetStatusValue(GCStatusValues.GCSTATUS_WRITE_LOCK, true, 0, m_gccreds, null, null, 30);
        }
        catch
        {
            bool bLocked;
            int[] anStatusState;
            IGCCredentials[] ioStatusNotLocked;
            string[] astrErrors;
            
            // If another holder has the lock, it is released using that holder's own credentials.
            // The lock is then requested again, and this second request is not guarded.
            m_entity.GetStatusValue(GCStatusValues.GCSTATUS_WRITE_LOCK, out bLocked, out anStatusState, out ioStatusNotLocked, out astrErrors);
            if (bLocked)
                m_entity.SetStatusValue(GCStatusValues.GCSTATUS_WRITE_LOCK, false, 0, ioStatusNotLocked[0]);

            m_entity.SetStatusValue(GCStatusValues.GCSTATUS_WRITE_LOCK, true, 0, m_gccreds, null, null, 30);
        }

        // iEntC.Count is tested again, so the branch matches whether the entity was created or
        // found above.
        if (0 == iEntC.Count)
        {
            // entity recently created in memory, so create our structures
            m_ht = new Hashtable();
            Write();
        }
        else
        {
            // existing entity, read our structures
            IGCExtendedInfo oEI = m_entity.ExtendedInfo;
            LasIdSetEntityXnfo idInfo = new LasIdSetEntityXnfo();
            byte[] bary = null;

            try
            {
                // If the stored value is null, the blank LasIdSetEntityXnfo is kept, which sets
                // m_version to 0 and m_ht to null.
                bary = (byte[])oEI["LASIDSet"];
                if (bary != null)
                {
                    MemoryStream mem = new MemoryStream(bary);
                    System.Runtime.Serialization.Formatters.Binary.BinaryFormatter
                        bformatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                    // The binder limits deserialization to the listed stored-data types. A blob
                    // with any other type throws, and the catch below handles it.
                    bformatter.Binder = new StoredDataBinder();
                    idInfo = (LasIdSetEntityXnfo)bformatter.Deserialize(mem);
                }
            }
            catch (Exception)
            {
                // On any read failure, the table starts empty. m_version then takes the blank
                // record's 0, not the 1 set above.
                idInfo.ht = new Hashtable();
            }

            m_version = idInfo.version;
            m_ht = idInfo.ht;
        }

        // Only the collection is disposed. The entity taken from it stays in use in m_entity.
        iEntC.Dispose();
        iEntC = null;

    }
    /// <summary>
    /// Stores the version and the table as one binary blob under the LASIDSet key, puts the
    /// extended info back on the entity, and writes the entity.
    /// </summary>
    public void Write()
    {
        IGCExtendedInfo oEI = m_entity.ExtendedInfo;
        LasIdSetEntityXnfo xnfo = new LasIdSetEntityXnfo();
        xnfo.version = m_version;
        xnfo.ht = m_ht;

        MemoryStream aMemStream = new MemoryStream();
        System.Runtime.Serialization.Formatters.Binary.BinaryFormatter
            bFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
        bFormatter.Serialize(aMemStream, xnfo);

        // GetBuffer returns the stream's underlying array, which can be longer than the serialized
        // data. Reading back only consumes the object at its start.
        oEI["LASIDSet"] = aMemStream.GetBuffer();
        m_entity.ExtendedInfo = oEI;
        m_entity.Write();
    }
    /// <summary>
    /// Writes one tab-separated line per row to a fixed text file, with ID padded to five digits,
    /// then EntityID, type and bOccurringPt. It then opens the file with the program associated
    /// with it.
    /// </summary>
    public void dump()
    {
        String outputFile = @"c:\temp\LasIdSet.txt";

        // Open a file for writing
        System.IO.FileInfo fInfo = new System.IO.FileInfo(outputFile);
        System.IO.StreamWriter w = fInfo.CreateText();

        LasIdSetRow row = null;
        foreach(int key in m_ht.Keys)
        {
            row = (LasIdSetRow) m_ht[key];
            w.WriteLine(row.ID.ToString("D5") + "\t" + row.EntityID.ToString() + "\t" +
                row.type.ToString() + "\t" + row.bOccurringPt.ToString());
        }
            
        // Close it
        w.Close();

        // open it with the associated application
        System.Diagnostics.Process.Start(outputFile);
    }
        /// <summary>
        /// Releases the write lock that the constructor took. It does not save; Write must be
        /// called first for changes to be stored.
        /// </summary>
        public void Dispose()
        {
            if (null != m_entity)
                m_entity.SetStatusValue(GCStatusValues.GCSTATUS_WRITE_LOCK,
                    false, 0, m_gccreds);
        }
    }

    /// <summary>
    /// One entry of LasIdSet.m_ht. The constructor defaults it to an unknown file type with
    /// bOccurringPt set to true.
    /// </summary>
    [SerializableAttribute]
    public class LasIdSetRow
    {
        public int ID;
        public LASFileType type;
        public bool bOccurringPt;
        public int EntityID;
        public int[] aPSID;

        public LasIdSetRow()
        {
            ID = 0;
            type = LASFileType.Unknown;
            bOccurringPt = true;
            EntityID = 0;
            aPSID = null;
        }

    }

    // just handy place to shift the whole
    // hashmap of ids at one time
    [Serializable]
    public class LasIdSetEntityXnfo
    {
        public int version;
        public Hashtable ht;
    }


    /// <summary>
    /// Carries the class, source-ID, return and segment-layer settings of a ground product in an
    /// entity's extended info. Call PreWriteExtendedInfo before WriteExtendedInfo, because only
    /// that method turns ClassInfo and SourceIDs into the byte arrays that get written.
    /// </summary>
    public class GrndProductEntityExtendedInfo
    {
        /// <summary>
        /// By default there is no point-type filtering and every class bit is set.
        /// </summary>
        public ClassInfo ClassInfo = new ClassInfo(PointTypes.NoFiltering, UInt32.MaxValue);
        public bool AllSourceIDs = true;
        public int[] SourceIDs;
        public int WorkingSegmentLayer;

        /// <summary>
        /// Reads as true only when all 32 class bits are set. Setting it to false changes nothing;
        /// only true resets the bits.
        /// </summary>
        public bool AllClasses
        {
            get { return UInt32.MaxValue == ClassInfo.ClassBits; }
            set
            {
                if (value)
                    ClassInfo.ClassBits = UInt32.MaxValue;
            }
        }

        /// <summary>
        /// This takes care of some serializing issues
        /// </summary>
        public void PreWriteExtendedInfo()
        {
            // first serialize off class data
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter
                bformatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            // Fills the byte array that WriteExtendedInfo stores under the Classes key.
            binaryClassData = ClassInfo.ToByteArray();

            // Serialize source IDs
            MemoryStream mem2 = new MemoryStream();
            int[] aIDs;
            // All source IDs are stored as the one-element array [-1]. ReadExtendedInfo looks for
            // that exact pattern to restore AllSourceIDs.
            if (AllSourceIDs)
            {
                aIDs = new int[1];
                aIDs[0] = -1;
            }
            else
                aIDs = SourceIDs;
            bformatter.Serialize(mem2, aIDs);
            binarySourceIDData = mem2.GetBuffer();
        }

        public ReturnType ReturnTypes;
        public ReturnNums AdditionalReturns;
        /// <summary>
        /// These two byte arrays are cached between calls. They come from PreWriteExtendedInfo, or
        /// from the last ReadExtendedInfo, and they are what WriteExtendedInfo stores.
        /// </summary>
        private byte[] binaryClassData;
        private byte[] binarySourceIDData;
        // If not a full conversion store off extended information for downstrem processes

        public void WriteExtendedInfo(IGCEntity iEntity,
            bool bSkipWorkingSegmentLayer, bool bWrite)
        {
            // If the entity has no extended info, nothing is written.
            IGCExtendedInfo oEI = iEntity.ExtendedInfo;
            if (null != oEI)
            {
                // Callers can skip the segment-layer key so that a value already stored is kept.
                if (!bSkipWorkingSegmentLayer)
                    oEI["WorkingSegmentLayer"] = WorkingSegmentLayer;
                oEI["Classes"] = binaryClassData;
                oEI["SourceIDs"] = binarySourceIDData;
                // Return settings are stored as enum names, and ReadExtendedInfo parses them back
                // with Enum.Parse.
                oEI["ReturnTypes"] = ReturnTypes.ToString();
                oEI["AdditionalReturns"] = AdditionalReturns.ToString();
                iEntity.ExtendedInfo = oEI;
                
                if (bWrite)
                    iEntity.Write();
            }
        }

        /// <summary>
        /// Reads each key in its own try block, so a missing or bad value resets only that setting
        /// to its default. The result is false if any key failed or the entity had no extended
        /// info; all keys are still tried.
        /// </summary>
        public bool ReadExtendedInfo(IGCEntity iEntity)
        {
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter
                bformatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            bformatter.Binder = new StoredDataBinder();
            bool bRetVal = true;
            IGCExtendedInfo oEI = iEntity.ExtendedInfo;

            if (null != oEI)
            {
                try
                {
                    binaryClassData = (byte[])oEI["Classes"];
                    ClassInfo = ClassInfo.FromByteArray(binaryClassData);
                }
                catch
                {
                    // A failed class read falls back to all classes with no point-type filtering.
                    ClassInfo.ClassBits = UInt32.MaxValue;
                    ClassInfo.PointTypeFilter = PointTypes.NoFiltering;
                    bRetVal = false;
                }

                try
                {
                    binarySourceIDData = (byte[])oEI["SourceIDs"];
                    MemoryStream mem2 = new MemoryStream(binarySourceIDData);
                    int[] aIDs =
                        (int[])bformatter.Deserialize(mem2);
                    // The one-element array [-1] means all sources. Any other array is a list of
                    // specific source IDs.
                    AllSourceIDs = ((1 == aIDs.Length) && (-1 == aIDs[0]));
                    SourceIDs = aIDs;
                }
                catch
                {
                    AllSourceIDs = true;
                    SourceIDs = new int[1] { -1 };
                    bRetVal = false;
                }

                try
                {
                    // A missing key or a non-int value makes this cast fail, and the layer falls
                    // back to 0.
                    WorkingSegmentLayer = (int)oEI["WorkingSegmentLayer"];
                }
                catch
                {
                    WorkingSegmentLayer = 0;
                    bRetVal = false;
                }

                try
                {
                    ReturnTypes = (ReturnType)Enum.Parse(typeof(ReturnType), (string)oEI["ReturnTypes"]);
                }
                catch
                {
                    ReturnTypes = ReturnType.All;
                    bRetVal = false;
                }

                try
                {
                    AdditionalReturns = (ReturnNums)Enum.Parse(typeof(ReturnNums), (string)oEI["AdditionalReturns"]);
                }
                catch
                {
                    AdditionalReturns = ReturnNums.None;
                    bRetVal = false;
                }

            }
            else
            {
                bRetVal = false;
            }

            return bRetVal;
        }

    } // end class GrndProductEntityExtendedInfo

    /// <summary>
    /// Turns a return-type choice and a set of return-number flags into a 256-entry table indexed
    /// by a point's return byte.
    /// </summary>
    public class ReturnFilter
    {
        private ReturnType m_retTypes;
        private ReturnNums m_retNums;
        private bool[] m_abyUse;

        /// <summary>
        /// The table is allocated before buildLUT is called, because buildLUT writes into it.
        /// </summary>
        public ReturnFilter(ReturnType retTypes, ReturnNums retNums)
        {
            m_abyUse = new bool[256];

            buildLUT(retTypes, retNums);
            m_retTypes = retTypes;
            m_retNums = retNums;
        }

        public ReturnType ReturnTypes
        {
            get { return m_retTypes; }
            // The table is rebuilt with the new value and the other current setting before the
            // field is stored, so the two always stay in step.
            set { buildLUT(value, m_retNums); m_retTypes = value; }
        }

        public ReturnNums ReturnNumbers
        {
            get { return m_retNums; }
            set { buildLUT(m_retTypes, value); m_retNums = value; }
        }
        /// <summary>
        /// Gives true for every byte value whose table entry is set.
        /// </summary>
        public bool this[byte rtnByte]
        {
            get
            {
                if (null == m_abyUse)
                    return true;
                return m_abyUse[rtnByte];
            }
        }

        /// <summary>
        /// ReturnType.All sets every entry and ignores retNums. Any other type starts from an
        /// all-false table and marks the union of the type's byte list and the lists for each
        /// return-number flag that is set.
        /// </summary>
        private void buildLUT(ReturnType retType, ReturnNums retNums)
        {
            int i;
            if (ReturnType.All == retType)
            {
                for (i = 0; i < 256; i++)
                    m_abyUse[i] = true;
                return;
            }

            for (i = 0; i < 256; i++)
                m_abyUse[i] = false;

            // These value lists are used as given. Each value is below 64, so adding 64, 128 and
            // 192 marks the same value under every setting of the two top bits.
            byte[] aFoM = new byte[] { 17, 25, 33, 41 };
            byte[] aFirstret = new byte[] { 9, 17, 25, 33, 41 };
            byte[] aLoM = new byte[] { 18, 27, 36, 45 };
            byte[] aLastret = new byte[] { 9, 18, 27, 36, 45 };
            byte[] aSingle = new byte[] { 9 };
            byte[] abyRetType = null;

            // A retType not handled here adds no bytes of its own, so only the return-number flags
            // decide the table.
            switch (retType)
            {
                case ReturnType.FirstOfMany:
                    abyRetType = aFoM;
                    break;
                case ReturnType.First:
                    abyRetType = aFirstret;
                    break;
                case ReturnType.LastOfMany:
                    abyRetType = aLoM;
                    break;
                case ReturnType.Last:
                    abyRetType = aLastret;
                    break;
                case ReturnType.Single:
                    abyRetType = aSingle;
                    break;
            }

            // Example: Single with no return-number flags marks exactly 9, 73, 137 and 201.
            if (null != abyRetType)
            {
                foreach (byte b in abyRetType)
                {
                    m_abyUse[b] = true;
                    m_abyUse[b + 64] = true;
                    m_abyUse[b + 128] = true;
                    m_abyUse[b + 192] = true;
                }
            }

            byte[] aRet1 = aFirstret;
            byte[] aRet2 = new byte[] { 18, 26, 34, 42 };
            byte[] aRet3 = new byte[] { 27, 35, 43 };
            byte[] aRet4 = new byte[] { 36, 44 };
            byte[] aRet5 = new byte[] { 45 };
            byte[] aRetL = aLastret;
            ArrayList ral = new ArrayList();

            // The flags are tested one by one, and their lists are combined; a value may be added
            // more than once, which does no harm.
            if ((retNums & ReturnNums.R1) == ReturnNums.R1)
            {
                foreach (byte b in aRet1)
                    ral.Add(b);
            }

            if ((retNums & ReturnNums.R2) == ReturnNums.R2)
            {
                foreach (byte b in aRet2)
                    ral.Add(b);
            }

            if ((retNums & ReturnNums.R3) == ReturnNums.R3)
            {
                foreach (byte b in aRet3)
                    ral.Add(b);
            }

            if ((retNums & ReturnNums.R4) == ReturnNums.R4)
            {
                foreach (byte b in aRet4)
                    ral.Add(b);
            }

            if ((retNums & ReturnNums.R5) == ReturnNums.R5)
            {
                // R5 contributes its single list value.
                ral.Add(aRet5[0]);
            }

            if ((retNums & ReturnNums.RL) == ReturnNums.RL)
            {
                foreach (byte b in aRetL)
                    ral.Add(b);
            }

            // Each collected value is marked in all four 64-byte bands, in the same way as the
            // type list above.
            foreach (byte b in ral)
            {
                m_abyUse[b] = true;
                m_abyUse[b + 64] = true;
                m_abyUse[b + 128] = true;
                m_abyUse[b + 192] = true;
            }
        }
        
    } // end class ReturnFilter

    /// <summary>
    /// A filter based on class Id and point class types
    /// </summary>
    public class ClassFilter
    {
        /// <summary>
        /// The low five bits of a class byte select the class number. The three upper bits are the
        /// synthetic, keypoint and withheld flags.
        /// </summary>
        const byte lower5Mask = 0x1f;
        const byte upper3Mask = 0xe0;
        const byte SyntheticMask = 0x20;
        const byte KeypointMask = 0x40;
        const byte WithheldMask = 0x80;

        PointTypes m_pointTypes;
        /// <summary>
        /// m_abyUse is rebuilt by BuildLUT whenever the class bits or the point types change,
        /// through the constructors or the setters.
        /// </summary>
        uint m_classBits = 0xffffffff;
        bool[] m_abyUse = new bool[256];

        /// <summary>
        /// A filter Class Id's against
        /// </summary>
        /// <param name="classBits">Unsigned Integer with 17 bits set that correspond to LAS Class equivalents</param>
        public ClassFilter(uint classBits, PointTypes pointTypes)
        {
            m_classBits = classBits;
            m_pointTypes = pointTypes; 
            BuildLUT();
        }

        /// <summary>
        /// Copies both settings out of the ClassInfo, so later changes to that object do not reach
        /// the filter.
        /// </summary>
        public ClassFilter(ClassInfo classInfo)
        {
            m_classBits = classInfo.ClassBits;
            m_pointTypes = classInfo.PointTypeFilter;
            BuildLUT();
        }

        public PointTypes PointTypeFilter
        {
            get { return m_pointTypes; }
            set { m_pointTypes = value; BuildLUT(); }
        }

        public uint ClassBits
        {
            get { return m_classBits; }
            set { m_classBits = value; BuildLUT(); }
        }

        /// <summary>
        /// The getter returns a new ClassInfo each time, so changing the returned object does not
        /// change the filter.
        /// </summary>
        public ClassInfo ClassInfo
        {
            get { return new ClassInfo(m_pointTypes, m_classBits); }
            set
            {
                m_pointTypes = value.PointTypeFilter;
                m_classBits = value.ClassBits;
                BuildLUT();
            }
        }

        /// <summary>
        /// Every byte value has an entry, so no range check is needed.
        /// </summary>
        public bool this[byte classByte]
        {
            get { return m_abyUse[classByte]; }
        }

        /// <summary>
        /// For each of the 256 byte values, the class number in the low five bits must have its bit
        /// set in m_classBits. Each of the three flags must also pass its own lookup in bPDT.
        /// </summary>
        private void BuildLUT()
        {
            // Each flag lookup builds its index from three bits. 4 is added if the type without
            // the flag is selected, 2 if the flagged type is selected, and 1 if the byte has the
            // flag.
            bool[] bPDT = new bool[] { true, true, true, true, true, false, false, true };

            // The PointTypes values are cast to byte, so only their low eight bits take part in
            // these tests.
            uint uiPDT01 = (byte)((byte)(PointTypes.nonSynthetic & m_pointTypes) == (byte)0 ? 0 : 4);
            uiPDT01 |= (byte)((byte)(PointTypes.Synthetic & m_pointTypes) == (byte)0 ? 0 : 2);

            uint uiPDT23 = (byte)((byte)(PointTypes.KeypointOffPt & m_pointTypes) == (byte)0 ? 0 : 4);
            uiPDT23 |= (byte)((byte)(PointTypes.KeypointOnPt & m_pointTypes) == (byte)0 ? 0 : 2);

            uint uiPDT4 = (byte)((byte)(PointTypes.notWithheld & m_pointTypes) == (byte)0 ? 0 : 4);
            uiPDT4 |= (byte)((byte)(PointTypes.Withheld & m_pointTypes) == (byte)0 ? 0 : 2);

            for (int i = 0; i < m_abyUse.Length; i++)
            {
                // Five bits give class numbers 0 to 31, which always fall inside the 32-bit
                // m_classBits.
                byte cls = (byte)(i & lower5Mask);
                bool bUse = ((1 << cls) & m_classBits) != 0;
                
                if (bUse)
                {
                    // The flag bits of the current byte are added to copies, so the base indexes
                    // stay the same for the next byte.
                    uint pdt01 = uiPDT01, pdt23 = uiPDT23, pdt4 = uiPDT4;
                    if ((i & SyntheticMask) != 0)
                        pdt01 |= 1;
                    if ((i & KeypointMask) != 0)
                        pdt23 |= 1;
                    if ((i & WithheldMask) != 0)
                        pdt4 |= 1;
                    // Example: with only nonSynthetic selected, uiPDT01 is 4. Byte 0x22 (class 2
                    // with the synthetic bit) gives index 5, which is false, so it is rejected.
                    // Byte 0x02 gives index 4, which is true, so it passes if class bit 2 is set.
                    if (!bPDT[pdt01] || !bPDT[pdt23] || !bPDT[pdt4])
                        bUse = false;
                }
                
                m_abyUse[i] = bUse;
            }
        } // end BuildLUT

    } // end class ClassFilter

    /// <summary>
    /// Contains all classes seleted for processing
    /// </summary>
    [Serializable]
    public class ClassInfo
    {
        /// <summary>
        /// Select Accepatble point types to use
        /// </summary>
        public PointTypes PointTypeFilter;

        /// <summary>
        /// Zero to 17 bits set, corresponding to accepted LAS Point types
        /// </summary>
        public UInt32  ClassBits;

        public ClassInfo(PointTypes pointTypes, UInt32 classBits)
        {
            PointTypeFilter = pointTypes;
            ClassBits = classBits;
        }

        /// <summary>
        /// Binary-serializes this object. FromByteArray reads it back through StoredDataBinder,
        /// which lists ClassInfo and PointTypes as allowed types.
        /// </summary>
        public byte[] ToByteArray()
        {
            MemoryStream mem1 = new MemoryStream();
            BinaryFormatter
               bformatter = new BinaryFormatter();
            bformatter.Serialize(mem1, this);
            return mem1.GetBuffer();
        }
        /// <summary>
        /// Throws if the bytes hold a type the binder does not allow, or if the data is not a valid
        /// serialized ClassInfo.
        /// </summary>
        public static ClassInfo FromByteArray(byte[] ba)
        {
            MemoryStream mem1 = new MemoryStream(ba);
            BinaryFormatter
               bformatter = new BinaryFormatter();
            bformatter.Binder = new StoredDataBinder();
            return (ClassInfo)bformatter.Deserialize(mem1);

        }
    }


    /// <summary>
    /// Maps LIDAR source IDs to rows that each hold a display color. The map can be kept in a
    /// repository parameter named per project, or passed around as a byte blob. Repository access
    /// is set up lazily on first use and released by Dispose.
    /// </summary>
    public class SourceIDMap : IDisposable
    {
        public const string DefaultName = "SourceIDMap.bin";
        private const string PVAppName = "Lidar 1 Source ID Maps";

        // we hold a color for each ID in the hashtable. In case we
        // exceeded number of unique colors allocated we wrap around and
        // reuse colors
        private const int NumUniqueColors = 12;
        /// <summary>
        /// Keys are int source IDs, and values are SourceIDMapRow objects.
        /// </summary>
        public Hashtable htMap;
        private Color[] colorPool = new Color[NumUniqueColors];
        private int m_nProjectID;
        private IGCUtility m_iGCUtil;
        private IGCCredentials m_iGCCreds;
        private IGCProject m_iGCProj;

        /// <summary>
        /// Sets up the map and the color pool only. The repository is not touched until a method
        /// that needs it is called.
        /// </summary>
        public SourceIDMap(int projectID)
        {
            this.m_nProjectID = projectID;
            htMap = new Hashtable();

            // establish fixed selection of colors
            float[] rgfHues = new float[] {0, 150, 300, 90, 240, 30, 180, 330, 120, 270, 60, 210 };
            // Twelve fixed hues are spread around the color wheel, so IDs added one after another
            // get clearly different colors. Each uses saturation 0.6 and value 0.8.
            for (int i = 0; i < NumUniqueColors; i++)
                colorPool[i] = ColorUtil.HSVtoRGB(rgfHues[i], 0.6f, 0.8f);

        }

        /// <summary>
        /// Project ID 0 leaves InitializeRepository unable to open a project, so every repository
        /// method returns false for this instance.
        /// </summary>
        public SourceIDMap() : this(0)
        {
        }
        public Boolean SaveToRepository(String name)
        {
            if (InitializeRepository() == false)
                return false; // not successful
            // The whole table is stored as one binary blob under the per-project name, and
            // WriteParameters then makes it persistent.
            m_iGCUtil.SetParameterValue(PVAppName, BuildName(name), HashtableToByteArray(htMap));
            m_iGCUtil.WriteParameters();
            return true; // succcessful
        }
        public Boolean LoadFromRepository(String name)
        {
            if (InitializeRepository() == false)
                return false;   // not succcessful

            // we pass in a default value, so if this parameter is not set 
            // in which case GetParameterValue would throw an error, we just
            // return an empty map
            byte[] ba = ((byte[])this.m_iGCUtil.GetParameterValue(
                PVAppName,
                // construct name that contains our project Id to make this
                // map unique to this project instance (which prevents unintentional
                // changes effecting parallell environments
                BuildName(name),
                HashtableToByteArray(new Hashtable())));
            // The map is replaced even when the stored value is empty. The false result then means
            // that no rows were found, not that the load failed.
            htMap = ByteArrayToHashtable(ba);
            return (htMap.Keys.Count != 0);
            
        } // end LoadFromRepositor

        /// <summary>
        /// These two methods allow the Map to be serialized in-memory, and
        /// then passed to/accepted from another process. This is used
        /// in the Visualizer plugins to encode the Map such that it can
        /// passed off to the Visualizer application in a data request
        /// (SourceIDsToVisualize Tag)
        /// </summary>
        public Boolean SaveToMemory(out byte[] blob)
        {
            // Always reports success. Serialization errors are thrown rather than returned.
            blob = HashtableToByteArray(htMap);
            return true;
        }

        public Boolean LoadFromMemory(byte[] blob)
        {
            // The blob is read through StoredDataBinder, so a disallowed type throws from here. An
            // empty result gives false.
            htMap = ByteArrayToHashtable(blob);
            return (htMap.Keys.Count != 0);
        }


        /// <summary>
        /// Scans every entity of each LIDAR_Source class type in each SOURCE/LIDAR layer, and adds
        /// its StripNumber as a source ID. bDeleteOrphans is not used in this method.
        /// </summary>
        public Boolean UpdateFromSources(bool bDeleteOrphans)
        {
            if (InitializeRepository() == false)
                return false;   // not succcessful;

            // Layer and entity types are looked up by name and class name, so every matching
            // entity class type is included.
            IGCLayerType lt = GCRepository.GetIGCLayerTypesCollection(m_iGCCreds).FindByName("SOURCE", "LIDAR");
            IGCEntityTypesCollection iEntityC = GCRepository.GetIGCEntityTypesCollection(m_iGCCreds).FindByClassName("LIDAR_Source");
            IGCLayersCollection iLayers = m_iGCProj.Layers.FindByType(lt.ID);
            // Entities are first collected per layer, so each per-type collection can be disposed
            // before the IDs are added.
            foreach (IGCLayer iLayer in iLayers)
            {
                IGCEntitiesCollection iCollection = null;
                ArrayList al = new ArrayList();
                foreach (IGCEntityType iType in iEntityC)
                {
                    iCollection = iLayer.Entities.FindByType(iType.ID);
                    foreach (IGCEntity iEntity in iCollection)
                        al.Add(iEntity);
                    iCollection.Dispose();
                    iCollection = null;
                }

                foreach (IGCEntity iEntity in al)
                {
                    int nSourceID;
                    try
                    {
                        IGCExtendedInfo oEI = iEntity.ExtendedInfo;
                        // A missing or non-int StripNumber is recorded as source ID 0.
                        nSourceID = (int)oEI["StripNumber"];
                    }
                    catch
                    {
                        nSourceID = 0;
                    }

                    AddSourceID(nSourceID);
                }
            }

            iEntityC.Dispose();
            iEntityC = null;
            iLayers.Dispose();
            iLayers = null;

            return true;

        } // end UpdateFromSources


        /// <summary>
        /// Adding an ID that is already present does nothing, so the existing row and its color are
        /// kept.
        /// </summary>
        public void AddSourceID(int sourceID)
        {
            if (htMap.ContainsKey(sourceID))
                return; // already in the Map

            // The color is taken from the pool by the current count modulo 12, so the 13th ID,
            // added at count 12, gets the same color as the 1st.
            int i = htMap.Count % NumUniqueColors;
            htMap.Add(sourceID, new SourceIDMapRow(colorPool[i]));
        }


        /// <summary>
        /// Returns null for an ID that is not in the map.
        /// </summary>
        public SourceIDMapRow GetRowFromID(int id)
        {
            object obj = htMap[id];
            if (obj != null)
                return ((SourceIDMapRow)obj);
            else
                return null;
        }


        /// <summary>
        /// Returns the stream's whole underlying buffer, which can contain unused bytes after the
        /// serialized table.
        /// </summary>
        private byte[] HashtableToByteArray(Hashtable ht)
        {
            MemoryStream mem1 = new MemoryStream();
            BinaryFormatter
               bformatter = new BinaryFormatter();
            bformatter.Serialize(mem1, ht);
            return mem1.GetBuffer();
        }

        /// <summary>
        /// Uses StoredDataBinder, so only the listed stored-data types can be created.
        /// </summary>
        private Hashtable ByteArrayToHashtable(byte[] ba)
        {
            MemoryStream mem1 = new MemoryStream(ba);
            BinaryFormatter
               bformatter = new BinaryFormatter();
            bformatter.Binder = new StoredDataBinder();
            return (Hashtable)bformatter.Deserialize(mem1);
        }
        /// <summary>
        /// Releases the utility and the credentials. m_iGCProj is not disposed here.
        /// </summary>
        public virtual void Dispose()
        {
            if (m_iGCUtil != null)
            {
                m_iGCUtil.Dispose();
                m_iGCUtil = null;
            }

            if (m_iGCCreds != null)
            {
                m_iGCCreds.Dispose();
                m_iGCCreds = null;
            }
        }
        /// <summary>
        /// Prefixes the project ID so that maps stay separate between projects. For example,
        /// project 42 and name Default give 42.Default.
        /// </summary>
        private String BuildName(String usersName)
        {
            return (this.m_nProjectID.ToString() + "." + usersName);

        }
        /// <summary>
        /// Connects only once; after that the cached utility is reused. The result is true only
        /// when a project is open, which requires a positive project ID.
        /// </summary>
        private Boolean InitializeRepository()
        {
            try
            {
                if (this.m_iGCUtil == null)
                {
                    // not initialized, so do so now
                    this.m_iGCUtil = GCRepository.GetIGCUtility();
                    this.m_iGCCreds = m_iGCUtil.EstablishCredentials(Environment.UserName, Environment.MachineName);
                    // With project ID 0 the utility and credentials are still created, but no
                    // project is opened, so this method and its callers return false.
                    if (this.m_nProjectID > 0)
                        this.m_iGCProj = this.m_iGCUtil.OpenProject(this.m_nProjectID);

                }

            }
            catch
            {
                // Any failure clears all three references, so the next call tries the whole setup
                // again.
                this.m_iGCUtil = null;
                this.m_iGCCreds = null;
                this.m_iGCProj = null;

            }

            return (this.m_iGCProj != null);
            
        }

    } // end class SourceIDMap

    // restricts the types that may be created when reading the maps and extended info kept in the repository
    internal sealed class StoredDataBinder : SerializationBinder
    {
        /// <summary>
        /// Only these exact types pass. Every other type is rejected, including types that derive
        /// from them.
        /// </summary>
        private static readonly Type[] allowedTypes = new Type[] {
            typeof(Hashtable), typeof(SourceIDMapRow), typeof(Color), typeof(LasIdSetEntityXnfo), typeof(LasIdSetRow),
            typeof(LASFileType), typeof(ClassInfo), typeof(PointTypes),
            typeof(int), typeof(long), typeof(short), typeof(string), typeof(object[]), typeof(int[]) };

        public override Type BindToType(string assemblyName, string typeName)
        {
            // throwOnError is false, so a type that cannot be resolved gives null and ends up
            // rejected by the exception below.
            Type t = Type.GetType(typeName + ", " + assemblyName, false);
            if (t != null && Array.IndexOf(allowedTypes, t) >= 0)
                return t;
            throw new SerializationException("Type not permitted in stored data: " + typeName);
        }
    }


    /// <summary>
    /// A source-ID map entry whose custom serialization lets rows written without a version field
    /// still be read.
    /// </summary>
    [Serializable]
    public class SourceIDMapRow : ISerializable
    {

        public Color color;
        /// <summary>
        /// The field initializers also run in the deserialization constructor, so a failed read
        /// keeps priority 1 and version 2.
        /// </summary>
        public int priority = 1;
        public int version = 2; // old version is 1, new is 2

        public SourceIDMapRow(Color color, int priority)
        {
            this.color = color;
            this.priority = priority;
        }

        /// <summary>
        /// Uses the default priority of 1 and the current version of 2.
        /// </summary>
        public SourceIDMapRow(Color color)
        {
            this.color = color;
        }

        // implement ISerializable interface so that rows written by the
        // older version (without a version value) can still be read
        public void GetObjectData(
            System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // supply a name corresponding to the field value, and the value
            info.AddValue("color", this.color);
            // All three values are written, so rows stored by this code always carry a version.
            info.AddValue("priority", this.priority);
            info.AddValue("version", this.version);
        }

        // this is the alternative constructor, to deserialize this class
        private SourceIDMapRow(
            System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            try
            {
                // Priority and color are read first. If either is missing, the outer catch keeps
                // the defaults, with an empty Color.
                this.priority = info.GetInt32("priority");
                this.color = (Color)info.GetValue("color", typeof(System.Drawing.Color));

                // if older version then raise priority by 1
                // and mark the row as version 1
                try
                {
                    this.version = info.GetInt32("version");
                }
                catch (System.Runtime.Serialization.SerializationException)
                {
                    // A row without a version is taken as version 1 and its priority is raised by
                    // one. For example, a stored priority of 3 becomes 4.
                    priority = priority + 1;
                    version = 1;
                }
            }
            catch (System.Exception e)
            {
                // The exception text is captured into local variables only; the row keeps whatever
                // values were set before the failure.
                String s = e.Message;
                String s1 = e.ToString();
            }

        }

    } // end SourceIDMapRow

} // end namespace CALTEVO.iDEMSLib
