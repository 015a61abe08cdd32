/*
 * Each test drives the example's scene directly: it calls the public methods a button would call,
 * advances time with Frame or Wait, and asserts on objects' own active flags, sprite names and
 * audio source state. PlayEffect isolates the shock animation, so frame counts alone decide which
 * sprite shows.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The scene is static state (the Instance fields, Time), so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test for each job in ../shared/JOBS.md, on the example's scene and frames.
/// </summary>
public class JobTests
{
	/// <summary>
	/// xUnit builds a new instance for each test, so each test gets a fresh Scene, but the static
	/// clocks, Instance fields and vibration count carry over between tests.
	/// </summary>
	private readonly Scene scene = new Scene();

	public static string[] Shown(GameObject[] objects)
	{
		// Reads activeSelf, so an object counts as shown even while its container is hidden.
		return objects.Where(o => o.activeSelf).Select(o => o.name).ToArray();
	}

	public static string Shows(Component sprite)
	{
		// Accepts any component of the object, because it looks up the sprite holder on that
		// component's GameObject.
		return sprite.GetComponent<UI2DSprite>().sprite2D.name;
	}

	/// <summary>
	/// The effect on its own: Main is switched off so that only the test drives it.
	/// </summary>
	public static SpriteAnimation PlayEffect(Scene scene, bool loop)
	{
		scene.main.gameObject.SetActive(false);
		scene.selectLevel.CloseLevelSelect();
		SpriteAnimation effect = scene.main.currentEffect;
		// The effect sits under gameContainer, so its Update runs only while that container is
		// also active in the hierarchy.
		effect.gameObject.SetActive(true);
		// At 7 sprites per second and 30 frames per second, each sprite lasts about 4.3 frames.
		effect.framesPerSecond = 7;
		effect.loop = loop;
		// With timeScale 0, Time.deltaTime is zero every frame, so the animation can only move on
		// the unscaled clock.
		Time.timeScale = 0f;
		effect.Play();
		return effect;
	}

	[Fact]
	public void BrowseLevelsShowsOnePreviewAndWraps()
	{
		SelectLevel select = scene.selectLevel;
		Assert.Equal(new[] { "Preview1" }, Shown(select.levels));
		Assert.True(select.levelSelectContainer.activeSelf);
		Assert.False(select.gameContainer.activeSelf);
		Assert.Equal(MenuState.LevelSelect, scene.menu.state);

		// Moving left from the first preview wraps to the last, and moving right from the last
		// wraps back to the first.
		select.SwitchLeft();
		Assert.Equal(new[] { "Preview6" }, Shown(select.levels));
		select.SwitchRight();
		Assert.Equal(new[] { "Preview1" }, Shown(select.levels));
		select.SwitchRight();
		Assert.Equal(new[] { "Preview2" }, Shown(select.levels));
	}

	[Fact]
	public void LoadLevelStartsTheShownLevel()
	{
		// Set to 0 first, so the final assertion proves that loading a level puts timeScale back
		// to 1.
		Time.timeScale = 0f;
		scene.selectLevel.SwitchLeft();
		scene.selectLevel.LoadLevel();

		Assert.Equal(MenuState.Game, scene.menu.state);
		Assert.False(scene.selectLevel.levelSelectContainer.activeSelf);
		Assert.True(scene.selectLevel.gameContainer.activeSelf);
		Assert.Equal(new[] { "Level6" }, Shown(scene.main.levels));
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void FixedLoaderStartsItsLevel()
	{
		scene.selectLevel.LoadLevel4();
		Assert.Equal(MenuState.Game, scene.menu.state);
		Assert.Equal(new[] { "Level4" }, Shown(scene.main.levels));
	}

	[Fact]
	public void CloseLevelGoesBackToTheLevelSelect()
	{
		scene.selectLevel.LoadLevel3();
		scene.main.CloseLevel();

		Assert.Equal(MenuState.LevelSelect, scene.menu.state);
		Assert.True(scene.selectLevel.levelSelectContainer.activeSelf);
		Assert.False(scene.selectLevel.gameContainer.activeSelf);
		// Shown checks the objects' own flags, so an empty result means each level was switched
		// off itself, not just hidden by its container.
		Assert.Empty(Shown(scene.main.levels));
	}

	[Fact]
	public void HoldingBothHolesShocks()
	{
		AudioSource loop = scene.soundPlayer.loopSoundSource;
		GameObject effect = scene.main.currentEffect.gameObject;
		scene.selectLevel.LoadLevel1();
		scene.main.LeftHolePress();
		scene.Frame();
		Assert.False(effect.activeSelf);

		int vibrations = Handheld.vibrations;
		scene.main.RightHolePress();
		// 0.5 s is 15 frames, and the count check below expects exactly one vibration per frame
		// while both holes are held.
		scene.Wait(0.5f);
		Assert.True(loop.isPlaying && loop.loop);
		Assert.Equal("electro", loop.clip.name);
		// The scream is drawn at random from levelSounds, so the test checks only that the clip
		// belongs to that list.
		Assert.Contains(scene.soundPlayer.oneShotSoundsSource.lastOneShot.name, scene.main.levelSounds.Select(c => c.name));
		Assert.Equal(vibrations + 15, Handheld.vibrations);
		Assert.True(effect.activeSelf);
		Assert.NotEqual("shock1", Shows(effect.transform));

		scene.main.LeftHoleRelease();
		scene.Frame();
		Assert.False(loop.isPlaying);
		Assert.False(effect.activeSelf);
		Assert.Equal(vibrations + 15, Handheld.vibrations);
	}

	[Fact]
	public void EffectAnimatesOnUnscaledTimeAndLoops()
	{
		SpriteAnimation effect = PlayEffect(scene, true);
		// 13 frames are 13/30 s, or 3.03 sprite lengths at 7 per second, which gives the fourth
		// sprite. 18 frames in all are 4.2 lengths, which wraps to shock1. 22 frames are 5.13
		// lengths, which gives shock2.
		scene.Wait(13 * Scene.frameTime);
		Assert.Equal("shock4", Shows(effect));
		scene.Wait(5 * Scene.frameTime);
		Assert.Equal("shock1", Shows(effect));
		scene.Wait(4 * Scene.frameTime);
		Assert.Equal("shock2", Shows(effect));

		effect.Stop();
		scene.Frame();
		Assert.Equal("shock1", Shows(effect));
	}

	[Fact]
	public void OneShotPlaysByNameAndDropsWhileBusy()
	{
		AudioSource source = scene.soundPlayer.oneShotSoundsSource;
		scene.soundPlayer.PlaySound(scene.Clip("scream2"));
		Assert.True(source.isPlaying);
		Assert.Equal("scream2", source.lastOneShot.name);

		// While scream2 is still playing, a second PlaySound is dropped rather than queued, so
		// lastOneShot keeps its earlier value.
		scene.soundPlayer.PlaySound(scene.Clip("scream1"));
		Assert.Equal("scream2", source.lastOneShot.name);

		// 1.1 s is 33 frames; the test assumes the scream2 file is shorter than that.
		scene.Wait(1.1f);
		Assert.False(source.isPlaying);
		scene.soundPlayer.PlaySound(scene.Clip("scream1"));
		Assert.Equal("scream1", source.lastOneShot.name);
	}

	[Fact]
	public void LoopSoundsPlayNowLaterOrOnANamedObject()
	{
		SoundPlayer player = scene.soundPlayer;
		AudioSource loop = player.loopSoundSource;
		player.PlayLoopSound(scene.Clip("electro"));
		Assert.True(loop.isPlaying && loop.loop);
		player.StopLoopSound();
		Assert.False(loop.isPlaying);
		Assert.Null(loop.clip);

		player.PlayLoopSound(scene.Clip("electro"), 1f);
		// With a 1 s delay, 0.9 s is 27 frames, which is too early; 0.2 s more brings the total to
		// 33 frames, past the delay.
		scene.Wait(0.9f);
		Assert.False(loop.isPlaying);
		scene.Wait(0.2f);
		Assert.True(loop.isPlaying);

		player.PlayLoopSound(scene.Clip("electro"), 0f, "hum");
		// A named loop gets its own object, found here by name through All, so it must sit beneath
		// one of the scene's roots.
		AudioSource hum = scene.All<AudioSource>().Single(s => s.gameObject.name == "LoopSoundObject_hum");
		Assert.True(hum.isPlaying && hum.loop);
		player.StopLoopSound("hum");
		Assert.False(hum.isPlaying);
		// Stopping by name takes the object out of the tree and leaves the unnamed loop playing.
		Assert.DoesNotContain(hum, scene.All<AudioSource>());
		Assert.True(loop.isPlaying);
	}

	[Fact]
	public void MuteSoundsMutesTheListedSources()
	{
		scene.soundPlayer.MuteSounds(true);
		Assert.All(scene.soundPlayer.sources, s => Assert.True(s.mute));
		scene.soundPlayer.MuteSounds(false);
		Assert.All(scene.soundPlayer.sources, s => Assert.False(s.mute));
	}

	[Fact]
	public void LoopPitchAndVolumeReachNamedLoops()
	{
		SoundPlayer player = scene.soundPlayer;
		player.PlayLoopSound(scene.Clip("electro"), 0f, "hum");
		player.SetLoopPitch(1.5f);
		player.SetLoopVolume(0.25f);

		Assert.Equal(1.5f, player.loopSoundSource.pitch);
		Assert.Equal(0.25f, player.loopSoundSource.volume);
		Assert.Equal(0.25f, scene.All<AudioSource>().Single(s => s.gameObject.name == "LoopSoundObject_hum").volume);
	}

	[Fact]
	public void SoundButtonSwapsItsImage()
	{
		UIButton button = scene.toggleImage.button;
		Assert.Equal("sound_on", button.normalSprite);
		scene.toggleImage.OnClick();
		Assert.Equal("sound_off", button.normalSprite);
		scene.toggleImage.OnClick();
		Assert.Equal("sound_on", button.normalSprite);
	}

	[Fact]
	public void LaserTakesItsColourAndShows()
	{
		Item item = scene.main.activeItem;
		item.SetColorGreen();
		Assert.Same(item.greenSprite, item.laserSprite.sprite2D);
		item.SetColorRed();
		Assert.Same(item.redSprite, item.laserSprite.sprite2D);
		item.SetColorBlue();
		Assert.Same(item.blueSprite, item.laserSprite.sprite2D);

		// LaserActive sets the laser object's own flag, not the item's.
		item.LaserActive(false);
		Assert.False(item.laserSprite.gameObject.activeSelf);
		item.LaserActive(true);
		Assert.True(item.laserSprite.gameObject.activeSelf);
	}
}
