/*
 * Holds one vertical coordinate system definition: public fields carry the name, description, data
 * file path, type code, units, scale factor and horizontal datum, and get-only properties expose
 * them through IGCVerticalCoordinateSystem. SaveToXml writes the public fields to a file with
 * XmlSerializer. CreateFromXml reads such a file back. If XML parsing fails, it rewinds and tries
 * GCExtendedInfo.ReadCustomInfoFromStream on the same stream, wrapping any result as a
 * UserFile-type system.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using CALTEVO.Repository.API;

namespace CALTEVO.Repository.Shared
{
    #region GCVerticalSystemIO

    /// <summary>
    /// ì󁺄̃R[hÍ@NČì黝ĂVaCAIOpGXł,
    /// Œ݂̃oƂ̌݊̂ɈYĂB
    /// VaCAIOpGXɂāAGCVerticalSystemIO,
    /// GCVerticalSystemIOĺAŠSɈĂB
    ///
    /// Verticalݒ̃Vaigrw.XML)̓I[Ńt@CILAp
    /// </summary>
    /// 
    [Serializable]
    public class GCVerticalSystemIO : IGCVerticalCoordinateSystem
    {
        /// <summary>
        /// ݎ(gcon1.ngjnhLݎȂlj
        /// </summary>
        public string m_strName = null;

        /// <summary>
        /// ݎ̕
        /// </summary>
        public string m_strDescription = null;

        /// <summary>
        /// VaCĂ̑ΏۂƂȂt@C܂Ńpοΐ
        /// </summary>
        public string m_strPathToFile = null;

        /// <summary>
        /// wWedZʁiͤj
        /// </summary>
        public double m_dfUnitScaleFactor = 1.0;

        /// <summary>
        /// Used by the fallback load path; only the type and custom info are set, so name,
        /// description and path stay null, units stay "Meter", scale stays 1.0 and datum stays "".
        /// </summary>
        public GCVerticalSystemIO(GCExtendedInfo gcCustomInfo)
        {
            m_nType = (int)GCVerticalCoordinateSystemType.UserFile;
            m_CustomInfo = gcCustomInfo;
        }

        /// <summary>
        /// XMLVAIIݎȂƂŏź̉Zlj. 
        /// </summary>
        public GCVerticalSystemIO()
        {
        }

        /// <summary>
        /// Copies every argument into its field unchanged, with no validation of the type code or
        /// scale factor.
        /// </summary>
        public GCVerticalSystemIO(string strName, string strDescription, string strPathToFiles, int vertType, string strUnits, double dfUnitScaleFactor, string strHorizontalDatum, IGCCustomInfo iGCCustomInfo)
        {
            m_strName = strName;
            m_strDescription = strDescription;
            m_strPathToFile = strPathToFiles;
            m_nType = vertType;
            m_strUnits = strUnits;
            m_dfUnitScaleFactor = dfUnitScaleFactor;
            m_strHorizontalDatum = strHorizontalDatum;

            // The 'as' cast means a custom info object of any other IGCCustomInfo type leaves
            // CustomInfo null rather than throwing.
            m_CustomInfo = iGCCustomInfo as GCExtendedInfo;
        }


        /// <summary>
        /// XmlSerializer writes only public members, so this private field is absent from saved XML
        /// and is null after CreateFromXml's XML path.
        /// </summary>
        [NonSerialized]
        private GCExtendedInfo m_CustomInfo = null;
        public IGCCustomInfo CustomInfo
        {
            get { return m_CustomInfo; }
        }
        
        /// <summary>
        /// ^C(OCxCEGCVerticalCoordinateSystemTypě^ʎq)
        /// XML̂߂ɁAEnum^ĂȂıbl
        /// </summary>
        public int m_nType = 0;


        /// <summary>
        /// J݌nւ̎q
        /// </summary>
        public string m_strHorizontalDatum = "";

        /// <summary>
        /// Vf[^P
        /// </summary>
        public string m_strUnits = "Meter";

        public string HorizontalDatum
        {
            get { return m_strHorizontalDatum; }
        }

        /// <summary>
        /// The stored integer is cast without a range check, so an unknown code in a loaded file
        /// comes back as an undefined enum value.
        /// </summary>
        public GCVerticalCoordinateSystemType Type
        {
            get { return (GCVerticalCoordinateSystemType)(m_nType); }
        }

        public string Name
        {
            get { return m_strName; }
        }

        public string Units
        {
            get { return m_strUnits; }
        }

        public string Description
        {
            get { return m_strDescription; }
        }

        public string PathToFiles
        {
            get { return m_strPathToFile; }
        }

        /// <summary>
        /// Returns the same field as PathToFiles.
        /// </summary>
        public string PathToDataFiles
        {
            get { return m_strPathToFile; }
        }

        public double UnitScaleFactor
        {
            get { return m_dfUnitScaleFactor; }
        }

        /// <summary>
        /// ݒXML̃IuWFNgŏo.
        /// </summary>
        /// <param name="filename">txt</param>
        /// <returns>̏ʁBtrue:, false:s</returns>
        public bool SaveToXml(string filename)
        {
            // Any exception from opening the file or serializing yields false instead of
            // propagating.
            try
            {
                StreamWriter writer = new StreamWriter(filename);
                XmlSerializer ser = new XmlSerializer(typeof(GCVerticalSystemIO));
                // Only the public fields are written; the get-only properties and CustomInfo are
                // not.
                ser.Serialize(writer, this);

                writer.Close();
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// XML̃IuWFNg烍[h.
        /// </summary>
        /// <param name="filename">txt</param>
        /// <returns>̃ILoWFNgBnull:s</returns>
        public static GCVerticalSystemIO CreateFromXml(string filename)
        {
            FileStream fileStream = null;

            try
            {
                // FileShare.Read lets other readers open the file while it is loaded here.
                fileStream = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read);


                try
                {
                    XmlSerializer dser = new XmlSerializer(typeof(GCVerticalSystemIO));
                    XmlReaderSettings settings = new XmlReaderSettings();
                    // With DTDs prohibited and no resolver, external entities are never fetched; a
                    // file that contains a DTD throws and goes to the fallback below.
                    settings.DtdProcessing = DtdProcessing.Prohibit;
                    settings.XmlResolver = null;
                    // On success the stream is still closed by the outer finally block.
                    return (GCVerticalSystemIO)dser.Deserialize(XmlReader.Create(fileStream, settings));
                }
                catch
                {
                    // KϊŃGũgbvGLXg
                    try
                    {
                        // The failed XML read may have moved the stream position, and the fallback
                        // parser must start at byte zero.
                        fileStream.Seek(0, SeekOrigin.Begin);
                        GCExtendedInfo extInfoVCS = GCExtendedInfo.ReadCustomInfoFromStream(fileStream);

                        // A null result falls through to the final return null.
                        if (extInfoVCS != null)
                        {
                            // Vaݒ̃Cpbħ˂]
                            return new GCVerticalSystemIO(extInfoVCS);
                                       
                        }
                    }
                    catch 
                    {
                    }
                }
            }
            catch
            {
            }
            finally
            {
                if (fileStream != null)
                {
                    fileStream.Close();
                }
            }

            // Reached when the file cannot be opened, when both parsers throw, or when the
            // fallback parser returns null.
            return null;
        }


    } // class GCVerticalSystemIO

    #endregion GCVerticalSystemIO
}
