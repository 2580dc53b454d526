using System;
using System.Data;
using System.Runtime.Serialization;//For Serialization
using System.Security.Permissions;//For Serialization
using CALTEVO.Repository;
using CALTEVO.Repository.API;

namespace CALTEVO.Repository
{
    namespace Shared
    {
        /// <summary>
        /// This exception is thrown by the Repository API when it encounters
        /// an error.  Each exception contains a message describing the error
        /// and the ProjectID, LayerID, or EntityID that caused the error.
        /// </summary>
        [Serializable]
        public class GCRepositoryException: System.Exception			
        {
            /// <summary>
            /// Zero means the exception is not tied to that project, layer or entity; Message
            /// leaves zero IDs out.
            /// </summary>
            private int m_nProjectID;
            private int m_nLayerID;
            private int m_nEntityID;
            /// <summary>
            /// Message builds its text from this field rather than from the base exception message.
            /// </summary>
            private string m_strMessage;

            /// <summary>
            /// The four keys written here must match those read by the deserialization constructor,
            /// or the exception cannot be rebuilt.
            /// </summary>
            public override void GetObjectData(SerializationInfo info, StreamingContext context)
            {
                info.AddValue("m_nProjectID", m_nProjectID);
                info.AddValue("m_nLayerID", m_nLayerID);
                info.AddValue("m_nEntityID", m_nEntityID);
                info.AddValue("m_strMessage", m_strMessage);
            }
            /// <summary>
            /// Rebuilds the state written by GetObjectData; if a key is missing, GetValue throws.
            /// </summary>
            public GCRepositoryException(SerializationInfo info, StreamingContext context)
            {
                m_nProjectID = (int)info.GetValue("m_nProjectID", typeof(int));
                m_nLayerID = (int)info.GetValue("m_nLayerID", typeof(int));
                m_nEntityID = (int)info.GetValue("m_nEntityID", typeof(int));
                m_strMessage = (string)info.GetValue("m_strMessage", typeof(string));
            }

            /// <summary>
            /// Constructor automatically inserting information about the exception
            /// </summary>
            public GCRepositoryException( ): base( )
            {
                // The text comes from the string resource under this key, and all IDs stay zero.
                m_strMessage = Strings.GetString("ERR_UnspecifiedException");
            }

            /// <summary>
            /// Constructor automatically inserting information about the exception
            /// </summary>
            /// <param name="e">The exception being thrown</param>
            public GCRepositoryException( System.Exception e )
            {
                // Only the inner exception's message is kept, on a new line; e itself is not
                // stored, and a null e throws NullReferenceException.
                m_strMessage = Strings.GetString("ERR_UnspecifiedExceptionWithInner");
                m_strMessage += System.Environment.NewLine;
                m_strMessage += e.Message;
            }
		
            /// <summary>
            /// Constructor automatically inserting information about the exception
            /// </summary>
            /// <param name="strMessage">The message to be inserted into the information about the exception</param>
            public GCRepositoryException( string strMessage )
            {
                m_strMessage = strMessage;
            }

            /// <summary>
            /// Constructor automatically inserting a message and the details from a passed exception
            /// </summary>
            /// <param name="strMessage">The message to be inserted into the information about the exception</param>
            /// <param name="e">The exception to have its information inserted into the messages</param>
            public GCRepositoryException( string strMessage, System.Exception e )
            {
                // With "Load failed" and an inner "Disk full", Message shows "Load failed", a line
                // break, then "Disk full".
                m_strMessage = strMessage;
                m_strMessage += System.Environment.NewLine;
                m_strMessage += e.Message;
            }
		
            /// <summary>
            /// Constructor automatically inserting information about the exception
            /// </summary>
            /// <param name="strMessage">The message to be inserted into the information about the exception</param>
            /// <param name="nEntityID">The entity ID of the entity that is generating the error</param>
            public GCRepositoryException( string strMessage, int nEntityID )
            {
                // IDs not passed here stay zero and are left out of Message.
                m_strMessage = strMessage;
                m_nEntityID = nEntityID;
            }

            /// <summary>
            /// Constructor automatically inserting information about the exception
            /// </summary>
            /// <param name="strMessage">The message to be inserted into the information about the exception</param>
            /// <param name="nEntityID">The entity ID of the entity that is generating the error</param>
            /// <param name="e">The exception to have its information inserted into the messages</param>
            public GCRepositoryException( string strMessage, int nEntityID, System.Exception e )
            {
                // e must not be null, because its Message is read unconditionally.
                m_strMessage = strMessage;
                m_strMessage += System.Environment.NewLine;
                m_strMessage += e.Message;
                m_nEntityID = nEntityID;
            }
		
