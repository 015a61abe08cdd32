/*
 * Runs the core play loop. The hole buttons only set two press flags, and every frame CheckAction
 * reacts only while both are held. It then starts a looped electric sound, a random scream, device
 * vibration and the sprite effect, and it stops the sound and effect as soon as either hole is
 * released. SelectLevel activates levels by index, and CloseLevel hides them again and returns to
 * level select.
 */
using UnityEngine;

public class Main : MonoBehaviour
{
    public static Main Instance;

    public GameObject[] levels;
    public GameObject activeLevel;
    public int levelIndex;

    public Item activeItem;

    public AudioClip[] levelSounds;
    public AudioClip electroSound;

    public SpriteAnimation currentEffect;

    public bool leftHolePressed;
    public bool rightHolePressed;

    private bool canScream = true;
    private bool isSoundPlaying ;
    private float playScreamTimer ;

    private void Awake()
    {
        Instance = this;
    }
    void Start()
    {
    }
    void Update()
    {
        CheckAction();
    }

    private void CheckAction()
    {
        // The scream cooldown runs every frame, held or not, and starts at the chosen clip's
        // length, so a 2.5 s scream allows the next one about 2.5 s later.
        if (playScreamTimer > 0)
        {
            playScreamTimer -= Time.deltaTime;
            if (playScreamTimer <= 0)
            {
                playScreamTimer = 0;
                canScream = true;
            }
        }

        if (leftHolePressed && rightHolePressed)
        {
            PlaySounds();
            // Vibrate is called on every frame that both holes are held, not once per press.
            Handheld.Vibrate();

            if (!currentEffect.gameObject.activeSelf)
            {
                currentEffect.gameObject.SetActive(true);

            }
            currentEffect.Play();
        }
        else
        {
            StopSounds();
            currentEffect.Stop();
            if (currentEffect.gameObject.activeSelf)
            {
                currentEffect.gameObject.SetActive(false);

            }
        }
    }

    private void PlaySounds()
    {
        if (!isSoundPlaying)
        {
            SoundPlayer.Instance.PlayLoopSound(electroSound);
            isSoundPlaying = true;
        }
        if (canScream)
        {
            canScream = false;
            // Integer Random.Range excludes the upper bound, so index stays within 0..Length-1.
            int index = UnityEngine.Random.Range(0, levelSounds.Length);
            SoundPlayer.Instance.PlaySound(levelSounds[index]);
            playScreamTimer = levelSounds[index].length;
        }
    }
    private void StopSounds()
    {
        if (isSoundPlaying)
        {
            isSoundPlaying = false;
            SoundPlayer.Instance.StopLoopSound();
        }
    }

    public void LoadLevel(int levelIndex)
    {
        this.levelIndex = levelIndex;
        // timeScale 1 makes Time.deltaTime, which drives the scream cooldown, run at normal speed.
        Time.timeScale = 1;
        activeLevel = levels[levelIndex];
        activeLevel.SetActive(true);     
    }

    public void CloseLevel()
    {
        SelectLevel.Instance.ShowLevelSelect();
        activeLevel.SetActive(false);     
    }

    #region Hole

    public void LeftHolePress()
    {
        leftHolePressed = true;
    }
    public void LeftHoleRelease()
    {
        leftHolePressed = false;
    }

    public void RightHolePress()
    {
        rightHolePressed = true;
    }
    public void RightHoleRelease()
    {
        rightHolePressed = false;
    }
    #endregion

}
