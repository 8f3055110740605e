/*
 * Tests how WeatherManager switches textures, shaders, colours and particle effects between four
 * weather types, where type i owns texture i, colour i and effect prefab i. Three materials take
 * the textures: one starting on the parallax blend shader, one on the plain simple shader and one
 * that changes instantly. A separate material takes only the colour. The start weather is Cloudy,
 * type 1, whose colour is black.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class WeatherTests
{
	WeatherManager m_Weather;
	WeatherMaterial m_Parallax;
	WeatherMaterial m_Plain;
	WeatherMaterial m_Instant;
	Material m_Tint;
	Texture[] m_Textures = new Texture[4];
	Color[] m_Colors = { new Color(1, 1, 1, 1), new Color(0, 0, 0, 1), new Color(0, 0, 1, 1), new Color(1, 0, 0, 1) };

	public WeatherTests()
	{
		Engine.Reset();
		m_Weather = new GameObject("WeatherManager").AddComponent<WeatherManager>();
		m_Weather.m_StartingWeather = e_WeatherTypes.eWT_Cloudy;
		m_Weather.ShaderTextureBlenderAlphaP = new Shader { name = "(p)Blend" };
		m_Weather.ShaderSimpleAlphaP = new Shader { name = "(p)Simple" };
		m_Weather.ShaderTextureBlenderAlpha = new Shader { name = "Blend" };
		m_Weather.ShaderSimpleAlpha = new Shader { name = "Simple" };
		WeatherTexture[] textures = new WeatherTexture[4];
		WeatherColor[] colors = new WeatherColor[4];
		for (int i = 0; i < 4; ++i)
		{
			m_Textures[i] = new Texture();
			textures[i] = new WeatherTexture { m_WeatherType = (e_WeatherTypes)i, m_Material = new Material(null) { mainTexture = m_Textures[i] } };
			colors[i] = new WeatherColor { m_WeatherType = (e_WeatherTypes)i, m_Color = m_Colors[i] };
			m_Weather.m_FxPrefabs[i] = new GameObject("Fx");
			m_Weather.m_FxPrefabs[i].AddComponent<ParticleEmitter>();
			m_Weather.m_FxPrefabs[i].AddComponent<ParticleRenderer>().material = new Material(null);
		}
		m_Parallax = new WeatherMaterial { m_Material = new Material(m_Weather.ShaderTextureBlenderAlphaP), m_WeatherTextures = textures };
		m_Plain = new WeatherMaterial { m_Material = new Material(m_Weather.ShaderSimpleAlpha), m_WeatherTextures = textures };
		m_Instant = new WeatherMaterial { m_Material = new Material(null), m_WeatherTextures = textures };
		m_Tint = new Material(null);
		m_Weather.m_WeatherMaterials = new WeatherMaterial[] { m_Parallax, m_Plain };
		m_Weather.m_WeatherMaterialColors = new WeatherMaterialColor[] { new WeatherMaterialColor { m_Material = m_Tint, m_WeatherColors = colors } };
		m_Weather.m_WeatherMaterialsInstant = new WeatherMaterial[] { m_Instant };
	}

	int Emitting()
	{
		// The tests read this index as a weather type, so they expect one effect per type under
		// the manager, in type order, and -1 when none emits.
		return Array.FindIndex(m_Weather.GetComponentsInChildren<ParticleEmitter>(), e => e.emit);
	}

	float ParticleAlpha(e_WeatherTypes weather)
	{
		return m_Weather.m_FxPrefabs[(int)weather].renderer.material.color.a;
	}

	void Play(float seconds)
	{
		// The 0.05 s margin absorbs float drift in t, so Play(1.0f) runs exactly 10 frames,
		// Play(0.5f) runs 5 and Play(1.1f) runs 11.
		for (float t = 0; t < seconds - 0.05f; t += 0.1f)
		{
			Engine.PlayFrame(0.1f);
		}
	}

	[Fact]
	public void StartSetsTheStartWeatherOnEveryMaterialAndQuitSetsItAgain()
	{
		Engine.PlayFrame(0.1f);

		Assert.Same(m_Textures[1], m_Parallax.m_Material.GetTexture("_Tex1"));
		Assert.Same(m_Textures[1], m_Parallax.m_Material.GetTexture("_Tex2"));
		// A blend factor of 0, with both slots on the same texture, shows the start weather alone.
		Assert.Equal(0, m_Plain.m_Material.GetColor("_BlendFactor").a);
		Assert.Equal(m_Colors[1], m_Tint.color);
		Assert.Same(m_Textures[1], m_Instant.m_Material.mainTexture);
		Assert.Equal(1, Emitting());
		// Outside a transition, both shader groups sit on their simple variants.
		Assert.Same(m_Weather.ShaderSimpleAlphaP, m_Parallax.m_Material.shader);
		Assert.Same(m_Weather.ShaderSimpleAlpha, m_Plain.m_Material.shader);

		m_Weather.ChangeWeather_TransitionMaterials(e_WeatherTypes.eWT_Rainy, 1.0f);
		Play(0.5f);
		// Quit halfway through a 1 s change to Rainy sends OnApplicationQuit, after which the
		// materials and the current weather are back at Cloudy.
		Application.Quit();
		Assert.Same(m_Textures[1], m_Plain.m_Material.GetTexture("_Tex2"));
		Assert.Equal(m_Colors[1], m_Tint.color);
		Assert.Equal(e_WeatherTypes.eWT_Cloudy, m_Weather.GetCurrentWeather());
	}

	[Fact]
	public void AOneCoreDeviceShowsNoParticles()
	{
		// With one processor, no weather effect emits.
		SystemInfo.processorCount = 1;

		Engine.PlayFrame(0.1f);

		Assert.Equal(-1, Emitting());
	}

	[Fact]
	public void TransitionBlendsOverItsTimeThenTurnsSimple()
	{
		Engine.PlayFrame(0.1f);
		m_Weather.ChangeWeather_TransitionMaterials(e_WeatherTypes.eWT_Rainy, 2.0f);
		// The change takes effect at once for the target slot, the blend shaders and the emitting
		// effect, and GetCurrentWeather already reports Rainy.
		Assert.Same(m_Textures[2], m_Parallax.m_Material.GetTexture("_Tex2"));
		Assert.Same(m_Weather.ShaderTextureBlenderAlphaP, m_Parallax.m_Material.shader);
		Assert.Same(m_Weather.ShaderTextureBlenderAlpha, m_Plain.m_Material.shader);
		Assert.Equal(2, Emitting());
		Assert.Equal(e_WeatherTypes.eWT_Rainy, m_Weather.GetCurrentWeather());

		Play(1.0f);
		// After 1 s of 2 s everything is halfway: the blend factor is 0.5, the tint's blue is 0.5
		// on the way from black to blue, and the Cloudy particles are at alpha 0.5.
		Assert.Equal(0.5f, m_Plain.m_Material.GetColor("_BlendFactor").a, 3);
		Assert.Equal(0.5f, m_Tint.color.b, 3);
		Assert.Equal(0.5f, ParticleAlpha(e_WeatherTypes.eWT_Cloudy), 3);
		Assert.Same(m_Textures[1], m_Plain.m_Material.GetTexture("_Tex1"));

		Play(1.1f);
		// After 2.1 s the new texture moves into the first slot, the simple shaders return and the
		// old effect has fully faded.
		Assert.Same(m_Textures[2], m_Plain.m_Material.GetTexture("_Tex1"));
		Assert.Same(m_Weather.ShaderSimpleAlphaP, m_Parallax.m_Material.shader);
		Assert.Same(m_Weather.ShaderSimpleAlpha, m_Plain.m_Material.shader);
		Assert.Equal(0, ParticleAlpha(e_WeatherTypes.eWT_Cloudy));
		Assert.Equal(1, ParticleAlpha(e_WeatherTypes.eWT_Rainy));
	}

	[Fact]
	public void AskingForTheCurrentWeatherChangesNothing()
	{
		Engine.PlayFrame(0.1f);

		m_Weather.ChangeWeather_TransitionMaterials(e_WeatherTypes.eWT_Cloudy, 2.0f);
		Play(1.0f);

		Assert.Same(m_Weather.ShaderSimpleAlpha, m_Plain.m_Material.shader);
		Assert.Equal(1, ParticleAlpha(e_WeatherTypes.eWT_Cloudy));
	}

	[Fact]
	public void InstantMaterialsChangeAtOnce()
	{
		Engine.PlayFrame(0.1f);

		// Only the instant list changes; the plain material keeps Cloudy in its first slot.
		m_Weather.ChangeWeather_InstantMaterials(e_WeatherTypes.eWT_Snowy);

		Assert.Same(m_Textures[3], m_Instant.m_Material.mainTexture);
		Assert.Same(m_Textures[1], m_Plain.m_Material.GetTexture("_Tex1"));
	}

	[Fact]
	public void AMissingTextureFallsBackToTheFirstAndAMissingColourToWhite()
	{
		// The plain material keeps only the type 0 entry and the tint has no colours, so at start
		// Cloudy falls back to texture 0 and to white, and each miss is logged through
		// Debug.LogError.
		m_Plain.m_WeatherTextures = new WeatherTexture[] { m_Parallax.m_WeatherTextures[0] };
		m_Weather.m_WeatherMaterialColors[0].m_WeatherColors = new WeatherColor[0];
		StringWriter log = new StringWriter();
		Console.SetOut(log);

		Engine.PlayFrame(0.1f);

		Assert.Same(m_Textures[0], m_Plain.m_Material.GetTexture("_Tex1"));
		Assert.Equal(Color.white, m_Tint.color);
		Assert.Contains("Error: WeatherManager : Could not find texture", log.ToString());
		Assert.Contains("Error: WeatherManager : Could not find color", log.ToString());
	}
}
