using System;
using System.Collections;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

using CALTEVO.Repository.API;

namespace CALTEVO.Repository.Client
{
	// Data associated with a Garnono annotation
	[Serializable]
	public class GarnoNoAnnotationData
	{
		public GarnoNoAnnotationType type;
		
		// list of layer id's and entity id's associated with this annotation
		protected ArrayList arrayOfLayerEntities;

		// accessor 

		public ArrayList LayerEntities { get { return arrayOfLayerEntities; } }

		// constructors

		public GarnoNoAnnotationData() : this( GarnoNoAnnotationType.UNDEFINED ) {}

		public GarnoNoAnnotationData( GarnoNoAnnotationType type )
		{
			arrayOfLayerEntities = new ArrayList();
			this.type = type;
		}

		// read the annotation data back from the extended info of an annotation entity
		public static GarnoNoAnnotationData CreateFromAnnotationEntity( IGCEntity ie )
		{
			IGCExtendedInfo varInfo = ie.ExtendedInfo;

			if( null != varInfo )
			{
				object objInfo = varInfo[ "AnnotationData" ];
				// granted that's not a very nice way to check the type
				if( "Byte[]" == objInfo.GetType().Name )
				{
					byte[] buffer = (byte[])objInfo;

					// return the deserialized object
					MemoryStream buffStream = new MemoryStream( buffer );
					BinaryFormatter binFormatter = new BinaryFormatter();
					binFormatter.Binder = new AnnotationDataBinder();
					return (GarnoNoAnnotationData)binFormatter.Deserialize( buffStream );
				}
			}

			// else

			return new GarnoNoAnnotationData();
		}

		// method for writing all of the annotation data into an extended info object
		public void AddToExtendedInfo( IGCEntity ie )
		{
			WriteAnnotationDataBlob( ie );
			ie.Write();
		}

		public void AddToExtendedInfo( IGCEntity ie, string resolutionAction )
		{
			WriteAnnotationDataBlob( ie );
			WriteResolutionAction( ie, resolutionAction );
			ie.Write();
		}

		public void AddToExtendedInfo( IGCEntity ie, string resolutionAction, bool bPerformedLock )
		{
			WriteAnnotationDataBlob( ie );
			WriteResolutionAction( ie, resolutionAction );
			WritePerformedLock( ie, bPerformedLock );
			ie.Write();
		}

		public void AddToExtendedInfo( IGCEntity ie, bool bPerformedLock )
		{
			WriteAnnotationDataBlob( ie );
			WritePerformedLock( ie, bPerformedLock );
			ie.Write();
		}

		// limits deserialization of the annotation blob to the expected types
		private sealed class AnnotationDataBinder : SerializationBinder
		{
			private static readonly Type[] allowedTypes =
			{
				typeof( GarnoNoAnnotationData ), typeof( AnnotationLayerEntities ), typeof( GarnoNoAnnotationType ),
				typeof( ArrayList ), typeof( int ), typeof( bool ), typeof( string ), typeof( object ), typeof( object[] )
			};

			public override Type BindToType( string assemblyName, string typeName )
			{
				foreach( Type t in allowedTypes )
				{
					if( t.FullName == typeName )
					{
						return t;
					}
				}
				throw new SerializationException( "Unexpected type in annotation data: " + typeName );
			}
		}

		// component methods

		// requires AnnotationData property of GarnoNo Entity to exist in metadata
		private void WriteAnnotationDataBlob( IGCEntity ie )
		{
			IGCExtendedInfo varInfo = ie.ExtendedInfo;

			if( null != varInfo && varInfo.Contains( "AnnotationData" ) )
			{
				MemoryStream buffStream = new MemoryStream();
				BinaryFormatter binFormatter = new BinaryFormatter();
				binFormatter.Serialize( buffStream, this );

				varInfo["AnnotationData"] = buffStream.GetBuffer();

				ie.ExtendedInfo = varInfo;
			}
		}

		private void WriteResolutionAction( IGCEntity ie, string action )
		{
			IGCExtendedInfo varInfo = ie.ExtendedInfo;

			if( null != varInfo && varInfo.Contains("ResolutionAction") )
			{
				varInfo["ResolutionAction"] = action;
				ie.ExtendedInfo = varInfo;
			}
		}

		private void WritePerformedLock( IGCEntity ie, bool bPerformedLock )
		{
			IGCExtendedInfo varInfo = ie.ExtendedInfo;

			if( null != varInfo && varInfo.Contains("PerformedLock") )
			{
				varInfo["PerformedLock"] = bPerformedLock;
				ie.ExtendedInfo = varInfo;
			}
		}

		// Add a new record of the given layer
		public AnnotationLayerEntities AddLayer( int layerID )
		{
			AnnotationLayerEntities ale = new AnnotationLayerEntities( layerID );
			ale.layerID = layerID;
			arrayOfLayerEntities.Add( ale );

			return ale;
		}

		public void AddEntity( IGCEntity iEntity )
		{
			AddEntity( iEntity.ID, iEntity.LayerID );
		}

		// Add a record of the passed entity and layer, creating a new layer entities
		// group if necessary
		public void AddEntity( int entityID, int layerID )
		{
			// There are 3 possibilites to start with: free form, one to one or group.
			// Anything else means nothing should be in the file anyway
			switch( type )
			{
				case GarnoNoAnnotationType.GROUP:
				
					// search for existing layer id
					AnnotationLayerEntities ale = AnnotationLayerEntitiesFromLayerID( layerID );
					
					// if we found it an entry, then add our data
					if( null != ale )
					{
						ale.entityIDs.Add( entityID );
					}
					// otherwise create a new entry
					else
					{
						AddLayerAndEntity( layerID, entityID );
					}

					break;

				case GarnoNoAnnotationType.ONE_TO_ONE:

					// One to one only has one record
					if( 0 == LayerEntities.Count )
					{
						AddLayerAndEntity( layerID, entityID );
					}
					
					break;

				default:
					// free form and undefined do nothing
					break;
			}
		}

		private void AddLayerAndEntity( IGCEntity iEntity )
		{
			AddLayerAndEntity( iEntity.LayerID, iEntity.ID );
		}

		private void AddLayerAndEntity( int layerID, int entityID )
		{
			AddLayer( layerID );
			AnnotationLayerEntities ale = AnnotationLayerEntitiesFromLayerID( layerID );

			if( null != ale )
			{
				ale.entityIDs.Add( entityID );
			}
		}

		public AnnotationLayerEntities AnnotationLayerEntitiesFromLayerID( int layerID )
		{
			foreach( AnnotationLayerEntities ale in arrayOfLayerEntities )
			{
				if( layerID == ale.layerID )
				{
					return ale;
				}
			}
			// otherwise we did not find it
			return null;
		}

	}
}
