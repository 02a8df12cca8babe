/*
 * Keeps the player's own worlds as a list and writes new levels into their folders. UserWorlds is
 * filled from the world folders on first use and is not read from disk again afterwards;
 * CreateUserWorld adds to it. CreateUserLevel makes sure the world exists and builds a LevelXml
 * from the scene through CurrentLevelXml. It then passes that to XmlUtility.SaveXml and shows the
 * returned text in an XmlAsRawText when the scene has one.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Syrolin;

/// <summary>
/// The player's own levels: XmlUtility.userDataPath/UserLevels holds one folder per world and one
/// XML file per level.
/// </summary>
public class UserLevelLoader : GameObjectSingleton<UserLevelLoader>
{
	private List<UserWorld> userWorlds;

	private static string UserLevelsPath
	{
		get
		{
			return XmlUtility.userDataPath + Path.DirectorySeparatorChar + XmlUtility.userFolder;
		}
	}

	public List<UserWorld> UserWorlds
	{
		get
		{
			if ( userWorlds == null )
			{
				userWorlds = new List<UserWorld>();
				if ( Directory.Exists(UserLevelsPath) )
				{
					string[] folders = Directory.GetDirectories(UserLevelsPath);
					// Ordinal order compares character codes, so "Zeta" sorts before "alpha" and
					// the order does not depend on the system culture.
					System.Array.Sort(folders, System.StringComparer.Ordinal);
					foreach ( string folder in folders )
					{
						// Only the folder's own name is kept, e.g. "Forest" from a path ending in
						// UserLevels/Forest; files lying directly in UserLevels are not worlds.
						userWorlds.Add(new UserWorld(Path.GetFileName(folder)));
					}
				}
			}
			return userWorlds;
		}
	}

	public void CreateUserWorld(string name)
	{
		// Directory.CreateDirectory does nothing for a folder that already exists, so this works
		// for a known world too; the name check below keeps the list from holding a world twice.
		Directory.CreateDirectory(UserLevelsPath + Path.DirectorySeparatorChar + name);
		if ( !UserWorlds.Exists(world => world.name == name) )
		{
			UserWorlds.Add(new UserWorld(name));
		}
	}

	/// <summary>
	/// Saves the level in the scene as a new level of the world. An existing level of that name is
	/// kept (SaveTemporaryLevel deletes "Temp" first to replace it).
	/// </summary>
	public void CreateUserLevel(string world, string name)
	{
		CreateUserWorld(world);
		string path = UserLevelsPath + Path.DirectorySeparatorChar + world + Path.DirectorySeparatorChar + name + XmlUtility.fileExtention;
		if ( File.Exists(path) )
		{
			Debug.Log("User level already exists: " + path);
			return;
		}
		// The text SaveXml returns is also shown in the scene's XmlAsRawText view when there is
		// one.
		string text = XmlUtility.SaveXml(CurrentLevelXml(), world, name);
		XmlAsRawText raw = FindObjectOfType<XmlAsRawText>();
		if ( raw != null )
		{
			raw.SetText(text);
		}
	}

	private LevelXml CurrentLevelXml()
	{
		LevelXml level = new LevelXml();
		level.Pieces = new List<SaveablePiece>();
		foreach ( AbstractSaveablePiece piece in FindObjectsOfType<AbstractSaveablePiece>() )
		{
			// Bars inside an element are saved by that element.
			Transform parent = piece.transform.parent;
			if ( parent == null || parent.GetComponentInParent<AbstractSaveablePiece>() == null )
			{
				level.Pieces.Add(piece.GetXmlPiece());
			}
		}

		SpawnPlayer start = FindObjectOfType<SpawnPlayer>();
		if ( start != null )
		{
			level.StartPortal = start.transform.position;
		}
		Portal end = FindObjectOfType<Portal>();
		if ( end != null )
		{
			level.EndPortal = end.transform.position;
		}
		Catcher catcher = FindObjectOfType<Catcher>();
		if ( catcher != null )
		{
			level.CatcherBar = catcher.transform.position;
		}
		CameraScroll cameraScroll = FindObjectOfType<CameraScroll>();
		if ( cameraScroll != null )
		{
			level.CameraUp = cameraScroll.additionalUp;
			level.CameraDown = cameraScroll.additionalDown;
			level.CameraLeft = cameraScroll.additionalLeft;
			level.CameraRight = cameraScroll.additionalRight;
		}

		LevelEditorManager editor = FindObjectOfType<LevelEditorManager>();
		if ( editor != null )
		{
			level.Approved = editor.ApprovedLevel;
			// The editor's unsaved flag is cleared while the XML is being gathered, before SaveXml
			// writes the file.
			editor.UnsavedChanged = false;
		}
		return level;
	}
}
