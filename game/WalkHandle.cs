using UnityEngine;

/// <summary>
/// Left disabled on the menu's character until the start button enables it.
/// </summary>
public class WalkHandle:MonoBehaviour {
}
