using UnityEngine;

public class Help : MonoBehaviour {

	public Texture2D ImageHelp;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Escape returns to the start screen and sets the flag that plays the click sound.
		if(Input.GetKeyDown (KeyCode.Escape)){
			StartScene.bPlaySoundClicked = true;
			Application.LoadLevel("StartScene");
		}
	}

	void OnGUI()
	{
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),ImageHelp);
	}
}
