/*
 * Controls one laser UI sprite. The color methods swap its sprite between the blue, green and red
 * assets, and LaserActive shows or hides the laser's GameObject. Awake caches Main.Instance.
 */
using UnityEngine;

public class Item : MonoBehaviour
{
	private Main main;
	public UI2DSprite laserSprite;

	public bool isPressed;

	public Sprite blueSprite;
	public Sprite greenSprite;
	public Sprite redSprite;

	public GameObject blueEffect;
	public GameObject greenEffect;
	public GameObject redEffect;

	private void Awake()
	{
		main = Main.Instance;
	}
	private void Start()
	{

	}
	private void Update()
	{

	}

	public void SetColorBlue()
	{
		laserSprite.sprite2D = blueSprite;
	}

	public void SetColorGreen()
	{
		laserSprite.sprite2D = greenSprite;
	}
	public void SetColorRed()
	{
		laserSprite.sprite2D = redSprite;
	}
	public void LaserActive(bool flag)
	{
		laserSprite.gameObject.SetActive(flag);
	}

}