            /// <summary>
            /// Constructor automatically inserting information about the exception
            /// </summary>
            /// <param name="strMessage">The message to be inserted into the information about the exception</param>
            /// <param name="nEntityID">The entity ID of the entity that is generating the error</param>
            /// <param name="nLayerID">The layer ID of the layer that is generating the error</param>
            public GCRepositoryException( string strMessage, int nEntityID, int nLayerID )
            {
                m_strMessage = strMessage;
                m_nEntityID = nEntityID;
                m_nLayerID = nLayerID;
            }
            /// <summary>
            /// Constructor automatically inserting information about the exception
            /// </summary>
            /// <param name="strMessage">The message to be inserted into the information about the exception</param>
            /// <param name="nEntityID">The entity ID of the entity that is generating the error</param>
            /// <param name="nLayerID">The layer ID of the layer that is generating the error</param>
            /// <param name="e">The exception to have its information inserted into the messages</param>
            public GCRepositoryException( string strMessage, int nEntityID, int nLayerID, System.Exception e )
            {
                // Same layout as the two-argument form: message, line break, inner message, with
                // both IDs kept for Message.
                m_strMessage = strMessage;
                m_strMessage += System.Environment.NewLine;
                m_strMessage += e.Message;
                m_nEntityID = nEntityID;
                m_nLayerID = nLayerID;
            }
		
            /// <summary>
            /// Constructor automatically inserting information about the exception
            /// </summary>
            /// <param name="strMessage">The message to be inserted into the information about the exception</param>
            /// <param name="nEntityID">The entity ID of the entity that is generating the error</param>
            /// <param name="nLayerID">The layer ID of the layer that is generating the error</param>
            /// <param name="nProjectID">The project ID of the project that is generating the error</param>
            public GCRepositoryException( string strMessage, int nEntityID, int nLayerID, int nProjectID )
            {
                // All three IDs are stored, but Message reports only the most specific nonzero
                // one.
                m_strMessage = strMessage;
                m_nEntityID = nEntityID;
                m_nLayerID = nLayerID;
                m_nProjectID = nProjectID;
            }
            /// <summary>
            /// Constructor automatically inserting information about the exception
            /// </summary>
            /// <param name="strMessage">The message to be inserted into the information about the exception</param>
            /// <param name="nEntityID">The entity ID of the entity that is generating the error</param>
            /// <param name="nLayerID">The layer ID of the layer that is generating the error</param>
            /// <param name="nProjectID">The project ID of the project that is generating the error</param>
            /// <param name="e">The exception to have its information inserted into the messages</param>
            public GCRepositoryException( string strMessage, int nEntityID, int nLayerID, int nProjectID, System.Exception e )
            {
                // Passing zero for any ID leaves it out of Message, just as if it had not been
                // given.
                m_strMessage = strMessage;
                m_strMessage += System.Environment.NewLine;
                m_strMessage += e.Message;
                m_nEntityID = nEntityID;
                m_nLayerID = nLayerID;
                m_nProjectID = nProjectID;
            }

            /// <summary>
            /// The entity ID of the entity that is generating the error.  Can return zero if
            /// the exception is not associated with a particular entity.
            /// </summary>
            public int EntityID
            {
                get
                {
                    return m_nEntityID;
                }
            }

            /// <summary>
            /// The layer ID of the layer that is generating the error.  Can return zero if
            /// the exception is not associated with a particular layer.
            /// </summary>
            public int LayerID
            {
                get
                {
                    return m_nLayerID;
                }
            }

            /// <summary>
            /// The project ID of the project that is generating the error.  Can return zero if
            /// the exception is not associated with a particular project.
            /// </summary>
            public int ProjectID
            {
                get
                {
                    return m_nProjectID;
                }
            }

            /// <summary>
            /// Constructs and returns a full message about the exception including
            /// the message, the entity, layer, and project ids as applicable.
            /// </summary>
            public override string Message
            {
                get
                {
                    // Each nonzero check replaces strIDs rather than adding to it, so entity wins
                    // over layer and layer over project. Project 3, layer 8 and entity 0 give
                    // "Layer 8".
                    string strIDs = "";
                    if (m_nProjectID != 0)
                    {
                        strIDs = "Project " + m_nProjectID.ToString( );
                    }
                    if (m_nLayerID != 0)
                    {
                        strIDs = "Layer " + m_nLayerID.ToString( );
                    }
                    if (m_nEntityID != 0)
                    {
                        strIDs = "Entity " + m_nEntityID.ToString( );
                    }
                    string strMsg = m_strMessage;
                    // With all IDs zero the stored text is returned unchanged; otherwise a blank
                    // line separates it from the ID line.
                    if (strIDs != "")
                    {
                        strMsg += System.Environment.NewLine + System.Environment.NewLine + strIDs;
                    }
                    return strMsg;
                }
            }
        }
    }
}
