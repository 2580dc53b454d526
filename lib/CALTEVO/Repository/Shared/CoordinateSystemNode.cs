/*
 * Builds a tree of named nodes that mirrors a folder hierarchy on disk. Each subfolder becomes a
 * branch node built by recursion, and each file with a matching extension becomes a leaf holding
 * its name without the extension and its path relative to the starting folder. XmlSerializer can
 * write the tree to XML and read it back; it stores the public fields, not the get-only
 * properties. TotalFileCount walks the tree and counts the nodes that have no children.
 */
using System;
using System.Collections;
using System.Xml.Serialization;
using System.Xml;
using System.IO;
using System.Windows.Forms;

namespace CALTEVO.Repository.Shared
{

	[Serializable]
	public class GCCoordinateSystemNode
	{
		public GCCoordinateSystemNode[]	m_Nodes;
		public string					m_strName;
		public string					m_strFilename;

		#region TotalFileCount
		/// <summary>
		/// Counts the leaves under n, including n itself if it has no children, so an empty folder
		/// counts like a file. For example, a folder with two matching files and one empty
		/// subfolder gives 3.
		/// </summary>
		private int CountFiles(GCCoordinateSystemNode n)
		{
			int nCount = 0;
			foreach (GCCoordinateSystemNode child in n.Nodes)
				nCount += CountFiles(child);

			if (n.Nodes.Length == 0)
				nCount++;

			return nCount;
		}

		public int TotalFileCount
		{
			get
			{
				int nCount = 0;
				// Only the children are counted, so a root with no children gives 0 and not 1.
				foreach (GCCoordinateSystemNode n in m_Nodes)
					nCount += CountFiles(n);
				return nCount;
			}
		}
		#endregion TotalFileCount

		#region Name
		public string Name
		{
			get{return m_strName;}
		}
		#endregion Name

		#region Filename
		public string Filename
		{
			get{return m_strFilename;}
		}
		#endregion Filename

		#region Nodes
		public GCCoordinateSystemNode[] Nodes
		{
			get{return m_Nodes;}
		}
		#endregion Nodes

		#region Constructors
		public GCCoordinateSystemNode()
		{
		}

		/// <summary>
		/// Leaf constructor. The empty array, rather than null, lets CountFiles read Nodes.Length
		/// and loop over the children of a leaf.
		/// </summary>
		public GCCoordinateSystemNode(string strName, string strFilename)
		{
			m_strName	 = strName;
			m_strFilename = strFilename;
			m_Nodes	 = new GCCoordinateSystemNode[0];
		}

		/// <summary>
		/// Recursive scan. strFolder is the real disk path, while strRelativePath builds up the
		/// path stored in the leaves. Branch nodes built here keep m_strFilename null.
		/// </summary>
		public GCCoordinateSystemNode(string strFolder, string strName, string strRelativePath, string strExtension)
		{
			m_strName = strName;
			// Both sides are lowercased, so the match ignores case. strExtension must include the
			// leading dot, as FileInfo.Extension does, for example ".xml".
			strExtension = strExtension.ToLower();
			
			ArrayList nodes = new ArrayList();
			
			#region Find the Directories
			DirectoryInfo d = new DirectoryInfo(strFolder);
			if (true == d.Exists)
			{
				DirectoryInfo[] dirs = d.GetDirectories();
				foreach(DirectoryInfo dir in dirs)
				{
					// Both the disk path and the relative path are extended by the folder name, so
					// a leaf two levels down stores strRelativePath, then both folder names, then
					// the file name.
					GCCoordinateSystemNode child = new GCCoordinateSystemNode(strFolder + Path.DirectorySeparatorChar + dir.Name, dir.Name, strRelativePath + Path.DirectorySeparatorChar + dir.Name, strExtension);
					nodes.Add(child);
				}
			}
			#endregion Find the Directories

			#region Find the Files
			// Folder nodes are added before file leaves, so the children list all folders first
			// and then all files.
			FileInfo[] files = d.GetFiles();
			foreach(FileInfo f in files)
			{
				// An exception on one file drops only that file, and the scan goes on.
				try
				{
					if (f.Extension.ToLower() == strExtension)
					{
						// Strips the extension, so "zone.xml" becomes the name "zone".
						string sName = f.Name.Substring(0, f.Name.Length - f.Extension.Length);

						GCCoordinateSystemNode child = new GCCoordinateSystemNode(sName, strRelativePath + Path.DirectorySeparatorChar + f.Name);
						nodes.Add(child);
					}
				}
				catch (Exception)
				{	
				}
			}
			#endregion Find the Files

			#region Convert Temporary ArrayList to Final Array
			// Copies the untyped ArrayList into the typed array that Nodes exposes.
			m_Nodes = new GCCoordinateSystemNode[nodes.Count];
			int i = 0;
			foreach(GCCoordinateSystemNode n in nodes)
			{
				m_Nodes[i++] = n;
			}
			#endregion Convert Temporary ArrayList to Final Array
		}
		#endregion Constructors

		#region Save To XML
		/// <summary>
		/// Overwrites any existing file. On any error it shows the exception text in a message box
		/// and returns false instead of throwing.
		/// </summary>
		public bool SaveToXml(string filename)
		{
			try
			{
				StreamWriter writer = new StreamWriter(filename, false);
				XmlSerializer serializer = new XmlSerializer(typeof(GCCoordinateSystemNode));
				serializer.Serialize(writer, this);
				writer.Close();
			}
			catch (Exception e)
			{
				MessageBox.Show(e.ToString());
				return false;
			}
			return true;
		}
		#endregion Save To XML

		#region Create From XML
		/// <summary>
		/// DTD processing is prohibited and there is no resolver, so no external entities are
		/// fetched. Any failure, such as a missing file or bad XML, returns null, so callers must
		/// check for null.
		/// </summary>
		public static GCCoordinateSystemNode CreateFromXml(string filename)
		{
			try
			{
				FileStream sreader = new FileStream(filename,FileMode.Open, FileAccess.Read, FileShare.Read);
				XmlSerializer deserializer = new XmlSerializer(typeof(GCCoordinateSystemNode));
				XmlReaderSettings settings = new XmlReaderSettings();
				settings.DtdProcessing = DtdProcessing.Prohibit;
				settings.XmlResolver = null;
				XmlReader xmlReader = XmlReader.Create(sreader, settings);
				GCCoordinateSystemNode project = (GCCoordinateSystemNode)deserializer.Deserialize(xmlReader);
				xmlReader.Close();
				sreader.Close();
				return project;
			}
			catch (Exception)
			{
				return null;
			}
		}
		#endregion Create From XML
	}
}
