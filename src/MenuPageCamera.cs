using UnityEngine;

/// <summary>
/// The menu camera: moves between its views (0 the menu, 1 the settings and store) and fades to
/// the loading page.
/// </summary>
public class MenuPageCamera : MonoBehaviour
{
	public Transform[] _Views;
	public GameObject _Fade;

	public void ChangeCamera(int _view)
	{
		iTween.MoveTo(gameObject, iTween.Hash("position", _Views[_view].position, "time", 0.5f, "easetype", iTween.EaseType.easeInOutQuad));
	}

	public void FadeToLoading()
	{
		_Fade.SetActive(true);
		iTween.FadeFrom(_Fade, iTween.Hash("alpha", 0f, "time", 0.5f));
	}
}
