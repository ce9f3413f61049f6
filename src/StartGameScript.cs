/*
 * Starts the game once when the player enters this trigger. It fades the camera out; after six
 * seconds it moves the player to the spawn, enables the stage and timer and sets hard mode. It
 * then fades in, and after five more seconds starts the main controller and hides the title area.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StartGameScript : MonoBehaviour {

	[Header("Plugs")]
	public GameObject player;
	public GameObject stage;
	public GameObject titleArea;
	public GameObject playerSpawn;
	public GlobalOptions options;
	public GameObject timer;
	public MainCutsceneControllerScript mainControl;
	public PostProcessingAnimations camanim;
	public GameObject titleMusicObj;

	[Header("Settings")]
	public bool hardMode;
	private bool activated;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter(Collider other){
		if (!activated && other.tag == "Player" && !activated){
			// Set before the coroutine starts, so later trigger entries do nothing.
			activated = true;
			StartCoroutine(StartGame());
		}
	}

	IEnumerator StartGame(){
		camanim.fadeOutTrigger = true;
		yield return new WaitForSeconds(6);
		titleMusicObj.SetActive(false);
		player.transform.position = playerSpawn.transform.position;
		stage.SetActive(true);
		options.hardMode = hardMode;
		timer.SetActive(true);
		camanim.fadeInTrigger = true;
		yield return new WaitForSeconds(5);
		mainControl.beginGame = true;
		titleArea.SetActive(false);
		
		
	}
}
