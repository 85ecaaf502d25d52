using UnityEngine;

/// <summary>
/// The fade over the mode change screen; its animation runs on its own.
/// </summary>
public class ScreenFader : MonoBehaviour {
}
