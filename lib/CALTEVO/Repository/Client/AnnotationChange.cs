/*
 * Decides whether an entity is an annotation by matching its type ID against the repository's
 * entity types found under the class name "Annotation", and defines a serializable record pairing
 * a layer ID with a list of entity IDs.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using CALTEVO.Repository.API;
using CALTEVO.Repository.Client;

namespace CALTEVO.Repository.Client
{
	public class AnnotationUtil
	{
		public AnnotationUtil()
		{
		}

		public static bool EntityIsAnnotation(IGCEntity iEntity, IGCCredentials iGCCreds) {
			IGCEntityTypesCollection entityTypes = GCRepository.GetIGCEntityTypesCollection(iGCCreds);
			IGCEntityTypesCollection annotations = entityTypes.FindByClassName("Annotation");
			foreach (IGCEntityType annotation in annotations) {
				if (annotation.ID == iEntity.EntityTypeID) {
					return true;
				}
			}
			return false;
		}
	}

	[Serializable]
	public class AnnotationLayerEntities
	{
		public int layerID;
		public ArrayList entityIDs;

		/// <summary>
		/// The parameterless form uses -1 as the layer ID, and both forms start with an empty
		/// entity ID list.
		/// </summary>
		public AnnotationLayerEntities() : this(-1)
		{
		}

		public AnnotationLayerEntities(int layerID)
		{
			entityIDs = new ArrayList();
			this.layerID = layerID;
		}
	}
}
