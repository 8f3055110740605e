// The start: it does the engine's part. It builds what the scenes would hold, with blank placeholder
// art, plays frames, presses keys, makes once the calls of the game's flow that is not in these files,
// and prints each step.
using System;
using UnityEngine;

/// <summary>
/// Main wires every object before the first frame, because GameObject.Add sends Awake at once and
/// the GetInstance singletons return an object only after its Awake ran.
/// </summary>
class Program
{
	/// <summary>
	/// The new object is active and joins the world; T's Awake runs inside AddComponent, so fields
	/// set after this call are seen only from Start, in the first frame, onwards.
	/// </summary>
	static T Make<T>(string name) where T : Component, new()
	{
		return new GameObject(name).AddComponent<T>();
	}

	/// <summary>
	/// Behaviours on an inactive object get no Start, Update or coroutine steps from
	/// Engine.PlayFrame, though their Awake already ran when they were added.
	/// </summary>
	static GameObject Hidden(string name)
	{
		GameObject gameObject = new GameObject(name);
		gameObject.active = false;
		return gameObject;
	}

	/// <summary>
	/// The blank texture carries the name, which the prints read back to tell which art a slot
	/// holds.
	/// </summary>
	static Material Art(string name)
	{
		return new Material(null) { mainTexture = new Texture { name = name } };
	}

	/// <summary>
	/// Slot i holds the texture for weather value i, named after the material and the value: for
	/// "Sky", slot 2 holds "Sky eWT_Rainy".
	/// </summary>
	static WeatherMaterial Weathered(string name, Shader shader)
	{
		WeatherMaterial weatherMaterial = new WeatherMaterial { m_Material = new Material(shader), m_WeatherTextures = new WeatherTexture[4] };
		for (int i = 0; i < 4; ++i)
		{
			weatherMaterial.m_WeatherTextures[i] = new WeatherTexture { m_WeatherType = (e_WeatherTypes)i, m_Material = Art(name + " " + (e_WeatherTypes)i) };
		}
		return weatherMaterial;
	}

