/*
 * Draws an editor grid that fades in and out and can snap positions to it. amountOfBlocks and
 * blockSize set both the material's texture tiling and the grid transform's scale. Every color
 * change is reapplied with the current fade opacity as alpha. The show-grid toggle drives
 * visibility, and while the screen-dimension display is visible the grid is hidden without
 * changing the stored setting. With the snap toggle on, x and y are rounded to multiples of
 * blockSize.
 */
using System.Collections;
using UnityEngine;

public class LevelEditorGrid : MonoBehaviour {

	[SerializeField]
	private ToggleBasedSetting showGridToggle;
	[SerializeField]
	private ToggleBasedSetting snapToGripToggle;

	[SerializeField]
	private Color gridColor;
	private float opacity;
	[SerializeField]
	private float baseOpacity = 0.1f;
	[SerializeField]
	private float fadeDuration = 0.5f;

	[SerializeField]
	private bool snapToGridEnabled = false;

	[SerializeField]
	private int amountOfBlocks = 10;
	[SerializeField]
	private float blockSize = 0.1f;

	[SerializeField]
	private bool showGrid = false;
	private bool temporaryShowGrid = false;

	[SerializeField]
	private Transform grid;

	[SerializeField]
	private Material gridMaterial;

	[SerializeField]
	private ScreenDimentionDisplay screenDimentionDisplay;

	/// <summary>
	/// The setter replaces alpha with the current fade opacity, so FadeRoutine animates the grid by
	/// reassigning the color each frame.
	/// </summary>
	public Color GridColor
	{
		get
		{
			return gridColor;
		}
		set
		{
			gridColor = value;

			Color editorColor = gridColor;
			editorColor.a = opacity;
			gridMaterial.SetColor("_Color", editorColor);
		}
	}

	public bool ShowGrid
	{
		get
		{
			return showGrid;
		}
		set
		{
			showGrid = value;
			// While the dimension display is visible only the flag changes;
			// TemporarilyHideGridWhenZoomedOut applies visibility when the display changes.
			if (!screenDimentionDisplay.Visible)
			{
				SetGridVisibility(showGrid);
			}
		}
	}

	public float BlockSize
	{
		get
		{
			return blockSize;
		}
		set
		{
			blockSize = value;
		}
	}

	float scale;

	[InspectorButton("RefreshGrid")]
	public bool refreshWorld;
	private void RefreshGrid()
	{

		gridMaterial.mainTextureScale = new Vector2(amountOfBlocks, amountOfBlocks);

		// With 10 blocks of 0.1 the scale is 10 * 0.01 = 0.1, and the texture tiles 10 by 10
		// across it.
		scale = amountOfBlocks * (blockSize * 0.1f);
		grid.localScale = new Vector3(scale, scale, scale);
		GridColor = gridColor;
	}

    void OnEnable()
    {
        screenDimentionDisplay.OnVisibilityChanged += TemporarilyHideGridWhenZoomedOut;
        showGridToggle.OnActiveChanged += SetShowGrid;
        snapToGripToggle.OnActiveChanged += SetSnapToGrid;

        showGridToggle.IsOn = showGrid;
        snapToGripToggle.IsOn = snapToGridEnabled;
        // The self-assignment runs the setter so the serialized showGrid value is applied at
        // enable.
        ShowGrid = ShowGrid;
        RefreshGrid();
    }

    void OnDisable()
    {
        screenDimentionDisplay.OnVisibilityChanged -= TemporarilyHideGridWhenZoomedOut;
        showGridToggle.OnActiveChanged -= SetShowGrid;
        snapToGripToggle.OnActiveChanged -= SetSnapToGrid;
    }

    /// <summary>
    /// state true means the display is shown, which hides the grid; when it hides again, the grid
    /// returns only if showGrid is on.
    /// </summary>
    private void TemporarilyHideGridWhenZoomedOut(bool state)
    {
        if (showGrid)
        {
            SetGridVisibility(!state);
        }
        else
        {
            SetGridVisibility(false);
        }
    }

    public void RestoreTemporaryShowGrid()
    {
        ShowGrid = temporaryShowGrid;
    }

    public void SaveTemporaryShowGrid()
    {
        temporaryShowGrid = ShowGrid;
    }

    public void SetShowGrid(bool value)
    {
        ShowGrid = value;
    }

    public void SetSnapToGrid(bool value)
    {
        snapToGridEnabled = value;
    }

    public Vector3 TryToSnapPosition(Vector3 input)
    {
        if (snapToGridEnabled)
        {
            // With blockSize 0.1, x = 0.237 becomes 2.37, rounds to 2 and returns as 0.2; z is
            // divided and multiplied back without rounding.
            input /= blockSize;
            input.x = Mathf.Round(input.x);
            input.y = Mathf.Round(input.y);
            input *= blockSize;
        }
        return input;
    }

    public void SetGridVisibility(bool state)
    {
        if (state)
        {
            // Showing always fades up from 0, while hiding fades down from the current opacity.
            StartCoroutine(FadeRoutine(0.0f, baseOpacity));
        }
        else
        {
            StartCoroutine(FadeRoutine(opacity, 0.0f));
        }
    }

    private IEnumerator FadeRoutine(float from, float to)
    {
        float time = 0;
        // time goes from 0 to 1 over fadeDuration seconds; the assignments after the loop land
        // exactly on the target, and a fadeDuration of 0 makes time infinite so the loop ends
        // after one pass.
        while (time < 1)
        {
            opacity = Mathf.Lerp(from, to, time);
            GridColor = gridColor;
            time += Time.deltaTime / fadeDuration;
            yield return null;
        }
        opacity = to;
        GridColor = gridColor;
    }
}
