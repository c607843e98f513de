/*
 * Keeps a global name-to-float table that survives scene loads. The getters return zero-like
 * defaults for missing names. Values can be mirrored to and restored from PlayerPrefs.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class CustomVariables {
	public string name;
	public float value;
}

public class LANRIDORVariables : MonoBehaviour {

	public static LANRIDORVariables Instance { get; private set; }

	public Dictionary<string, float> variables = new Dictionary<string, float>();

	void Awake() {
		// Only the first instance is kept. Any later copy destroys its whole GameObject.
		if (Instance == null) {
			Instance = this;
			DontDestroyOnLoad (gameObject);
		} else {
			Destroy (gameObject);
		}
	}

	public void SetVariables(CustomVariables[] list) {
		// If a name appears more than once in the list, the later entry wins.
		foreach (CustomVariables variable in list) {
			SetVariable (variable.name, variable.value);
		}
	}

	public float GetVariable(string varName) {
		if (!variables.ContainsKey (varName))
			return 0f;
		return variables [varName];
	}

	public bool GetBool(string varName) {
		if (!variables.ContainsKey (varName))
			return false;
		// Any magnitude above 0.00001 counts as true, so 0.000001 reads as false.
		return Math.Abs (variables [varName]) > 0.00001f;
	}

	public int GetInt(string varName) {
		if (!variables.ContainsKey (varName))
			return 0;
		// The cast truncates toward zero: 2.9 gives 2, and -2.9 gives -2.
		return (int)variables [varName];
	}

	public string GetString(string varName) {
		if (!variables.ContainsKey (varName))
			return string.Empty;
		return variables [varName].ToString();
	}

	public void SetVariable(string varName, float value) {
		if (!variables.ContainsKey (varName))
			variables.Add (varName, value);
		else
			variables [varName] = value;
	}

	public void SaveVariable(string varName, float value) {
		SetVariable (varName, value);
		// This writes both to memory and to PlayerPrefs. `SetVariable` alone is lost on exit.
		PlayerPrefs.SetFloat (varName, value);
	}

	public void LoadVariable(string varName) {
		// With no saved key, any value already in memory is left untouched.
		if (PlayerPrefs.HasKey (varName)) {
			SetVariable (varName, PlayerPrefs.GetFloat (varName));
		}
	}

	public bool HasVariable(string varName) {
		return variables.ContainsKey (varName);
	}
}
