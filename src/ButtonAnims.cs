using UnityEngine;

/// <summary>
/// A page or pop-up (a Canvas): CallAllAnims shows it and scales its elements (its children) in,
/// ReverseAll scales them out and then hides it.
/// </summary>
public class ButtonAnims : MonoBehaviour
{
	Vector3[] _Scales;

	void KeepScales()
	{
		if (_Scales != null)
			return;
		_Scales = new Vector3[transform.childCount];
		for (int i = 0; i < _Scales.Length; i++)
			_Scales[i] = transform.GetChild(i).localScale;
	}

	public void CallAllAnims()
	{
		KeepScales();
		CancelInvoke("Hide");
		GetComponent<Canvas>().enabled = true;
		for (int i = 0; i < _Scales.Length; i++)
		{
			transform.GetChild(i).localScale = _Scales[i];
			iTween.ScaleFrom(transform.GetChild(i).gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.5f, "delay", 0.05f * i, "easetype", iTween.EaseType.easeOutBack));
		}
	}

	public void ReverseAll()
	{
		KeepScales();
		for (int i = 0; i < _Scales.Length; i++)
			iTween.ScaleTo(transform.GetChild(i).gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.25f, "easetype", iTween.EaseType.easeInBack));
		Invoke("Hide", 0.3f);
	}

	void Hide()
	{
		GetComponent<Canvas>().enabled = false;
		for (int i = 0; i < _Scales.Length; i++)
			transform.GetChild(i).localScale = _Scales[i];
	}
}
