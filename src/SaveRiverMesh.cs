/*
 * A ScriptableObject type exposing a static StoreMesh method callable without an instance.
 */
using UnityEngine;

public class SaveRiverMesh : ScriptableObject {

	public static void StoreMesh () {



	}
}
