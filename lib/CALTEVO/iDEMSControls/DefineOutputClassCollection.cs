using System;
using System.Collections;
using System.Windows.Forms;

namespace CALTEVO.iDEMSControls
{
	#region DefineOutputClassCollection Class

	/// <summary>
	/// A type-safe collection of DefineOutputClass objects.
	/// </summary>
	public class DefineOutputClassCollection : System.Collections.CollectionBase
	{
		#region Indexer

        /// <summary>
        /// Indexer to get/set indexed DefineOutputClass objects
        /// </summary>
		public DefineOutputClass this[int index]
		{
			get
			{
				// A bad index throws ArgumentOutOfRangeException. The cast holds because every
				// insert and set is type-checked.
				return (DefineOutputClass)List[index];
			}
			set
			{
				List[index] = value;
			}
		}

		#endregion

		#region Public Methods

        /// <summary>
        /// Add DefineOutputClass object
        /// </summary>
        /// <param name="value">DefineOutputClass object to add to DefineOutputClassCollection object</param>
        /// <returns>Index where inserted DefineOutputClass object</returns>
        public int Add(DefineOutputClass value)
        {
			return List.Add(value);
		}

		/// <summary>
        /// Get index of DefineOutputClass within DefineOutputClassCollection object
        /// </summary>
        /// <param name="value">DefineOutputClass object to find in DefineOutputClassCollection object</param>
        /// <returns>Index of DefineOutputClass object</returns>
        public int IndexOf(DefineOutputClass value)
		{
			// DefineOutputClass does not override Equals, so IndexOf, Contains and Remove match by
			// reference, not by ClassNum or ClassName.
			return List.IndexOf(value);
		}

		/// <summary>
        /// Insert DefineOutputClass within DefineOutputClassCollection object
        /// </summary>
        /// <param name="index">Index where to put DefineOutputClass objedt</param>
        /// <param name="value">DefineOutputClass object to insert in DefineOutputClassCollection object</param>
        public void Insert(int index, DefineOutputClass value)
		{
			List.Insert(index, value);
		}

		/// <summary>
        /// Remove DefineOutputClass from DefineOutputClassCollection object
        /// </summary>
        /// <param name="value">DefineOutputClass object to remove from DefineOutputClassCollection object</param>
        public void Remove(DefineOutputClass value)
		{
			List.Remove(value);
		}

		/// <summary>
        /// Check if DefineOutputClassCollection object contains DefineOutputClass
        /// </summary>
        /// <param name="value">DefineOutputClass object to check for</param>
        /// <returns>True if found, else false</returns>
        public bool Contains(DefineOutputClass value)
		{
			return List.Contains(value);
		}

		#endregion

		#region Protected Methods

		/// <summary>
        ///  Perform additional custom processes when inserting new value into DefineOutputClassCollection object
		/// </summary>
		protected override void OnInsert(int index, object value)
		{
			// CollectionBase calls OnValidate before OnInsert, so this repeats that check. The
			// test is exact type equality, so subclasses are rejected too.
			if(value.GetType() != System.Type.GetType("CALTEVO.iDEMSControls.DefineOutputClass"))
			{
				throw new ArgumentException("value must be of type CALTEVO.iDEMSControls.DefineOutputClass","value");
			}
		}

		/// <summary>
        ///  Perform additional custom processes when removing new value from DefineOutputClassCollection object
		/// </summary>
		protected override void OnRemove(int index, object value)
		{
			// By this point CollectionBase has already validated the value. Removing one that is
			// not in the list throws ArgumentException before this runs.
			if(value.GetType() != System.Type.GetType("CALTEVO.iDEMSControls.DefineOutputClass"))
			{
				throw new ArgumentException("value must be of type CALTEVO.iDEMSControls.DefineOutputClass","value");
			}
		}
        
		/// <summary>
        ///  Perform additional custom processes when setting new value into DefineOutputClassCollection object
		/// </summary>
		protected override void OnSet(int index, object oldValue, object newValue)
		{
			 // Setting through the indexer reaches here after OnValidate. oldValue is not checked.
			 if(newValue.GetType() != System.Type.GetType("CALTEVO.iDEMSControls.DefineOutputClass"))
			{
				throw new ArgumentException("newValue must be of type CALTEVO.iDEMSControls.DefineOutputClass","newValue");
			}
		}
        
		/// <summary>
        ///  Perform additional custom processes when validating new value from DefineOutputClassCollection object
		/// </summary>
		protected override void OnValidate(Object value)
		{
			// Overriding OnValidate replaces the base null check, so a null value throws
			// NullReferenceException here rather than ArgumentException.
			if(value.GetType() != System.Type.GetType("CALTEVO.iDEMSControls.DefineOutputClass"))
                throw new ArgumentException("value must be of type CALTEVO.iDEMSControls.DefineOutputClass");
		}

		#endregion
    }
	#endregion
}
