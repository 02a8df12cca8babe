using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Syrolin;

/// <summary>
/// Builds a level from its XML (XmlUtility): camera bounds, catcher bar, end portal, the pieces
/// from the prefab of their PieceType, and the start portal last, once the Game scene is there.
/// Everything is built under this object's transform.
/// </summary>
public class SavingUtility : MonoBehaviour
{
	[System.Serializable]
	public class PiecePrefab
	{
		public PieceType pieceType;
		public GameObject prefab;
	}

	// The dynamic level scene builds GameInformation's current level on Start.
	[SerializeField]
	private bool loadCurrentLevelOnStart = true;

	[SerializeField]
	private GameObject startPortalPrefab;

	[SerializeField]
	private GameObject endPortalPrefab;

	[SerializeField]
	private GameObject catcherBarPrefab;

	[SerializeField]
	private List<PiecePrefab> piecePrefabs = new List<PiecePrefab>();

	private int targetWorld;

	private int targetLevel;

	private TextAsset targetTextAsset;

	private void Start()
	{
		if ( loadCurrentLevelOnStart )
		{
			LevelData levelData = GameObjectSingleton<GameInformation>.Instance.CurrentLevelData;
			SetTargetLevel(levelData.World, levelData.Level);
			targetTextAsset = levelData.XmlTextAsset;
			LoadLevelStaggered();
		}
	}

	public void SetTargetLevel(int world, int level)
	{
		targetWorld = world;
		targetLevel = level;
		targetTextAsset = null;
	}

	public void LoadLevelStaggered()
	{
		StopAllCoroutines();
		StartCoroutine(LoadLevelRoutine());
	}

	/// <summary>
	/// Builds one piece per frame. A missing XML file leaves the scene as it is.
	/// </summary>
	private IEnumerator LoadLevelRoutine()
	{
		LevelXml levelXml = targetTextAsset != null ? XmlUtility.DeserializeTextAsset(targetTextAsset) : XmlUtility.LoadXml(targetWorld, targetLevel);
		if ( levelXml == null )
		{
			Debug.LogError("No level XML for " + targetWorld + "-" + targetLevel);
			yield break;
		}
		// The portals and elements need the Game, which Level loads additively.
		while ( !Game.exists() )
		{
			yield return null;
		}
		// A level built before (and what it spawned beside its pieces) goes first.
		foreach ( Transform child in transform )
		{
			Destroy(child.gameObject);
		}

		CameraScroll cameraScroll = FindObjectOfType<CameraScroll>();
		if ( cameraScroll != null )
		{
			cameraScroll.additionalUp = levelXml.CameraUp;
			cameraScroll.additionalDown = levelXml.CameraDown;
			cameraScroll.additionalLeft = levelXml.CameraLeft;
			cameraScroll.additionalRight = levelXml.CameraRight;
			cameraScroll.GetBoundaries();
		}
		Build(catcherBarPrefab, levelXml.CatcherBar);
		Build(endPortalPrefab, levelXml.EndPortal);
		if ( levelXml.Pieces != null )
		{
			foreach ( SaveablePiece piece in levelXml.Pieces )
			{
				PiecePrefab entry = piecePrefabs.Find(p => p.pieceType == piece.pieceType);
				if ( entry == null || entry.prefab == null )
				{
					Debug.LogError("No prefab for piece type " + piece.pieceType);
					continue;
				}
				GameObject built = Build(entry.prefab, piece.PivotPoint);
				built.GetComponentInChildren<AbstractSaveablePiece>().ApplyXmlPiece(piece);
				yield return null;
			}
		}
		Build(startPortalPrefab, levelXml.StartPortal);
	}

	private GameObject Build(GameObject prefab, Vector2 position)
	{
		if ( prefab == null )
		{
			return null;
		}
		Vector3 at = new Vector3(position.x, position.y, prefab.transform.position.z);
		return Instantiate(prefab, at, Quaternion.identity, transform);
	}
}
