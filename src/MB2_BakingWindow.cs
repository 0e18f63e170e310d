using UnityEditor;
using UnityEngine;
using DigitalOpus.MB.Core;

/// <summary>
/// Callback that receives a status message together with its progress value.
/// </summary>
public delegate void ProgressUpdateDelegate(string msg, float progress);
public enum MB_ObjsToCombineTypes
{
    prefabOnly, //only use the prefabs in the list ignore all scene objects
    sceneObjOnly, //only used the scene objects ignore and prefabs in the list
    dontCare //use whatever you find both prefabs and scene objects
}
