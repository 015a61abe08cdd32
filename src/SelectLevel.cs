/*
 * Drives the level select screen. SwitchLeft and SwitchRight step levelIndex through a carousel of
 * previews with wraparound and keep only the current preview visible. The load methods hide the
 * select container, show the game container, set the menu state and pass an index to
 * Main.LoadLevel. ShowLevelSelect reverses the containers, and Main calls it when a level closes.
 */
using UnityEngine;

public class SelectLevel : MonoBehaviour
{
	public static SelectLevel Instance;
	public GameObject mainMenuContainer;
	public GameObject levelSelectContainer;
	public GameObject gameContainer;

	public GameObject[] levels;
	public int levelIndex;
	public int maxLevelIndex;
	public int prevLevelIndex;
	
	
	private void Awake()
	{
		Instance = this;
		maxLevelIndex = levels.Length - 1;
		
		// Only the first preview is switched on here, matching levelIndex's default of 0.
		levels[0].SetActive(true);
	}
	void Start()
	{
		ShowLevelSelect();
	}
	void Update()
	{	}

	#region Switch Level Select
	public void SwitchLeft()
	{
		prevLevelIndex = levelIndex;
	
		// Wraps around: with six previews maxLevelIndex is 5, so going left from 0 shows 5.
		if (levelIndex == 0)
		{
			levelIndex = maxLevelIndex;
		}
		else
		{
			levelIndex--;
		}

	
		levels[levelIndex].SetActive(true);
		levels[prevLevelIndex].SetActive(false);
	
	}
	public void SwitchRight()
	{
		prevLevelIndex = levelIndex;
		levels[levelIndex].SetActive(false);
	
	
		if (levelIndex == maxLevelIndex)
		{
			levelIndex = 0;
		}
		else
		{
			levelIndex++;
		}

		levels[levelIndex].SetActive(true);
		levels[prevLevelIndex].SetActive(false);
	}
	#endregion

	#region Select Level
	public void ShowLevelSelect()
	{
        Menu.Instance.state = MenuState.LevelSelect;
		levelSelectContainer.SetActive(true);
		gameContainer.SetActive(false);
    }
	public void CloseLevelSelect()
	{
        Menu.Instance.state = MenuState.Game;
		levelSelectContainer.SetActive(false);
		gameContainer.SetActive(true);
	}

	/// <summary>
	/// levelIndex goes straight to Main.LoadLevel, so the preview order here must match the order
	/// of Main.levels.
	/// </summary>
	public void LoadLevel()
	{
		CloseLevelSelect();
		Main.Instance.LoadLevel(levelIndex);
	}
	public void LoadLevel1()
	{
		CloseLevelSelect();
		Main.Instance.LoadLevel(0);
	}
	public void LoadLevel2()
	{
		CloseLevelSelect();
		Main.Instance.LoadLevel(1);
	}
	public void LoadLevel3()
	{
		CloseLevelSelect();
		Main.Instance.LoadLevel(2);
	}
	public void LoadLevel4()
	{
		CloseLevelSelect();
		Main.Instance.LoadLevel(3);
	}
	public void LoadLevel5()
	{
		CloseLevelSelect();
		Main.Instance.LoadLevel(4);
	}
	public void LoadLevel6()
	{
		CloseLevelSelect();
		Main.Instance.LoadLevel(5);
	}

	#endregion
}
