/*
 * Every member is empty, so the component does nothing when attached.
 */
using UnityEngine;

public class SelectedLevelAnimation : MonoBehaviour
{

	public SelectedLevelAnimation()
	{

	}

	void Start()
	{

	}

	void Update()
	{

	}

	public void StartAnimationForSelected()
	{

	}

}
