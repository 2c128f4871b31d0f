/*
 * Checks game sound playback: group volume and mute chains, random clip, pitch and volume passes,
 * the growing player pool, music cross-fades and stops, and that group settings persist across a
 * relaunch. Build creates a pool of one player that may grow to two, a Master group with an
 * Effects child, a half-second Hit sound and, when withMusic is set, a music group, a MusicManager
 * and two long looping tracks. Each test calls Load, which runs Build in the scene callback; after
 * Relaunch, Load builds the scene again.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using GameSounds;
using Xunit;

public class SoundTests : EngineTest
{
	GameSoundManager manager;
	SoundGroup master, effects;
	GameSound hit, trackA, trackB;
	/// <summary>
	/// Build reads this flag, so a test must set it before calling Load.
	/// </summary>
	bool withMusic;

	void Load()
	{
		LoadScene("Sounds", Build);
	}

	void Build()
	{
		GameObject prefab = Engine.NewAsset("SoundPlayer");
		prefab.AddComponent<AudioSource>();
		prefab.AddComponent<GameSoundPlayer>();
		manager = new GameObject("GameSoundManager").AddComponent<GameSoundManager>();
		manager.soundPlayerPrefab = prefab;
		manager.poolSize = 1;
		// Only two players may exist, so a third overlapping sound gets no player.
		manager.maxPoolSize = 2;
		master = Group("Master", null);
		effects = Group("Effects", master);
		hit = Sound("Hit", effects, 0.5f);
		if (withMusic)
		{
			SoundGroup musicGroup = Group("MusicGroup", master);
			MusicManager music = new GameObject("Music").AddComponent<MusicManager>();
			music.musicGroup = musicGroup;
			music.crossFadeTime = 1f;
			// The tracks last 100 seconds, so they never run out during a test; only fades and
			// stops end them.
			trackA = Sound("TrackA", null, 100f);
			trackB = Sound("TrackB", null, 100f);
			trackA.soundPlayData.loop = trackB.soundPlayData.loop = true;
			new GameObject("PlayMusic").AddComponent<PlayMusic>().playMusic = trackA;
		}
	}

	SoundGroup Group(string name, SoundGroup parent)
	{
		SoundGroup group = new GameObject(name).AddComponent<SoundGroup>();
		group.transform.parent = manager.transform;
		group.groupData.volume = 1f;
		group.groupData.pitch = 1f;
		group.parentGroup = parent;
		return group;
	}

	static GameSound Sound(string name, SoundGroup group, float seconds)
	{
		GameSound sound = new GameObject(name).AddComponent<GameSound>();
		sound.soundGroup = group;
		// A 1000 Hz mono clip of seconds * 1000 samples lasts exactly that many seconds: 0.5 gives
		// 500 samples, half a second.
		sound.soundPlayData.clip = AudioClip.Create(name, (int)(seconds * 1000), 1, 1000, false);
		return sound;
	}

	[Fact]
	public void F4_SoundPlaysWithItsPassesInItsGroupOnAPooledPlayer()
	{
		Load();
		GameSoundPass_Random random = hit.gameObject.AddComponent<GameSoundPass_Random>();
		// The clip list is private, so reflection gives the test the live list that the pass draws
		// from.
		var clips = (List<GameSoundPass_Random.randomSound>)typeof(GameSoundPass_Random).GetField("possibleSounds", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(random);
		AudioClip a = AudioClip.Create("A", 500, 1, 1000, false), b = AudioClip.Create("B", 500, 1, 1000, false);
		clips.Add(new GameSoundPass_Random.randomSound() { clip = a, chanceMult = 1f });
		// Weights 1 and 3 mean B should be chosen about 3 times in 4, roughly 75 of 100 draws,
		// which the 60 to 90 range allows.
		clips.Add(new GameSoundPass_Random.randomSound() { clip = b, chanceMult = 3f });
		GameSoundPass_RPitch pitch = hit.gameObject.AddComponent<GameSoundPass_RPitch>();
		pitch.minPitch = 0.8f;
		pitch.maxPitch = 1.2f;
		GameSoundPass_RVol volume = hit.gameObject.AddComponent<GameSoundPass_RVol>();
		volume.minVolume = 0.4f;
		volume.maxVolume = 0.6f;
		effects.volume = 0.5f;

		hit.Play();
		GameSoundPlayer player = manager.soundPlayerPool[0];
		AudioSource source = player.audioSource;
		Assert.True(player.gameObject.activeSelf && source.isPlaying);
		Assert.Contains(source.clip, new[] { a, b });
		// The effects volume of 0.5 times a random volume of 0.4 to 0.6 gives 0.2 to 0.3, with
		// Master at 1.
		Assert.InRange(source.volume, 0.2f, 0.3f);
		Assert.InRange(source.pitch, 0.8f, 1.2f);

		// The 0.5-second clip ends within 0.6 seconds, and its player is then deactivated.
		Wait(0.6f);
		Assert.False(player.gameObject.activeSelf);
		int bCount = 0;
		for (int i = 0; i < 100; i++)
		{
			random.PassAudio(hit);
			bCount += hit.soundPlayData.clip == b ? 1 : 0;
		}
		Assert.InRange(bCount, 60, 90);
	}

	[Fact]
	public void PoolGrowsToItsMaximumAndReusesAFinishedPlayer()
	{
		Load();
		GameSoundPlayer first = GameSoundManager.PlaySound(hit, Vector3.zero);
		GameSoundPlayer second = GameSoundManager.PlaySound(hit, Vector3.zero);
		Assert.NotSame(first, second);
		// Both allowed players are busy, so a third request returns null rather than a player.
		Assert.Null(GameSoundManager.PlaySound(hit, Vector3.zero));
		Wait(0.6f);
		// Once Hit has finished, the first player is reused and the pool stays at two.
		Assert.Same(first, GameSoundManager.PlaySound(hit, Vector3.one));
		Assert.True(first.audioSource.isPlaying);
		Assert.Equal(2, manager.soundPlayerPool.Count);
	}

	[Fact]
	public void MutedParentGroupSilencesAChildGroupsPlayingSoundAndStaysMutedAfterReload()
	{
		Load();
		hit.soundPlayData.loop = true;
		AudioSource source = GameSoundManager.PlaySound(hit, Vector3.zero).audioSource;
		effects.volume = 0.5f;
		Assert.Equal(0.5f, source.volume);
		master.muted = true;
		// Muting Master silences a sound in its child group Effects, and unmuting restores 0.5.
		Assert.Equal(0f, source.volume);
		master.muted = false;
		Assert.Equal(0.5f, source.volume);
		manager.mainVolume = 0.5f;
		// The main volume multiplies in: 0.5 * 0.5 = 0.25.
		Assert.Equal(0.25f, source.volume);
		master.muted = true;

		Relaunch();
		Load();
		Assert.True(master.muted);
		Assert.Equal(0.5f, effects.groupData.volume);
		// The mute saved before the relaunch applies again, so a new Hit plays at 0.
		Assert.Equal(0f, GameSoundManager.PlaySound(hit, Vector3.zero).audioSource.volume);
	}

	[Fact]
	public void MusicCrossFadesToANewTrackAndFadesOutOnStop()
	{
		withMusic = true;
		Load();
		Wait(1f);
		List<GameSoundPlayer> players = manager.soundPlayerPool;
		AudioSource a = players[0].audioSource;
		Assert.Same(trackA.soundPlayData.clip, a.clip);
		Assert.Equal(1f, a.volume);

		MusicManager.PlayMusic(trackB);
		Wait(0.5f);
		AudioSource b = players[1].audioSource;
		// Halfway through the one-second cross-fade, the new track is rising and the old one
		// falling, both near 0.5.
		Assert.InRange(b.volume, 0.4f, 0.6f);
		Assert.InRange(a.volume, 0.4f, 0.6f);
		Wait(0.6f);
		Assert.False(players[0].gameObject.activeSelf);
		Assert.Equal(1f, b.volume);
		// Requesting the track already playing does not bring back the old player.
		MusicManager.PlayMusic(trackB);
		Assert.False(players[0].gameObject.activeSelf);

		MusicManager.StopMusic();
		Wait(1f);
		// One second after the stop, the track is still audible as it fades out; it is released by
		// 2.2 seconds.
		Assert.True(b.isPlaying);
		Wait(1.2f);
		Assert.False(players[1].gameObject.activeSelf);
	}

	[Fact]
	public void MusicFadesInOnlyToItsGroupsVolume()
	{
		withMusic = true;
		Load();
		Wait(0.5f);
		AudioSource a = manager.soundPlayerPool[0].audioSource;
		SoundGroup group = MusicManager.music.musicGroup;
		group.muted = true;
		Wait(1f);
		Assert.Equal(0f, a.volume);
		group.volume = 0.5f;
		group.muted = false;
		Wait(1f);
		// Fading in stops at the group's volume of 0.5, not at full volume.
		Assert.Equal(0.5f, a.volume);

		// The saved group volume is applied once after a reload, not to the manager's too.
		Relaunch();
		Load();
		Wait(2f);
		Assert.Equal(0.5f, manager.soundPlayerPool[0].audioSource.volume);
	}

	[Fact]
	public void PlayingTheTrackFadingOutAfterAStopCancelsTheStop()
	{
		withMusic = true;
		Load();
		Wait(1f);
		AudioSource a = manager.soundPlayerPool[0].audioSource;
		MusicManager.StopMusic();
		Wait(1f);
		// Playing the fading track again keeps it playing, and the test expects it at full volume
		// three seconds later.
		MusicManager.PlayMusic(trackA);
		Wait(3f);
		Assert.True(a.isPlaying);
		Assert.Equal(1f, a.volume);
	}
}
