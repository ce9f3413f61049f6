/*
 * Reveals a credits text asset one line every timeToLine seconds on a SuperTextMesh. It writes
 * each line into a fixed ring of linesToShow rows and redraws all rows each time.
 */
using UnityEngine;

public class CreditsScript : MonoBehaviour {

	[Header("Plugs")]
	public TextAsset creditsFile;
	public SuperTextMesh stm;
	private string[] textStrings;

	[Header("Options")]
	public int linesToShow = 13;
	public float timeToLine = 1;

	[Header("Extra")]
	private float timer;
	public int lineCounter;
	public int creditCounter;
	private string currentString;
	public string[] currentLines;

	// Use this for initialization
	void Start () {
		stm = GetComponent<SuperTextMesh>();
		textStrings = creditsFile.text.Split(new char[] {'\n'});
		timer = Time.time;
		currentLines = new string[linesToShow];


	}
	
	// Update is called once per frame
	void Update () {

		if (Time.time - timer > timeToLine){
			timer = Time.time;
			currentLines[lineCounter] = textStrings[creditCounter];
			lineCounter += 1;
			creditCounter += 1;

			if (lineCounter >= currentLines.Length){
				lineCounter = 0;
			}

			if (creditCounter >= textStrings.Length){
				creditCounter = 0;
			}

			// Clears the row after the newest one. With 13 rows, writing row 12 wraps the counter
			// to 0 and empties row 0 as a gap.
			currentLines[lineCounter]="";

			currentString = "";
			for (int i = 0; i< currentLines.Length; i++){
				// Colour follows the row index, not the credit line, so even rows are gray.
				if (i % 2 == 0){
					currentString += "<c=gray>";
				} else{
					currentString += "<c=white>";
				}
				currentString = currentString + currentLines[i] +"\n";
			}
			stm.text = currentString;
		}
	}
}
