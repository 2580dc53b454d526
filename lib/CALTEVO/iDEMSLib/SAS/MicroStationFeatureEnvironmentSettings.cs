using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

namespace CALTEVO.iDEMSLib.SAS
{
	//returned by SAS in ATTR_OUT when iKey = 34108
	/// <summary>
	/// structure use to store SAS MicroStation write parameters.
	/// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1 )]
	public class MicroStationFeatureEnvironmentSettings
	{
		public ushort word1 = (ushort)0x1007;			// textdef and edit flag
		public ushort word2 = (ushort)0x1971;			// more textdef and edit flag
		public ushort word3 = (ushort)0x0F81;			// LinkDef
		public _MSLinkFlags MSLinkFlags;				//The bit fields are:
														//0 	Link Data
														//1	    CoordType
														//2	    Symbology
														//3	    GraphicGroup
														//4	    AttributeIndex
														//7	    WasInSubDevice
														//8	    MakeAssociationInteger
														//etc...
		
		public ushort format = (ushort)0x10;
		public ushort word7;							// for either CAD or Associate
		public ushort word8;							// for either CAD or Associate
		public byte   byte8;							// always 0

		public byte[] ToByteArray()
		{
			MemoryStream ms = new MemoryStream();
			BinaryFormatter b = new BinaryFormatter();
			b.Serialize(ms, this);
			return ms.GetBuffer();
		}

		public static MicroStationFeatureEnvironmentSettings FromByteArray(byte[] ba)
		{
			MemoryStream ms = new MemoryStream(ba);
			BinaryFormatter b = new BinaryFormatter();
			b.Binder = new SettingsBinder();
			return (MicroStationFeatureEnvironmentSettings)b.Deserialize(ms);
		}

		private sealed class SettingsBinder : SerializationBinder
		{
			public override Type BindToType(string assemblyName, string typeName)
			{
				if (typeName == typeof(MicroStationFeatureEnvironmentSettings).FullName)
					return typeof(MicroStationFeatureEnvironmentSettings);
				if (typeName == typeof(_MSLinkFlags).FullName)
					return typeof(_MSLinkFlags);
				throw new SerializationException("Unexpected type: " + typeName);
			}
		}

		/// <summary>
		/// Use this method to test for whether a given bit is set.
		/// </summary>
		public bool MSLinkBitIsSet(_MSLinkFlags flag)
		{
			return ((MSLinkFlags & flag) == flag);
		}
	}
}
