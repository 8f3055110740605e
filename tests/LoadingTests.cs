/*
 * Drives the background loader through its three splash screens with half-second frames, capturing
 * Console output so the per-scene messages written through Debug.Log can be read back. Each test
 * starts from a reset engine with the camera, localisation, button pointers, level root, store and
 * loader built by hand, and a splash time of 1 s.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class LoadingTests
{
	BackgroundLoading m_Loader;
	GameObject[] m_Splashes = { null, null, null };
	StringWriter m_Log = new StringWriter();

	public LoadingTests()
	{
		Engine.Reset();
		new GameObject("Camera").AddComponent<Camera>().orthographicSize = 27;
		new GameObject("Localisation").AddComponent<Localisation>().m_BuildInformationPrefab = new GameObject("Build").AddComponent<BuildInformation>();
		ButtonPointers pointers = new GameObject("ButtonPointers").AddComponent<ButtonPointers>();
		pointers.m_LevelRoot = new GameObject("LevelRoot").AddComponent<LevelRoot>();
		pointers.m_MenuStore = new GameObject("Store").AddComponent<MenuStore>();
		m_Loader = new GameObject("Loader").AddComponent<BackgroundLoading>();
		m_Loader.m_Time = 1.0f;
		for (int i = 0; i < 3; ++i)
		{
			m_Splashes[i] = new GameObject("Splash");
			m_Splashes[i].AddComponent<Renderer>().material = new Material(null) { mainTexture = new Texture() };
		}
		m_Loader.m_SplashImage00 = m_Splashes[0];
		m_Loader.m_SplashImage01 = m_Splashes[1];
		m_Loader.m_SplashImage02 = m_Splashes[2];
		m_Loader.m_LoadingSprite = new GameObject("LoadingText").AddComponent<SpriteText>();
		Console.SetOut(m_Log);
	}

	int Shown()
	{
		// Index of the first active splash, or -1 once all are hidden.
		return Array.FindIndex(m_Splashes, s => s.active);
	}

	[Fact]
	public void SplashesShowInTurnWhileTheScenesLoadThenTheMainMenuComes()
	{
		Engine.PlayFrame(0.5f);
		Assert.Equal(0, Shown());
		Assert.False(m_Loader.m_LoadingSprite.gameObject.active);
		// While loading, the frame rate is held at 5; it returns to -1 once the loader is done.
		Assert.Equal(5, Application.targetFrameRate);
		Engine.PlayFrame(0.5f);
		Engine.PlayFrame(0.5f);
		// With m_Time at 1 s, splash 1 is up by 1.5 s and splash 2 by 3.0 s, and the loading text
		// shows only with the last splash.
		Assert.Equal(1, Shown());
		Engine.PlayFrame(0.5f);
		Engine.PlayFrame(0.5f);
		Engine.PlayFrame(0.5f);
		Assert.Equal(2, Shown());
		Assert.Equal(1.5f, m_Splashes[2].transform.localScale.x);
		Assert.True(m_Loader.m_LoadingSprite.gameObject.active);
		Assert.Equal("Loading", m_Loader.m_LoadingSprite.Text);

		// All seven scenes are loaded by now; the last splash still waits for its time.
		Engine.PlayFrame(0.5f);
		Engine.PlayFrame(0.5f);
		Assert.Contains("Level Level ArcadePacman loaded in 0.5 s", m_Log.ToString());
		Assert.Equal(2, Shown());
		Engine.PlayFrame(0.5f);
		Engine.PlayFrame(0.5f);

		string[] levels = { "Background", "StaticAssets", "GUI InGame", "MenuStore", "Achievement", "Menu", "Level ArcadePacman" };
		int logged = 0;
		foreach (string level in levels)
		{
			// Each search starts at the previous match, so the seven messages must appear in this
			// order; the last scene's name already begins with Level, hence the doubled word.
			logged = m_Log.ToString().IndexOf("Level " + level + " loaded", logged);
			Assert.True(logged >= 0);
		}
		Assert.Equal(-1, Shown());
		Assert.False(ButtonPointers.GetInstance().GetMenuStore().GetIsDisplayed());
		Assert.Equal(e_GameState.eGS_MainMenu, LevelRoot.GetInstance().GetGameState());
		Assert.False(m_Loader.m_LoadingSprite.gameObject.active);
		Assert.False(m_Loader.gameObject.active);
		Assert.Equal(-1, Application.targetFrameRate);
	}

	[Fact]
	public void TheLastSplashWaitsForTheLastScene()
	{
		for (int frame = 0; frame < 8; ++frame)
		{
			// Eight 5 s frames are far past m_Time, so the scene loading, not the clock, keeps the
			// last splash up until the ninth frame.
			Engine.PlayFrame(5.0f);
		}
		Assert.Equal(2, Shown());
		Assert.Equal(5, Application.targetFrameRate);

		Engine.PlayFrame(5.0f);
		Assert.Equal(-1, Application.targetFrameRate);
	}

	[Fact]
	public void LoadingDotsCycleAboutEveryHalfSecond()
	{
		m_Loader.m_Time = 10.0f;
		while (Shown() != 2)
		{
			Engine.PlayFrame(0.25f);
		}
		string dots = "";
		for (int frame = 0; frame < 8; ++frame)
		{
			Engine.PlayFrame(0.25f);
			// The dots after Loading are counted each 0.25 s frame; each count holds for two
			// frames, so the 1, 2, 3, 0 cycle steps every 0.5 s.
			dots += m_Loader.m_LoadingSprite.Text.Length - "Loading".Length;
		}
		Assert.Equal("11223300", dots);
	}
}
