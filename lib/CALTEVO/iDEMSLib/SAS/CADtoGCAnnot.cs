using System;
using System.IO;
using System.Collections;
using System.Drawing;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Reflection;
using QuaneRex.Colors;

namespace CALTEVO.iDEMSLib.SAS
{
	/// <summary>
	/// An object class for storing and converting between CAD level attribute
	/// data and GeoContext annotation attribute data.
	/// </summary>
	/// 
	[Serializable]
    [XmlInclude(typeof(CADAnnotationMapping))]			//required for Save/Load from XML
	public class CADtoGCAnnot : ISerializable				//required for persisting in Repository
	{
		public static string Revision = "1.3.1.0";


		#region ISerializable Members

		private System.Collections.ArrayList m_annotationMappings = new System.Collections.ArrayList();
		private string m_CADSpecificRules = "";

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("m_annotationMappings", m_annotationMappings);
			info.AddValue("m_CADSpecificRules", m_CADSpecificRules);
		}

		private CADtoGCAnnot(SerializationInfo info, StreamingContext context)
		{
			try 
			{
				m_annotationMappings = (System.Collections.ArrayList)info.GetValue("m_annotationMappings", Type.GetType("System.Collections.ArrayList"));
				try
				{
					m_CADSpecificRules = info.GetString("m_CADSpecificRules");
				}
				catch (System.Runtime.Serialization.SerializationException ex)
				{
					m_CADSpecificRules = "";	// name is not in list
				}
			}
			catch (Exception ex)
			{
				// just in case...
			}
		}

		#endregion

		public CADtoGCAnnot()
		{
		}

		public ArrayList AnnotationMappings
		{
			get
			{
				return m_annotationMappings;
			}
		}

		public string CADSpecificRules
		{
			get
			{
				return m_CADSpecificRules ;
			}
			set
			{
				m_CADSpecificRules = value;
			}
		}

		public static CADtoGCAnnot CreateFromXml(string filename)
		{
			try
			{
				FileStream reader = new FileStream(filename, FileMode.Open);
				XmlSerializer xs = new XmlSerializer(typeof(CADtoGCAnnot));
				CADtoGCAnnot a = (CADtoGCAnnot)xs.Deserialize(reader);
				reader.Close();
				return a;
			}
			catch
			{
				return null;
			}
		}

		public bool SaveToXml(string filename)
		{
			try
			{
				StreamWriter writer = new StreamWriter(filename);
				XmlSerializer xs = new XmlSerializer(typeof(CADtoGCAnnot));
				xs.Serialize(writer, this);
				writer.Close();
			}
			catch
			{
				return false;
			}
			return true;
		}

		public byte[] ToByteArray()
		{
			MemoryStream ms = new MemoryStream();
			BinaryFormatter b = new BinaryFormatter();
			b.Serialize(ms, this);
			return ms.GetBuffer();
		}

		public static CADtoGCAnnot FromByteArray(byte[] ba)
		{
			MemoryStream ms = new MemoryStream(ba);
			BinaryFormatter b = new BinaryFormatter();
			b.Binder = new SASV1_3_1DeserializationBinder();
			return (CADtoGCAnnot)b.Deserialize(ms);
		}


		/// <summary>
		/// FindMapping - first entry in list with an identical feature code.
		/// </summary>
		public CADAnnotationMapping FindMapping(string featureCode)
		{
			foreach (CADAnnotationMapping c in m_annotationMappings)
			    if (featureCode == c.FeatureCode)
					return c;
			return null;
		}// FindMapping

				
		/// <summary>
		/// FindMapping - first entry in list where the partial entry matches itself
		/// and all specified attributes in the partial.
		/// </summary>
		public CADAnnotationMapping FindMapping(CADAnnotationMapping partial)
		{
			foreach (CADAnnotationMapping c in m_annotationMappings)
			{
				// test for feature code first; if there is one, then the rest of the attributes don't matter.
				if (c.FeatureCode.Length > 0)
				{
					if (partial.FeatureCode != c.FeatureCode)
						continue;
					else
						return c;
				}
				else if ((c.Level.Length > 0) && (partial.Level != c.Level))
					continue;
				else
				{
					if (0 != ColorUtil.ColorFromString(c.LineColor).A)
					{
						Color tc1 = ColorUtil.ColorFromString(c.LineColor);
						Color tc2 = ColorUtil.ColorFromString(partial.LineColor);
						if (tc1.ToArgb() != tc2.ToArgb())
							continue;
					}
					if ((c.LineStyle.Length > 0) && (partial.LineStyle != c.LineStyle))
						continue;
					if ((c.LineWeight.Length > 0) && (partial.LineWeight != c.LineWeight))
						continue;
					return c;
				}
			}
			return null;
		}// FindMapping
	}


	/// <summary>
	/// Class to help deserialize v1.3.1.0 of the annotation mapping object
	/// as it moved into a different Namespace.
	/// </summary>
	internal sealed class SASV1_3_1DeserializationBinder: SerializationBinder
	{
		public override Type BindToType(string assemblyName, string typeName)
		{
			string newTypeName = typeName;
			string newAssemblyName = assemblyName;
			Type typeToDeserialize = null;

			if (typeName == "QuaneRex.SAS.CADtoGCAnnot")
			{
				newTypeName = "CALTEVO.iDEMSLib.SAS.CADtoGCAnnot";
				newAssemblyName = Assembly.GetExecutingAssembly().FullName;
			}
			else if (typeName == "QuaneRex.SAS.CADAnnotationMapping")
			{
				newTypeName = "CALTEVO.iDEMSLib.SAS.CADAnnotationMapping";
				newAssemblyName = Assembly.GetExecutingAssembly().FullName;
			}

			typeToDeserialize = Type.GetType(String.Format("{0}, {1}", 
								newTypeName, newAssemblyName));  
			if (typeToDeserialize == null ||
				!(typeToDeserialize.Assembly == Assembly.GetExecutingAssembly() ||
				  typeToDeserialize == typeof(ArrayList) ||
				  typeToDeserialize == typeof(object[]) ||
				  typeToDeserialize == typeof(Color) ||
				  typeToDeserialize == typeof(string) ||
				  typeToDeserialize.IsPrimitive ||
				  typeToDeserialize.IsEnum))
				throw new SerializationException("Type not permitted in annotation data: " + typeName);
			return typeToDeserialize;  
		}  
	}
}
