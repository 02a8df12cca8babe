/*
 * Shows a shrinking time bar with three star markers during play. Break points are the current
 * level's three star time limits: the bar's x scale follows time left before the first limit, and
 * each marker is placed along the width by its limit. Markers turn disabled from the last index
 * down as elapsed time passes each limit, and OnGameReset restores their colors.
 */
using UnityEngine;
using UnityEngine.UI;
using Syrolin;

public class StarBarGui : MonoBehaviour {

	Game game;

	[SerializeField]
	Color32 enabledColor;
	[SerializeField]
	Color32 enabledSecretColor;
	[SerializeField]
	Color32 disabledColor;

	float time = 0;
	float timeLeft = 0;
	int currentPossibleStarIndex = 0;

	[SerializeField]
	Transform barFill;

	[SerializeField]
	Transform[] markers;

	[SerializeField]
	Image[] markerImages;

	float width;

	float[] breakPoints = new float[3];

	Vector2 scale = Vector2.one;

	void OnEnable() {

		game = Game.instance;
		game.OnGameReset += ResetStars;

		GetBreakPoints();

		width = GetComponent<RectTransform>().sizeDelta.x;
		PlacePoints();
		ResetStars();
	}

	void OnDisable() {

		if (game != null) {
			game.OnGameReset -= ResetStars;
		}
	}

	void GetBreakPoints() {
		LevelData data = GameObjectSingleton<GameInformation>.Instance.CurrentLevelData;
		breakPoints[0] = data.FirstStarTimeNeeded;
		breakPoints[1] = data.SecondStarTimeNeeded;
		breakPoints[2] = data.ThirdStarTimeNeeded;
	}

	void Update() {
		CalculateBarScale();
		CheckStarVisibility();
	}

	void CalculateBarScale() {
		// Time only moves forward here, so a smaller game time does not regrow the bar until
		// ResetStars sets it back.
		if (time < game.time) time = game.time;

		timeLeft = breakPoints[0] - time;

		// E.g. a first limit of 60 and a time of 15 give an x scale of 0.75.
		scale.x = timeLeft / breakPoints[0];
		barFill.transform.localScale = scale;
	}

	void CheckStarVisibility() {
		// At most one marker is disabled per frame.
		if (currentPossibleStarIndex >= 0 && time > breakPoints[currentPossibleStarIndex]) {
			markerImages[currentPossibleStarIndex].color = disabledColor;
			currentPossibleStarIndex--;
		}
	}

	
	void ResetStars() {
		 
		foreach (Image markerImage in markerImages) {
			markerImage.color = GameObjectSingleton<GameInformation>.Instance.CurrentLevelData.SecretLevel ? enabledSecretColor : enabledColor;
			currentPossibleStarIndex = breakPoints.Length - 1;
		}
		time = game.time;
	}

	void PlacePoints() {
		for (int i = 0; i < breakPoints.Length; i++) {
			float x = breakPoints[i];
			// Marker i sits at width * |1 - limit_i / limit_0|; e.g. limits 60, 45 and 30 give 0,
			// 0.25 and 0.5 of the width.
			float relX = Mathf.Abs(1f - x / breakPoints[0]);
			markers[i].localPosition = new Vector2(width * relX, markers[i].localPosition.y);
			markers[i].GetComponentInChildren<CosWaveYPosition>().SetPosition();
		}
	}
}
