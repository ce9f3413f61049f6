/*
 * A bare test driver for Drawstring: Start begins the Jumper's passage and every "Examine" press
 * continues, with text shown as is, without tag handling or end-of-dialogue closing.
 */
using UnityEngine;
using UnityEngine.UI;
using Fleece;
public class DialogueTest : MonoBehaviour
{
	private Drawstring drawstring = new Drawstring();


	public SuperTextMesh stm;
	public Jumper jumper;					

	public void Begin()
	{
		Begin(jumper.passage);
	}

	public void Begin(Passage passage)
	{
		string text = drawstring.Begin(passage);
		SetText(text);
	}

	public void Continue()
	{
		string text = drawstring.Continue();
		SetText(text);
	}
	public void Start()
	{
		Begin();
	}
	public void Update()
	{
		if (Input.GetButtonDown("Examine"))
		{
			Continue();
		}
	}

	public void SetText(string parsedText)
	{
				stm.text = parsedText;
	}
}
