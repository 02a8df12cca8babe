/*
 * Switches this object's CanvasGroup between half opacity when on and fully transparent when off.
 */
using UnityEngine;
using UnityEngine.Rendering;
using Syrolin;

public class FilmGrainCanvas : GameObjectSingleton<FilmGrainCanvas>
{
    CanvasGroup canvasGroup;

	void Awake()
	{
        canvasGroup = GetComponent<CanvasGroup>();
    }

    public void SetState(bool val)
    {
        canvasGroup.alpha = val ? 0.5f : 0;
    }
}
