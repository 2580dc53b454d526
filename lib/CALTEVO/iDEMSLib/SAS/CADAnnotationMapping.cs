/*
 * Holds one mapping between CAD line attributes (feature code, level, weight, style, color) and an
 * action with a merge priority, exposed as plain properties. Color is kept as a Color value but
 * read and written through the string property LineColor. Custom serialization writes each field
 * by name, and the private constructor reads them back by the same names.
 */
using QuaneRex.Colors;
using System;
using System.Drawing;
using System.Runtime.Serialization;

namespace CALTEVO.iDEMSLib.SAS
{
	/// <summary>
	/// An object class for storing and translating between CAD
	/// level attribute data and GeoContext annotation attribute data.
	/// </summary>
	[Serializable]
	public class CADAnnotationMapping : ISerializable
	{
		private string m_fc				= "";
		private string m_level			= "";
		private string m_weight			= "";
		private string m_style			= "";
		private Color m_color			= Color.Transparent;
		private string m_action			= "";
		/// <summary>
		/// Default of 1 is also what deserialization falls back to when the stored data has no
		/// priority entry.
		/// </summary>
		private int    m_mergePriority	= 1;

		public CADAnnotationMapping()
		{
		}


		public string FeatureCode
		{
			get
			{
				return m_fc;
			}
			set
			{
				m_fc = value;
			}
		}

		public string Level
		{
			get
			{
				return m_level;
			}
			set
			{
				m_level = value;
			}
		}

		public string LineWeight
		{
			get
			{
				return m_weight;
			}
			set
			{
				m_weight = value;
			}
		}

		public string LineStyle
		{
			get
			{
				return m_style;
			}
			set
			{
				m_style = value;
			}
		}

		public string Action
		{
			get
			{
				return m_action;
			}
			set
			{
				m_action = value;
			}
		}

		public int MergePriority
		{
			get
			{
				return m_mergePriority;
			}
			set
			{
				m_mergePriority = value;
			}
		}


		/// <summary>
		/// Method of storing color as string is to improve serialization, as
		/// the constructor for Color is protected.
		/// </summary>
		public string LineColor
		{
			get
			{
				return m_color.ToString();
			}
			set
			{
				m_color = ColorUtil.ColorFromString(value);
			}
		}
		

		#region ISerializable Members

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("m_action", m_action);
			// Stored as a Color value rather than the LineColor string, so the constructor must
			// read it back with GetValue and a cast to Color.
			info.AddValue("m_color", m_color);
			info.AddValue("m_fc", m_fc);
			info.AddValue("m_level", m_level);
			info.AddValue("m_mergePriority", m_mergePriority);
			info.AddValue("m_style", m_style);
			info.AddValue("m_weight", m_weight);
		}

		private CADAnnotationMapping(SerializationInfo info, StreamingContext context)
		{
			// Any failure stops the reads at that point, and every field not yet read keeps its
			// initializer value, such as an empty string or transparent color.
			try 
			{
				m_action = info.GetString("m_action");
				m_color = (Color)info.GetValue("m_color", typeof(Color));
				m_fc = info.GetString("m_fc");
				m_level = info.GetString("m_level");
				try
				{
					// GetInt32 throws SerializationException when the name is absent; catching it
					// here lets data written without this entry still load the style and weight
					// that follow.
					m_mergePriority = info.GetInt32("m_mergePriority");
				}
				catch (System.Runtime.Serialization.SerializationException ex)
				{
					m_mergePriority = 1;
				}
				m_style = info.GetString("m_style");
				m_weight = info.GetString("m_weight");
			}
			catch (Exception ex)
			{
				// just in case...
			}
		}

		#endregion
	}
}
