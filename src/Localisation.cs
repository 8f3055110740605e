/*
 * Loads name-to-text pairs once in Awake and serves them by name through a static instance. Each
 * line splits at its first '=', so the text may hold more of them; lines with none, or starting
 * with one, are skipped, and a repeated name keeps its last text.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class Localisation : MonoBehaviour
{
	static Localisation m_Instance;

	public BuildInformation m_BuildInformationPrefab = null;

	Dictionary<string, string> m_Strings = new Dictionary<string, string>();

	public static Localisation GetInstance()
	{
		return m_Instance;
	}

	// Resources/Strings.txt holds one name and its text a line: Name=Text.
	void Awake()
	{
		m_Instance = this;
		foreach (string line in File.ReadAllLines(Path.Combine(System.AppContext.BaseDirectory, "Resources", "Strings.txt")))
		{
			int separator = line.IndexOf('=');
			if (separator > 0)
			{
				m_Strings[line.Substring(0, separator)] = line.Substring(separator + 1);
			}
		}
	}

	public string GetStringFromName(string name)
	{
		// A name that was not loaded throws KeyNotFoundException.
		return m_Strings[name];
	}
}
