using UnityEngine;
using UnityEditor;

using DigitalOpus.MB.Core;

namespace DigitalOpus.MB.Core{
/// <summary>
/// Values rise from none (0) to info (3), so levels can be compared as numbers.
/// </summary>
public enum MB2_LogLevel
{
	none,
	error,
	warn,
	info
}
}
