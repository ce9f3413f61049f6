/*
 * Loads the saved score table for easy or hard mode from the persistent data folder and writes it
 * one score per line on a SuperTextMesh. It removes a locked door when the first score is above 9.
 * The file is read with a BinaryFormatter whose binder admits only the score type, primitives,
 * strings and arrays of those.
 */
using UnityEngine;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

public class GetHighScoreTable : MonoBehaviour {
	public bool hardMode;
	public SuperTextMesh stm;
	private string highScoreString;
	public int[] highScoreTable;
	public GameObject lockedDoor;
	/// <summary>
	/// Static and shared by every instance, so when no save file exists, the table from an earlier
	/// load or the initial instance is shown.
	/// </summary>
	private static ScoresSerializable savedScores = new ScoresSerializable();

	void Start () {
		stm = GetComponent<SuperTextMesh>();
		if (hardMode){
			ScoreFetcher("hardModeScores");
		} else{
			ScoreFetcher("easyModeScores");
		}
		highScoreTable = savedScores.highScores;
		highScoreString = "High Scores:\n";
		for (int i = 0; i < highScoreTable.Length; i++){
			highScoreString = highScoreString + highScoreTable[i] + "\n";
		}
		stm.text = highScoreString;
		// Only index 0 is checked, so the table needs at least one entry.
		if (highScoreTable[0] > 9){
			if (lockedDoor != null){
				Destroy(lockedDoor);
			}
			
		}  
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void ScoreFetcher(string mode){
		if (File.Exists(Application.persistentDataPath + "/" + mode +".sav")) {
			BinaryFormatter bf = new BinaryFormatter();
			bf.Binder = new ScoresBinder();
			using FileStream file = File.Open(Application.persistentDataPath + "/" + mode +".sav", FileMode.Open);
			savedScores = (ScoresSerializable)bf.Deserialize(file);

			file.Close();
		}
	}

	private sealed class ScoresBinder : SerializationBinder {
		public override System.Type BindToType(string assemblyName, string typeName){
			if (typeName == typeof(ScoresSerializable).FullName){
				return typeof(ScoresSerializable);
			}
			System.Type type = System.Type.GetType(typeName + ", " + assemblyName);
			if (type != null && IsAllowed(type)){
				return type;
			}
			throw new SerializationException("Unexpected type in score file: " + typeName);
		}

		private static bool IsAllowed(System.Type type){
			if (type.IsArray){
				return IsAllowed(type.GetElementType());
			}
			return type.IsPrimitive || type == typeof(string);
		}
	}
}
