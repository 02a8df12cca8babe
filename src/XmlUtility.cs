/*
 * Reads and writes level descriptions as XML, converting LevelXml objects to text with
 * XmlSerializer and back. Built-in levels live in the project's Resources/levels folder and are
 * named from their world and level numbers. User levels go under a UserLevels folder inside the
 * Android app's files directory, which is found through JNI. Save methods serialize the level,
 * write the text through CreateXML and return that same text, while load methods check that the
 * file exists, read it through LoadXML and deserialize it unless it is empty. All XML parsing uses
 * reader settings that prohibit DTDs and clear the resolver.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;
using System.Xml;
using System.IO;
using System.Collections.Generic;
using System.Text;

public static class XmlUtility
{
	#region properties

	public static string ResourcesDataPath
	{
		// Has no trailing separator, so callers append one before a file name; for example, a
		// dataPath of /game/Assets gives /game/Assets/Resources/levels.
		get { return Application.dataPath + Path.DirectorySeparatorChar + "Resources" + Path.DirectorySeparatorChar + "levels"; }
	}


	public static string RelativeResourcesDataPath
	{
		// Unlike ResourcesDataPath, this path is relative to the project and ends with a slash.
		get { return "Assets/Resources/levels/"; }
	}
	/// <summary>
	/// Calls getFilesDir().getAbsolutePath() on the current Unity activity through raw JNI. A null
	/// result falls back to a fixed path. If any step throws, the exception is logged and the empty
	/// string from the first line is returned, so callers may get a path that is relative rather
	/// than absolute.
	/// </summary>
	public static string userDataPath {
		get {
			string tPath = string.Empty;
			try{
				IntPtr contextWrapperClass = AndroidJNI.FindClass("android/content/ContextWrapper");
				IntPtr tGetFilesDir = AndroidJNIHelper.GetMethodID (contextWrapperClass, "getFilesDir", "()Ljava/io/File;");
				using ( AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer") )
					using ( AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity") )
					{
						IntPtr tFile = AndroidJNI.CallObjectMethod(jo.GetRawObject(), tGetFilesDir,new jvalue[0]);
						IntPtr fileClass = AndroidJNI.FindClass("java/io/File");
						IntPtr getPath = AndroidJNIHelper.GetMethodID(fileClass, "getAbsolutePath", "()Ljava/lang/String;");
						tPath = AndroidJNI.CallStringMethod(tFile, getPath, new jvalue[0]);
						if(tPath != null){
							Debug.Log("Got internal path: " + tPath);
						}
						else{	
							Debug.Log("Using fallback path");
							tPath = "/data/data/com.syrolin.sadplanet/files";
						}
					}
			}
			catch(Exception e){
				Debug.Log(e.ToString());
			}

			return tPath;
		}
	}
	#endregion

	#region constants
	public const string fileExtention = ".xml";
	#endregion

	public const string userFolder = "UserLevels";


	public static string GenerateFileName(int world, int level)
	{
		// For example, world 2 and level 5 give "XmlData2-5.xml"; the numbers are not zero-padded.
		return "XmlData" + world + "-" + level + fileExtention;
	}

	public static string GenerateFileNameWithoutExtention(int world, int level)
	{
		return "XmlData" + world + "-" + level;
	}


	public static LevelXml DeserializeTextAsset(TextAsset textAsset)
	{
		// The "as" cast yields null if the result is not a LevelXml, while malformed XML or a DTD
		// makes Deserialize throw.
		XmlSerializer serializer = new XmlSerializer(typeof(LevelXml));

		using (StringReader reader = new StringReader(textAsset.text))
		using (XmlReader xmlReader = XmlReader.Create(reader, SafeReaderSettings))
		{
			return serializer.Deserialize(xmlReader) as LevelXml;
		}
	}

	public static TextAsset GetTextAsset(LevelXml inputData){
		return null;
	}

	public static string SaveXml(LevelXml inputData){
		// Writes into the Resources/levels folder under the generated name and replaces any file
		// already there.
		string TempPath = ResourcesDataPath + Path.DirectorySeparatorChar;
		string tempName = XmlUtility.GenerateFileName(inputData.world, inputData.level);
		string mydata = XmlUtility.SerializeObject(inputData);
		// CREATION OF THE FILE
		XmlUtility.CreateXML(mydata, TempPath, tempName);

		return mydata;
	}

	public static string SaveXml(LevelXml inputData, string worldName, string levelName){
		// Saves to UserLevels/worldName/levelName.xml under the app's files directory. CreateXML
		// does not create folders, so the worldName folder must already exist, or CreateText
		// throws.
		string TempPath = userDataPath + Path.DirectorySeparatorChar + userFolder;
		string tempName = worldName + Path.DirectorySeparatorChar +levelName + fileExtention;
		string mydata = XmlUtility.SerializeObject(inputData);
		// CREATION OF THE FILE
		XmlUtility.CreateXML(mydata, TempPath, tempName);
		return mydata;
	}


	public static LevelXml LoadXml(string path)
	{
		// Returns null when the file is missing. An empty file gives a fresh LevelXml whose Pieces
		// list is null and whose Approved flag is true.
		if (File.Exists(path))
		{
			string mydata = XmlUtility.LoadXML(path);
			LevelXml thelevel = new LevelXml();
			if (mydata.ToString() != string.Empty)
			{
				thelevel = (LevelXml)XmlUtility.DeserializeObject(mydata);
			}

			return thelevel;
		}
		else
		{
			Debug.Log("No save data found for " + path);
			return null;
		}
	}

	public static LevelXml LoadXml(int world, int level)
	{
		string tempPath = ResourcesDataPath + Path.DirectorySeparatorChar;
		string tempName = GenerateFileName(world, level);

		// Only the existence check uses the normalized full path; the read below joins the raw
		// folder and name again.
		string targetfile = Path.GetFullPath(tempPath + tempName);

		if (File.Exists(targetfile))
		{
			string mydata = XmlUtility.LoadXML(tempPath,tempName);
			LevelXml thelevel = new LevelXml();
			if (mydata.ToString() != string.Empty)
			{
				thelevel = (LevelXml)XmlUtility.DeserializeObject(mydata);
			}

			return thelevel;
		}
		else
		{
			Debug.Log("No save data found for " + tempName);
			return null;
		}
	}

	#region HELPERS
	// Reader settings that refuse DTDs and external entities
	private static XmlReaderSettings SafeReaderSettings
	{
		// Each access builds new settings, so changing the returned object affects only that one
		// reader.
		get { return new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }; }
	}

	// Decode UTF8 byte array to string
	private static string UTF8ByteArrayToString(Byte[] characters)
	{
		UTF8Encoding encoding = new UTF8Encoding();
		string constructedString = encoding.GetString(characters);
		return (constructedString);
	}


	// Get Byte array from string
	private static Byte[] StringToUTF8ByteArray(string pXmlString)
	{
		UTF8Encoding encoding = new UTF8Encoding();
		Byte[] byteArray = encoding.GetBytes(pXmlString);
		return byteArray;
	}


	// Serialize
	private static string SerializeObject(object pObject)
	{
		string XmlizedString = null;
		MemoryStream memoryStream = new MemoryStream();
		// The serializer is fixed to LevelXml, so passing any other type is rejected when
		// Serialize runs.
		XmlSerializer xs = new XmlSerializer(typeof(LevelXml));
		XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
		xs.Serialize(xmlTextWriter, pObject);
		// BaseStream is the same MemoryStream the writer was given, so this reads back the bytes
		// that were just written.
		memoryStream = (MemoryStream)xmlTextWriter.BaseStream;
		XmlizedString = UTF8ByteArrayToString(memoryStream.ToArray());
		return XmlizedString;
	}

	// Deserialize
	private static System.Object DeserializeObject(string pXmlizedString)
	{
		XmlSerializer xs = new XmlSerializer(typeof(LevelXml));
		MemoryStream memoryStream = new MemoryStream(StringToUTF8ByteArray(pXmlizedString));
		// Parses the bytes under the DTD-prohibiting settings; bad input throws rather than
		// returning null.
		return xs.Deserialize(XmlReader.Create(memoryStream, SafeReaderSettings));
	}

	// Write File
	private static void CreateXML(string _data, string fileLocation, string fileName)
	{
		StreamWriter writer;

		// The file path is the folder, a separator and the name, so the folder must not already
		// end in a separator for the path to be single-joined.
		FileInfo t = new FileInfo(fileLocation + Path.DirectorySeparatorChar + fileName);
		if (!t.Exists)
		{
			writer = t.CreateText();
		}
		else
		{
			// Deleting first ensures that the new text fully replaces the old file.
			t.Delete();
			writer = t.CreateText();
		}
		writer.Write(_data);
		writer.Close();
		Debug.Log("File written.");
	}

	// Load File
	private static string LoadXML(string fileLocation, string fileName)
	{
		// File.OpenText decodes the file as UTF-8 and reads all of it into one string.
		StreamReader r = File.OpenText(fileLocation + Path.DirectorySeparatorChar + fileName);
		string _info = r.ReadToEnd();
		r.Close();
		Debug.Log("File Read at: " + fileLocation + Path.DirectorySeparatorChar + fileName);
		return _info;
	}

	private static string LoadXML(string fileLocation){
		StreamReader r = File.OpenText(fileLocation);
		string _info = r.ReadToEnd();
		r.Close();
		Debug.Log("File Read at: " + fileLocation);
		return _info;
	}
	#endregion
}

[System.Serializable]
public class LevelXml
{
	/// <summary>
	/// XmlSerializer writes these public fields as elements. It builds objects with the default
	/// constructor, so a file without an Approved element loads with Approved set to true.
	/// </summary>
	public int world;
	public int level;
	public float CameraUp;
	public float CameraDown;
	public float CameraLeft;
	public float CameraRight;
	public Vector2 StartPortal;
	public Vector2 EndPortal;
	public Vector2 CatcherBar;
	/// <summary>
	/// This list stays null in a LevelXml that is created directly, such as the one LoadXml returns
	/// for an empty file.
	/// </summary>
	public List<SaveablePiece> Pieces;
	public bool Approved = true;
}
