// Stand-in for the UI tween asset, which is not here; not the asset's code. A panel opens or
// closes at once, by its GameObject's active state, with no tween drawn.
using System.Collections;
using UnityEngine;

public class EasyTween : MonoBehaviour
{
	public void OpenCloseObjectAnimation()
	{
		gameObject.SetActive(!gameObject.activeSelf);
	}
}

/// <summary>
/// The same asset's helper: plays its tween when the PlayTween coroutine is started.
/// </summary>
public class ActivateOnEnable : MonoBehaviour
{
	public EasyTween EasyTweenStart;

	IEnumerator PlayTween()
	{
		EasyTweenStart.OpenCloseObjectAnimation();
		yield break;
	}
}
