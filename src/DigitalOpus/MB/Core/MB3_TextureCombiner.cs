using UnityEngine;
using DigitalOpus.MB.Core;

namespace DigitalOpus.MB.Core{
/// <summary>
/// meshRenderer is 0, so it is the default value of this type.
/// </summary>
public enum MB_RenderType
{
    meshRenderer, 
    skinnedMeshRenderer
}

public enum MB_OutputOptions
{
	bakeIntoPrefab, 
	bakeMeshsInPlace, 
    bakeTextureAtlasesOnly, 
    bakeIntoSceneObject    
}
}