	static void Main()
	{
		Application.platform = RuntimePlatform.Android;
		Make<Camera>("Camera").orthographicSize = 27;
		// Localisation reads Resources/Strings.txt beside the program in its Awake, during this
		// call, so a missing file throws here and Main goes no further.
		Make<Localisation>("Localisation").m_BuildInformationPrefab = Make<BuildInformation>("BuildInformation");

		// The menus.
		ButtonPointers pointers = Make<ButtonPointers>("ButtonPointers");
		// Each menu is stored in ButtonPointers, through which the ButtonFunctions handlers reach
		// it.
		LevelRoot levelRoot = pointers.m_LevelRoot = Make<LevelRoot>("LevelRoot");
		PopUpGeneric popUp = pointers.m_PopUpGeneric = Hidden("PopUp").AddComponent<PopUpGeneric>();
		pointers.m_MenuAchievement = Hidden("Achievements").AddComponent<MenuAchievement>();
		pointers.m_MenuObjectivesLevelUp = Make<MenuObjectivesLevelUp>("ObjectivesLevelUp");
		MenuStore store = pointers.m_MenuStore = Make<MenuStore>("Store");
		UIPanelManager storePanels = pointers.m_StorePanelManager = Make<UIPanelManager>("StorePanels");
		// The panel index equals the array position, but BringIn matches on index, not position.
		storePanels.m_Panels = new UIPanelBase[7];
		for (int i = 0; i < 7; ++i)
		{
			storePanels.m_Panels[i] = Make<UIPanelBase>("Store panel " + i);
			storePanels.m_Panels[i].index = i;
		}
		// Leaves only panel 0 active and current; the store's leave and close handlers in
		// ButtonFunctions return to it.
		storePanels.BringIn(0);
		MainMenu mainMenu = pointers.m_MainMenu = Make<MainMenu>("MainMenu");
		// The four Facebook panels start hidden; two are shown further down to try the back key
		// over them.
		mainMenu.m_FBInvite = Hidden("FB Invite").transform;
		mainMenu.m_FBRequestMenu = Hidden("FB Request").transform;
		mainMenu.m_FBFriendsList = Hidden("FB Friends").transform;
		mainMenu.m_FBConnect = Hidden("FB Connect").transform;
		Make<GuiFlowButton>("GuiFlow").m_PauseButton = new GameObject("PauseButton");
		Make<SinglePacmanEvent>("SinglePacmanEvent");
		Make<AndroidInputs>("AndroidInputs").m_ButtonFunctions = Make<ButtonFunctions>("ButtonFunctions");

		// The loader.
		BackgroundLoading loader = Make<BackgroundLoading>("Loader");
		loader.m_Time = 1.0f;
		GameObject[] splashes = { new GameObject("Splash 00"), new GameObject("Splash 01"), new GameObject("Splash 02") };
		foreach (GameObject splash in splashes)
		{
			// The loop below finds the shown splash by its active flag and names it.
			splash.AddComponent<Renderer>().material = Art(splash.name);
		}
		loader.m_SplashImage00 = splashes[0];
		loader.m_SplashImage01 = splashes[1];
		loader.m_SplashImage02 = splashes[2];
		SpriteText loadingText = loader.m_LoadingSprite = Make<SpriteText>("LoadingText");

		// The weather.
		WeatherManager weather = Make<WeatherManager>("WeatherManager");
		weather.m_StartingWeather = e_WeatherTypes.eWT_Sunny;
		weather.ShaderTextureBlenderAlphaP = new Shader { name = "(p)TextureBlenderAlpha" };
		weather.ShaderSimpleAlphaP = new Shader { name = "(p)SimpleAlpha" };
		weather.ShaderTextureBlenderAlpha = new Shader { name = "TextureBlenderAlpha" };
		weather.ShaderSimpleAlpha = new Shader { name = "SimpleAlpha" };
		weather.ShaderTextureBlenderOpaque = new Shader { name = "TextureBlenderOpaque" };
		weather.ShaderSimpleOpaque = new Shader { name = "SimpleOpaque" };
		WeatherMaterial sky = Weathered("Sky", weather.ShaderSimpleAlphaP);
		weather.m_WeatherMaterials = new WeatherMaterial[] { sky, Weathered("Ground", weather.ShaderSimpleAlpha) };
		WeatherMaterialColor tint = new WeatherMaterialColor { m_Material = new Material(null), m_WeatherColors = new WeatherColor[4] };
		for (int i = 0; i < 4; ++i)
		{
			// Green and blue fall by a quarter per weather value: 0 gives (1, 1, 1, 1), 2 gives
			// (1, 0.5, 0.5, 1), 3 gives (1, 0.25, 0.25, 1).
			tint.m_WeatherColors[i] = new WeatherColor { m_WeatherType = (e_WeatherTypes)i, m_Color = new Color(1, 1 - i * 0.25f, 1 - i * 0.25f, 1) };
			// Each weather value gets a hidden prefab holding an emitter and a particle renderer
			// with its own material.
			GameObject fx = weather.m_FxPrefabs[i] = Hidden("Weather FX prefab " + i);
			fx.AddComponent<ParticleEmitter>();
			fx.AddComponent<ParticleRenderer>().material = new Material(null);
		}
		weather.m_WeatherMaterialColors = new WeatherMaterialColor[] { tint };
		WeatherMaterial sign = Weathered("Sign", null);
		weather.m_WeatherMaterialsInstant = new WeatherMaterial[] { sign };

		// The effects, the player and a yellow bird.
		FxPool pool = Make<FxPool>("FxPool");
		pool.m_Fx_PlayerFuryExplosion = Make<ParticleEmitter>("FuryExplosion");
		pool.m_Fx_PlayerFuryTrail = Make<ParticleEmitter>("FuryTrail");
		pool.m_Fx_YellowBirdDeath = Make<FxRoot>("YellowBirdDeath");
		// Parenting under the bird-death effect lets a search of its children, as in FxRoot.Emit,
		// find the feathers; their world position stays at the origin.
		Make<ParticleEmitter>("Feathers").transform.parent = pool.m_Fx_YellowBirdDeath.transform;
		PlayerMovement player = Make<PlayerMovement>("Player");
		PlayerFuryFx fury = player.gameObject.AddComponent<PlayerFuryFx>();
		YellowBird_FX bird = Make<YellowBird_FX>("YellowBird");
		bird.transform.position = new Vector3(5, 3, 0);

		Console.WriteLine("Splash and background loading");
		// Starts empty so the first frame always prints, since a state line begins with a splash
		// name or "no splash" and is never empty.
		string shown = "";
		// Ends only once LevelRoot reports the main menu, which happens in the LevelRoot Update
		// after a ChangeState to it; if nothing requests it, the loop never ends.
		while (levelRoot.GetGameState() != e_GameState.eGS_MainMenu)
		{
			// At time scale 1, Time.time reads 0.25, 0.5, 0.75 and so on.
			Engine.PlayFrame(0.25f);
			GameObject splash = Array.Find(splashes, s => s.active);
			string now = (splash == null ? "no splash" : splash.name + " at scale " + splash.transform.localScale.x) + (loadingText.gameObject.active ? ", text \"" + loadingText.Text + "\"" : "");
			// Only changes are printed, so a run of equal frames shows as one line.
			if (now != shown)
			{
				Console.WriteLine("  t=" + Time.time + " s: " + now + ", frame rate " + Application.targetFrameRate);
				shown = now;
			}
		}
		Console.WriteLine("  t=" + Time.time + " s: main menu; store shown " + store.GetIsDisplayed() + ", loader active " + loader.gameObject.active + ", frame rate " + Application.targetFrameRate);

		Console.WriteLine("Back key in the menus");
		store.DisplayMenu(true, false);
		storePanels.BringIn(1);
		// The key is held for this frame only: PlayFrame replaces the held keys with its
		// arguments, so the next call without keys releases it.
		Engine.PlayFrame(0.1f, KeyCode.Escape);
		Console.WriteLine("  bank open, back: store panel " + storePanels.CurrentPanel.index + ", store shown " + store.GetIsDisplayed());
		Engine.PlayFrame(0.1f, KeyCode.Escape);
		Console.WriteLine("  back again: store shown " + store.GetIsDisplayed());
		mainMenu.m_FBConnect.gameObject.active = true;
		mainMenu.m_FBFriendsList.gameObject.active = true;
		Engine.PlayFrame(0.1f, KeyCode.Escape);
		Console.WriteLine("  friends over connect, back: friends " + mainMenu.m_FBFriendsList.gameObject.active + ", connect " + mainMenu.m_FBConnect.gameObject.active);
		Engine.PlayFrame(0.1f, KeyCode.Escape);
		Console.WriteLine("  back again: connect " + mainMenu.m_FBConnect.gameObject.active);
		Engine.PlayFrame(0.1f, KeyCode.Escape);
		Console.WriteLine("  bare main menu, back: popup active " + popUp.m_Active + " (" + popUp.m_PopUpType + ")");
		Engine.PlayFrame(0.1f, KeyCode.Escape);
		Console.WriteLine("  back again: popup active " + popUp.m_Active);

		Console.WriteLine("Pause and resume");
		// ChangeState only requests; LevelRoot applies it in its Update, so gameplay begins during
		// the next frame.
		levelRoot.ChangeState(e_GameState.eGS_Gameplay);
		Engine.PlayFrame(0.1f);
		// The plain frame after the key lets LevelRoot apply a state requested during the key
		// frame, since LevelRoot was made before the input object and so updates before it.
		Engine.PlayFrame(0.1f, KeyCode.Menu);
		Engine.PlayFrame(0.1f);
		Console.WriteLine("  menu key in gameplay: " + levelRoot.GetGameState() + ", time scale " + Time.timeScale);
		// If PauseGame set the time scale to 0, these frames add no time, as PlayFrame multiplies
		// each step by Time.timeScale.
		Engine.PlayFrame(0.1f, KeyCode.Escape);
		Engine.PlayFrame(0.1f);
		Engine.PlayFrame(0.1f);
		Console.WriteLine("  back in pause: " + levelRoot.GetGameState() + ", time scale " + Time.timeScale);

		Console.WriteLine("Weather");
		// The weather object's own emitters come first, then each child's in turn; FindIndex below
		// gives -1 when none emits.
		ParticleEmitter[] weatherFx = weather.GetComponentsInChildren<ParticleEmitter>();
		Console.WriteLine("  start: sky " + sky.m_Material.GetTexture("_Tex1").name + ", " + sky.m_Material.shader.name + ", tint " + tint.m_Material.color + ", emitting " + Array.FindIndex(weatherFx, e => e.emit));
		weather.ChangeWeather_TransitionMaterials(e_WeatherTypes.eWT_Rainy, 2.0f);
		// Ten frames of 0.1 s make 1 s, half of the 2 s asked for.
		for (int i = 0; i < 10; ++i)
		{
			Engine.PlayFrame(0.1f);
		}
		Console.WriteLine("  to " + weather.GetCurrentWeather() + " after 1 of 2 s: blend " + sky.m_Material.GetColor("_BlendFactor").a + " towards " + sky.m_Material.GetTexture("_Tex2").name + ", " + sky.m_Material.shader.name + ", tint " + tint.m_Material.color + ", old particles alpha " + weatherFx[0].renderer.material.color.a);
		// Eleven more frames bring the total to 2.1 s, one frame past the 2 s, so sums of 0.1 that
		// fall just short of 2 still reach the end.
		for (int i = 0; i < 11; ++i)
		{
			Engine.PlayFrame(0.1f);
		}
		Console.WriteLine("  finished: sky " + sky.m_Material.GetTexture("_Tex1").name + ", " + sky.m_Material.shader.name + ", old particles alpha " + weatherFx[0].renderer.material.color.a + ", emitting " + Array.FindIndex(weatherFx, e => e.emit));
		weather.ChangeWeather_InstantMaterials(e_WeatherTypes.eWT_Snowy);
		Console.WriteLine("  instant: sign " + sign.m_Material.mainTexture.name);

		Console.WriteLine("Effects");
		player.m_Speed = new Vector2(10, 0);
		fury.EmitFxFuryExplosion();
		// particles hands back an array copy; index 0 throws if nothing was emitted.
		Particle spark = pool.m_Fx_PlayerFuryExplosion.particles[0];
		Console.WriteLine("  fury explosion: " + pool.m_Fx_PlayerFuryExplosion.particleCount + " particles, the first moving " + spark.velocity + ", parent " + pool.m_Fx_PlayerFuryExplosion.transform.parent.gameObject.name);
		for (int i = 0; i < 10; ++i)
		{
			Engine.PlayFrame(0.1f);
			fury.UpdateFxFuryTrail();
		}
		Console.WriteLine("  fury trail over 1 s: " + pool.m_Fx_PlayerFuryTrail.particleCount + " particles, the first moving " + pool.m_Fx_PlayerFuryTrail.particles[0].velocity);
		bird.Explode();
		// The bird-death object holds no emitter itself, so the first one found is the feathers
		// emitter parented under it.
		ParticleEmitter feathers = pool.m_Fx_YellowBirdDeath.GetComponentsInChildren<ParticleEmitter>()[0];
		Console.WriteLine("  yellow bird death: " + feathers.particleCount + " particles at " + feathers.particles[0].position);
		LagCompensation lag = new LagCompensation();
		lag.Interpolate(new LagCompensation { time = 1.0f, speed = new Vector2(2, 0) }, new LagCompensation { time = 2.0f, speed = new Vector2(4, 0) }, 1.5f);
		Console.WriteLine("  lag compensation: speeds (2, 0) at 1 s and (4, 0) at 2 s give " + lag.speed + " at 1.5 s");

		Application.Quit();
		Console.WriteLine("Quit: sky " + sky.m_Material.GetTexture("_Tex1").name + ", tint " + tint.m_Material.color);
	}
}
