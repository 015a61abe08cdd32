/*
 * Checks the edge rules behind the jobs, each test on a fresh Scene. Console captures whatever a
 * block writes, so warnings can be counted.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules and error paths that the jobs rest on.
/// </summary>
public class RuleTests
{
	private readonly Scene scene = new Scene();

	/// <summary>
	/// Swaps Console.Out and restores it in finally, so output goes back to the real console even
	/// if the action throws.
	/// </summary>
	private static string Console(Action action)
	{
		TextWriter standard = System.Console.Out;
		StringWriter output = new StringWriter();
		System.Console.SetOut(output);
		try
		{
			action();
		}
		finally
		{
			System.Console.SetOut(standard);
		}
		return output.ToString();
	}

	[Fact]
	public void BuzzStartsOncePerHold()
	{
		AudioSource loop = scene.soundPlayer.loopSoundSource;
		scene.selectLevel.LoadLevel1();
		scene.main.LeftHolePress();
		scene.main.RightHolePress();
		scene.Frame();
		// The loop is stopped from outside Main; holding both holes must not restart it on the
		// next frame.
		scene.soundPlayer.StopLoopSound();
		scene.Frame();
		Assert.False(loop.isPlaying);

		scene.main.RightHoleRelease();
		scene.Frame();
		scene.main.RightHolePress();
		scene.Frame();
		Assert.True(loop.isPlaying);
	}

	[Fact]
	public void NextScreamWaitsForTheLastOnesLength()
	{
		// A clip that is not in Resources/Sounds plays nothing but warns, so each scream can be counted.
		scene.main.levelSounds = new[] { new AudioClip("growl", 0.5f) };
		scene.selectLevel.LoadLevel1();
		scene.main.LeftHolePress();
		scene.main.RightHolePress();
		// 1.2 s is 36 frames, so with 0.5 s clips three growls fit, at 0, 0.5 and 1.0 s, when each
		// waits for the last to end.
		string output = Console(() => scene.Wait(1.2f));
		Assert.Equal(3, Regex.Matches(output, "growl").Count);
	}

	[Fact]
	public void EffectHoldsItsLastFrameWhenNotLooping()
	{
		SpriteAnimation effect = JobTests.PlayEffect(scene, false);
		// 18 frames are 4.2 sprite lengths at 7 per second, past the last sprite, which a
		// non-looping effect keeps.
		scene.Wait(18 * Scene.frameTime);
		Assert.Equal("shock4", JobTests.Shows(effect));
	}

	[Fact]
	public void MissingClipsOnlyWarn()
	{
		AudioClip stranger = new AudioClip("growl", 1f);
		string output = Console(() =>
		{
			scene.soundPlayer.PlaySound(null);
			scene.soundPlayer.PlaySound(stranger);
			scene.soundPlayer.PlayLoopSound(null);
			scene.soundPlayer.PlayLoopSound(stranger, 0f, "growl");
		});
		Assert.Equal(2, Regex.Matches(output, "Audioclip not attached").Count);
		Assert.Equal(2, Regex.Matches(output, "Can't find audioclip with name : growl").Count);
		// No object is made for the named loop with an unknown clip; only SoundPlayer's two
		// sources exist.
		Assert.Equal(2, scene.All<AudioSource>().Count);
		Assert.False(scene.soundPlayer.oneShotSoundsSource.isPlaying);
		Assert.False(scene.soundPlayer.loopSoundSource.isPlaying);
	}

	[Fact]
	public void StopLoopSoundCancelsADelayedLoop()
	{
		scene.soundPlayer.PlayLoopSound(scene.Clip("electro"), 0.5f);
		scene.Frame();
		scene.soundPlayer.StopLoopSound();
		scene.Wait(1f);
		Assert.False(scene.soundPlayer.loopSoundSource.isPlaying);
	}

	[Fact]
	public void SoundButtonStartsOffWhenTheListenerIsSilent()
	{
		AudioListener.volume = 0f;
		Scene silent = new Scene();
		// The volume is restored before asserting, so a failing check still leaves later tests at
		// full volume.
		AudioListener.volume = 1f;
		Assert.Equal("sound_off", silent.toggleImage.button.normalSprite);
	}
}
