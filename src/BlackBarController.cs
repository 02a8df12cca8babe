using System.Collections;
using UnityEngine;

/// <summary>
/// The black cover that hides scene changes and resets. A scene opens covered and is revealed
/// after BlackWait; Show fades the cover in or out over FadeDuration, in real time so it also
/// works while the game is paused.
/// </summary>
public class BlackBarController : MonoBehaviour
{
	[SerializeField]
	private float fadeDuration = 0.3f;

	[SerializeField]
	private float blackWait = 0.2f;

	[SerializeField]
	private CanvasGroup cover;

	[SerializeField]
	private bool revealOnStart = true;

	public float FadeDuration
	{
		get
		{
			return fadeDuration;
		}
	}

	public float BlackWait
	{
		get
		{
			return blackWait;
		}
	}

	private void Awake()
	{
		if ( cover == null )
		{
			cover = GetComponent<CanvasGroup>();
		}
	}

	private void Start()
	{
		if ( revealOnStart )
		{
			cover.alpha = 1f;
			StartCoroutine(Fade(false, blackWait));
		}
	}

	public void Show(bool show)
	{
		StopAllCoroutines();
		StartCoroutine(Fade(show, 0f));
	}

	private IEnumerator Fade(bool show, float delay)
	{
		if ( delay > 0f )
		{
			yield return new WaitForSecondsRealtime(delay);
		}
		float target = show ? 1f : 0f;
		while ( cover.alpha != target )
		{
			float step = fadeDuration > 0f ? Time.unscaledDeltaTime / fadeDuration : 1f;
			cover.alpha = show ? Mathf.Min(cover.alpha + step, 1f) : Mathf.Max(cover.alpha - step, 0f);
			yield return null;
		}
	}
}
