using UnityEngine;
using DigitalOpus.MB.Core;

namespace DigitalOpus.MB.Core{
/// <summary>
/// The member order differs from MB_OutputOptions. bakeIntoPrefab is 0 there and 2 here, so numeric
/// casts between the two mix them up.
/// </summary>
public enum MB2_OutputOptions
{
	bakeIntoSceneObject,
	bakeMeshAssetsInPlace,
	bakeIntoPrefab
}

public enum MB2_LightmapOptions
{
	preserve_current_lightmapping,
	ignore_UV2,
	copy_UV2_unchanged,
	generate_new_UV2_layout
}

public enum MB2_PackingAlgorithmEnum
{
	UnitysPackTextures,
	MeshBakerTexturePacker
}
}
