/*
 * Single-instance holder for ParentsCornerSettings, kept in an XML file. The first instance to
 * Awake becomes Get and loads the file, creating and writing defaults when none exists. Later
 * instances destroy their own component. Settings are written back on SaveSettings and when the
 * instance is destroyed.
 */
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.UI;

[DisallowMultipleComponent]
public class ParentsSettingHandler : MonoBehaviour
{
	private static ParentsSettingHandler sInstance;

	public static ParentsSettingHandler Get
	{
		get
		{
			return sInstance;
		}
	}

	private const string PARENTS_CORNER_SETTINGS = "ParentsCornerSettings.xml";

	public ParentsCornerSettings Settings { get; private set; }

	private void Awake()
	{
		if (sInstance != null)
		{
			// Destroy(this) removes only this component, not its GameObject.
			Destroy(this);
			return;
		}

		sInstance = this;
		LoadSettings();
	}

	private void OnDestroy()
	{
		SaveSettings();
	}

	public void SaveSettings()
	{
		// Duplicates destroyed in Awake never load settings, so this check keeps them from
		// writing.
		if (Settings != null)
		{
			Serialization.WriteFileToXML(Settings, PARENTS_CORNER_SETTINGS, GetType());
		}
	}

	private void LoadSettings()
	{
		string fileName = PARENTS_CORNER_SETTINGS;

		if (Serialization.FileExists(fileName))
		{
			Settings = Serialization.ReadFileFromXML<ParentsCornerSettings>(fileName);
		}
		else
		{
			Settings = new ParentsCornerSettings();
			Serialization.WriteFileToXML(Settings, fileName, GetType());
		}
	}
}
