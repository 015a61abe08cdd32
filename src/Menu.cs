using UnityEngine;

/// <summary>
/// Holds the menu state that SelectLevel sets when it swaps containers.
/// </summary>
public class Menu : MonoBehaviour
{
	public static Menu Instance;
	public MenuState state;

	private void Awake()
	{
		Instance = this;
	}
}
