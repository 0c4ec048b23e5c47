using UnityEngine;

/// <summary>
/// The loading page's progress bar (LoadingPage fills its image).
/// </summary>
public class GUIProgressBar : MonoBehaviour
{
}
