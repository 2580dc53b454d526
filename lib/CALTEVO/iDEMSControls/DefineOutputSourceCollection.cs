using System;
using System.Collections;
using System.Windows.Forms;

using RepositoryAPI.Classes;
using CALTEVO.ReceptiveFieldClasses;

namespace CALTEVO.iDEMSControls
{
	#region DefineOutputSourceCollection Class

	/// <summary>
	/// A type-safe collection of DefineOutputSource objects.
	/// </summary>
	public class DefineOutputSourceCollection : System.Collections.CollectionBase
	{
		#region Indexer

        /// <summary>
        /// Indexer to get/set indexed DefineOutputSource objects
        /// </summary>
		public DefineOutputSource this[int index]
		{
			get
			{
				return (DefineOutputSource)List[index];
			}
			set
			{
				List[index] = value;
			}
		}

		#endregion

		#region Public Methods

        /// <summary>
        /// Add DefineOutputSource object
        /// </summary>
        /// <param name="value">DefineOutputSource object to add to DefineOutputSourceCollection object</param>
        /// <returns>Index where inserted DefineOutputSource object</returns>
        public int Add(DefineOutputSource value)
        {
			return List.Add(value);
		}

		/// <summary>
        /// Get index of DefineOutputSource within DefineOutputSourceCollection object
        /// </summary>
        /// <param name="value">DefineOutputSource object to find in DefineOutputSourceCollection object</param>
        /// <returns>Index of DefineOutputSource object</returns>
        public int IndexOf(DefineOutputSource value)
		{
			// DefineOutputSource does not override Equals, so matching is by reference. Two
			// objects with the same SourceNum are distinct.
			return List.IndexOf(value);
		}

		/// <summary>
        /// Insert DefineOutputSource within DefineOutputSourceCollection object
        /// </summary>
        /// <param name="index">Index where to put DefineOutputSource objedt</param>
        /// <param name="value">DefineOutputSource object to insert in DefineOutputSourceCollection object</param>
        public void Insert(int index, DefineOutputSource value)
		{
			List.Insert(index, value);
		}

		/// <summary>
        /// Remove DefineOutputSource from DefineOutputSourceCollection object
        /// </summary>
        /// <param name="value">DefineOutputSource object to remove from DefineOutputSourceCollection object</param>
        public void Remove(DefineOutputSource value)
		{
			List.Remove(value);
		}

		/// <summary>
        /// Check if DefineOutputSourceCollection object contains DefineOutputSource
        /// </summary>
        /// <param name="value">DefineOutputSource object to check for</param>
        /// <returns>True if found, else false</returns>
        public bool Contains(DefineOutputSource value)
		{
			return List.Contains(value);
		}

		#endregion

		#region Protected Methods

		/// <summary>
        ///  Perform additional custom processes when inserting new value into DefineOutputSourceCollection object
		/// </summary>
		protected override void OnInsert(int index, object value)
		{
			// CollectionBase calls OnValidate first, so this repeats that check. Exact type
			// equality rejects subclasses. The unqualified name resolves only in the executing
			// assembly or mscorlib. Keep it equal to DefineOutputSource.TypeName.
			if(value.GetType() != System.Type.GetType("CALTEVO.iDEMSControls.DefineOutputSource"))
			{
				throw new ArgumentException("value must be of type CALTEVO.iDEMSControls.DefineOutputSource","value");
			}
		}

		/// <summary>
        ///  Perform additional custom processes when removing new value from DefineOutputSourceCollection object
		/// </summary>
		protected override void OnRemove(int index, object value)
		{
			// Already validated. Removing a value that is not in the list throws ArgumentException
			// before this runs.
			if(value.GetType() != System.Type.GetType("CALTEVO.iDEMSControls.DefineOutputSource"))
			{
				throw new ArgumentException("value must be of type CALTEVO.iDEMSControls.DefineOutputSource","value");
			}
		}
        
		/// <summary>
        ///  Perform additional custom processes when setting new value into DefineOutputSourceCollection object
		/// </summary>
		protected override void OnSet(int index, object oldValue, object newValue)
		{
			 // Only newValue is checked here, after OnValidate has run.
			 if(newValue.GetType() != System.Type.GetType("CALTEVO.iDEMSControls.DefineOutputSource"))
			{
				throw new ArgumentException("newValue must be of type CALTEVO.iDEMSControls.DefineOutputSource","newValue");
			}
		}
        
		/// <summary>
        ///  Perform additional custom processes when validating new value from DefineOutputSourceCollection object
		/// </summary>
		protected override void OnValidate(Object value)
		{
			// Overriding OnValidate drops the base null check, so null throws
			// NullReferenceException here.
			if(value.GetType() != System.Type.GetType("CALTEVO.iDEMSControls.DefineOutputSource"))
                throw new ArgumentException("value must be of type CALTEVO.iDEMSControls.DefineOutputSource");
		}

		#endregion
    }
	#endregion
}
