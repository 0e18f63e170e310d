// Stand-in for the engine's editor namespace (UnityEditor), which two plug-in files import; nothing
// of it is used.
namespace UnityEditor { }
