/*
 * Holds one symbology definition as eight integers, each exposed through a read-write property. It
 * is marked serializable, implements the repository's symbology interface and offers a copy
 * constructor alongside the empty one.
 */
using System;
using System.Resources;
using System.Windows.Forms;
using System.Xml.Serialization;
using CALTEVO.Repository.API;

namespace CALTEVO.Repository.Shared
{
   [Serializable]
	public class GCSymbologyDefinition : IGCSymbologyDefinition
    {
        int		m_LineColor;
        int		m_FillColor;
        int		m_Style;
        int		m_Width;
        int     m_nID;
        int     m_nIdentifier;
        int     m_nIndex;
		int     m_nRenderValue;

        /// <summary>
        /// Leaves all eight fields at zero.
        /// </summary>
        public GCSymbologyDefinition()
        {
        }

        /// <summary>
        /// Copies all eight fields from src one by one; a null src gives the same all-zero result
        /// as the parameterless constructor.
        /// </summary>
        public GCSymbologyDefinition(GCSymbologyDefinition src)
        {
            if (src != null)
            {
                m_LineColor = src.m_LineColor;
                m_FillColor = src.m_FillColor;
                m_Style = src.m_Style;
                m_Width = src.m_Width;
				m_nID = src.m_nID;
				m_nIdentifier = src.m_nIdentifier;
				m_nIndex = src.m_nIndex;
				m_nRenderValue = src.m_nRenderValue;
            }
        }

		public int RenderValue 
		{
			get { return m_nRenderValue;}
			set {m_nRenderValue = value;}
		}


		public int Index
		{
			get { return m_nIndex; }
			set { m_nIndex = value; }
		}

		public int ID
		{
			get { return m_nID; }
			set { m_nID = value; }
		}

		public int Identifier
		{
			get { return m_nIdentifier; }
			set { m_nIdentifier = value; }
		}

		public int LineColor
		{
			get { return m_LineColor; }
			set { m_LineColor = value; }
		}

		public int FillColor
		{
			get { return m_FillColor; }
			set { m_FillColor = value; }
		}

		public int Style
		{
			get { return m_Style; }
			set { m_Style = value; }
		}

		public int Width
		{
			get { return m_Width; }
			set { m_Width = value; }
		}

    }


}
