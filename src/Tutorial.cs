/*
 * Pauses time and steps through tutorial panels. After the last panel it either restores the saved
 * time scale and game state, or lets `GameManager` leave tutorial mode.
 */
using UnityEngine;
using System.Collections.Generic;
using LANRIDOR;

public class Tutorial : MonoBehaviour {

	private GameManager.GameState stateOnEnabling;
	private float timeScaleOnEnabling;

	public GameObject[] panels;

	public List<string> typesWhiteList;

	private int currentPanel;


	void OnEnable() {
		// The state and time scale are saved before pausing, so `NextPanel` can restore them.
		stateOnEnabling = GameManager.Instance.state;

		timeScaleOnEnabling = Time.timeScale;
		Time.timeScale = 0;

		currentPanel = 0;
		UpdatePanels ();
	}

	void UpdatePanels() {
		foreach (GameObject panel in panels) {
			panel.SetActive (false);
		}
		panels [currentPanel].SetActive (true);
	}

	public void NextPanel() {
		currentPanel++;

		if (currentPanel >= panels.Length) {
			currentPanel = 0;

			// When opened during normal play, this restores the prior state itself. When opened
			// from the Tutorial state, exiting is handed to `GameManager`.
			if (stateOnEnabling != GameManager.GameState.Tutorial) {
				Time.timeScale = timeScaleOnEnabling;

				this.gameObject.SetActive (false);

				GameManager.Instance.SetGameState (stateOnEnabling);
			} else {
				GameManager.Instance.ExitTutorial ();
			}
		}

		UpdatePanels ();
	}
}
