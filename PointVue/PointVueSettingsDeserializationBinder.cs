using System;
using System.Collections;
using System.Drawing;
using System.Runtime.Serialization;
using CALTEVO.iDEMSLib;

namespace CALTEVO.PointVue
{
	/// <summary>
	/// Reads .pvs files whatever assembly or namespace wrote the view settings types: they are bound by their
	/// short names to the current types, and no other types but the Hashtable and Color they hold.
	/// </summary>
	internal sealed class PointVueSettingsDeserializationBinder : SerializationBinder
	{
		private static readonly Type[] settingsTypes = { typeof(ViewSettingsData), typeof(ModulatableColor), typeof(FPoint3d),
														 typeof(eColorBy), typeof(eGradationMethod) };

		public override Type BindToType(string assemblyName, string typeName)
		{
			string shortName = typeName.Substring(typeName.LastIndexOf('.') + 1);
			foreach (Type settingsType in settingsTypes)
			{
				if (settingsType.Name == shortName)
				{
					return settingsType;
				}
			}
			Type t = Type.GetType(String.Format("{0}, {1}", typeName, assemblyName));
			if (t == typeof(Hashtable) || t == typeof(Color))
			{
				return t;
			}
			throw new SerializationException("Not a view settings type: " + typeName);
		}
	}
}
