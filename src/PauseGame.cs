/*
 * Shows an in-game pause overlay and freezes gameplay by setting Time.timeScale to 0. Start scales
 * the textures to the screen and hides every overlay part except the pause button; Update then
 * polls clicks each frame. Pausing is allowed only while GameManager.LevelCompleted and
 * Controller.pausebool are both false. The overlay buttons act only while timeScale is 0, which
 * serves as the paused flag.
 */
using UnityEngine;
using GameProgress;

public class PauseGame : MonoBehaviour 
{
	public GUITexture PauseHUD;
	public GUITexture Resume;
	public GUITexture Restart;
	public GUITexture HomePause;
	public GUITexture PauseBoard;
	public GUITexture PauseTitle;

	//OtherObjects
	public GameObject Hiding;

	float buildTexPageWidth = 1280.0f;					//GUI Textures Size-fit Width
	float buildTexPageHeight = 800.0f;					//GUI Textures Size-fit Height

	// Use this for initialization
	void Start () 
	{
		GuiTextureSizer(PauseHUD, 66.4f, 67.2f);
		GuiTextureSizer(Resume, 83.0f, 84.0f);
		GuiTextureSizer(Restart, 83.0f, 84.0f);
		GuiTextureSizer(HomePause, 83.0f, 84.0f);
		GuiTextureSizer(PauseBoard, 854.0f, 446.0f);
		GuiTextureSizer(PauseTitle, 500.0f, 75.0f);
		
		HidePauseScreen();
	}
	
	// Update is called once per frame
	void Update () 
	{
		InputActions();
	}

	void InputActions()
	{
		if(Input.GetMouseButtonDown(0))
		{
			if(PauseHUD.GetScreenRect().Contains(Input.mousePosition) && GameManager.LevelCompleted == false && Controller.pausebool == false)
			{
				ShowPauseScreen();
				Time.timeScale = 0.0f;
				Hiding.SetActive(false);
				Debug.Log("pause clicked");
			}

			// The checks run in order within one click, so each later check sees the timeScale
			// that an earlier one set.
			if(Resume.GetScreenRect().Contains(Input.mousePosition) && Time.timeScale == 0.0f)
			{
				HidePauseScreen();
				Time.timeScale = 1.0f;
				Hiding.SetActive(true);
			}
			
			if(HomePause.GetScreenRect().Contains(Input.mousePosition) && Time.timeScale == 0.0f)
			{
				// timeScale is global and is not reset by a scene load. It is restored to 1 before
				// leaving, or the next scene would start frozen.
				Time.timeScale = 1.0f;
				Application.LoadLevel("Menu");
			}
			
			if(Restart.GetScreenRect().Contains(Input.mousePosition) && Time.timeScale == 0.0f)
			{
				Time.timeScale = 1.0f;
				HidePauseScreen();
				// Reloads the current scene by its build index.
				Application.LoadLevel(Application.loadedLevel);
			}		
		}

	}

	void HidePauseScreen()
	{
		Resume.gameObject.SetActive(false);
		Restart.gameObject.SetActive(false);
		HomePause.gameObject.SetActive(false);
		PauseBoard.gameObject.SetActive(false);
		PauseTitle.gameObject.SetActive(false);
	}


	void ShowPauseScreen()
	{
		Resume.gameObject.SetActive(true);
		Restart.gameObject.SetActive(true);
		HomePause.gameObject.SetActive(true);
		PauseBoard.gameObject.SetActive(true);
		PauseTitle.gameObject.SetActive(true);
	}


	//Changing the Size of the GUITextures to fit the screen(different in Aspects too)
	void GuiTextureSizer( GUITexture texture, float textureWidth, float textureHeight )
	{
		texture.pixelInset = new Rect(0, 0, Screen.width * (textureWidth/buildTexPageWidth), Screen.height * (textureHeight/buildTexPageHeight));
	}
}
