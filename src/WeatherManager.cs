using UnityEngine;

public class WeatherManager : MonoBehaviour
{
	public e_WeatherTypes m_StartingWeather;
	
	public WeatherMaterial[] m_WeatherMaterials = null;
	public WeatherMaterialColor[] m_WeatherMaterialColors = null;
	public WeatherMaterial[] m_WeatherMaterialsInstant = null;
	public GameObject[] m_FxPrefabs = new GameObject[4];
	
	// Shaders	
	public Shader ShaderTextureBlenderAlphaP = null;
	public Shader ShaderSimpleAlphaP = null;
	public Shader ShaderTextureBlenderAlpha = null;
	public Shader ShaderSimpleAlpha = null;
	public Shader ShaderTextureBlenderOpaque = null;
	public Shader ShaderSimpleOpaque = null;
	
	// Weather Ambient FX
	private ParticleEmitter[] m_FxParticleEmitters = null;
	private Material[] m_FxParticleMaterials = null;
	
	// Current And Last Used Weathertypes
	private e_WeatherTypes m_PreviousWeather;
	private e_WeatherTypes m_CurrentWeather;
	
	// Blending
	private float m_CurrentBlendValue = 0;
	private float m_Timer = 0;
	
	// Blending
	private bool m_BlendIsActive = false;
	private float m_BlendTime = 0;
	private float m_StartValue = 0;	
	private float m_TargetValue = 0;
	
	// Instance of current WeatherFX
	private GameObject m_CurrentWeatherFX = null;
	
	// Particle Blending
	private bool m_ParticleBlendIsActive = false;
	private Material m_ParticleBlendMaterial = null;
	private float m_ParticleBlendTimer = 0;
	private float m_ParticleBlendTime = 0;
	private float m_CurrentParticleBlendValue = 0;
	private Color m_particleBlendColor = new Color ( 1, 1, 1, 1 );
	
	// Check Device Parameter to reduce number of particles
	private bool highDetail = true;
	
	public e_WeatherTypes GetCurrentWeather()
	{
		return m_CurrentWeather;		
	}
	
	void OnApplicationQuit()
	{
		SetWeather( m_StartingWeather );
	}
	
	// Set Weather Defaults
	void Start()
	{
		highDetail = SystemInfo.processorCount >= 2;
		InstantiateFX();
		SetWeather( m_StartingWeather );
		ChangeShaderComplexity( e_ShaderComplexity.Simple );
	}
	
	void Update()
	{
		// Draw Weather Mat Blends
		if ( m_BlendIsActive == true )
		{
			m_Timer += Time.deltaTime;
			
			// The lerp clamps its factor, so a blend time of zero gives the target value at once
			// and ends the blend on the next check instead of dividing into a usable fraction.
			m_CurrentBlendValue = Mathf.Lerp( m_StartValue, m_TargetValue, m_Timer / m_BlendTime );
			
			// Blending Complete
			if ( m_Timer > m_BlendTime )
			{
				m_BlendIsActive = false;
				// The blend value is reset to 0 because _Tex1 now holds the current weather's
				// texture.
				m_CurrentBlendValue = 0;
				m_Timer = 0;
				
				// Set All To Common Texture After Blend To Free up some Texture Memory
				foreach ( WeatherMaterial weatherMat in m_WeatherMaterials )
				{
					if ( weatherMat.m_Material != null )
					{
						// Change Material Textures For Blending
						SetTexture( weatherMat.m_Material, getTextureFromWeather( weatherMat, m_CurrentWeather ), "_Tex1" );
					}
				}
				
				ChangeShaderComplexity( e_ShaderComplexity.Simple );	
				
				return;
			}
			
			Color blendFactorColor = Color.white;
			blendFactorColor.a = m_CurrentBlendValue;
			
			foreach ( WeatherMaterial weatherMat in m_WeatherMaterials )
			{
				// Unlike the other loops, this one has no null check, so every entry in
				// m_WeatherMaterials needs a material while a blend is running.
				weatherMat.m_Material.SetColor( "_BlendFactor", blendFactorColor );
			}
			
			foreach( WeatherMaterialColor weatherMatColor in m_WeatherMaterialColors )
			{
				Color previousColor = getColorFromWeather( weatherMatColor, m_PreviousWeather );
				Color currentColor = getColorFromWeather( weatherMatColor, m_CurrentWeather );
				Color blendColor = Color.Lerp( previousColor, currentColor, m_CurrentBlendValue );
				weatherMatColor.m_Material.color = blendColor;
			}
		}
		
		// Blend Out The Particle Effect
		// Because the Particles method Emit causes them to Emit already existing particles when you turn off emit
		// Doing this on show was causing the undesired effect of partcile swapping every time you show the Level
		if ( m_ParticleBlendIsActive == true )
		{
			m_ParticleBlendTimer += Time.deltaTime;
			
			// The particle fade runs from fully opaque to transparent over its own timer, apart
			// from the texture blend. For example, with a time of 2 s, 0.5 s in, alpha is 0.75.
			m_CurrentParticleBlendValue = Mathf.Lerp( 1.0f, 0.0f, m_ParticleBlendTimer / m_ParticleBlendTime );
						
			// Blending Complete
			if ( m_ParticleBlendTimer > m_ParticleBlendTime )
			{
				m_ParticleBlendIsActive = false;
				m_CurrentParticleBlendValue = 0;
				m_ParticleBlendTimer = 0;
			}
			
			m_particleBlendColor.a = m_CurrentParticleBlendValue;			
			m_ParticleBlendMaterial.color = m_particleBlendColor;
		}
	}

	// Create Instances Of WeatherFX
	private void InstantiateFX()
	{
		// Instantiate FX now to save on call stack
		m_FxParticleEmitters = new ParticleEmitter[4];
		m_FxParticleMaterials = new Material[4];
		
		for ( int i = 0 ; i < m_FxPrefabs.Length ; ++i )
		{
			m_FxParticleEmitters[i] = ( Instantiate( m_FxPrefabs[i] ) as GameObject ).particleEmitter;
			m_FxParticleEmitters[i].transform.parent = transform;
			// The emitter name comes from casting the prefab index to the enum, which is why
			// prefab order has to follow the weather enum.
			m_FxParticleEmitters[i].name = "WeatherFX_" + ((e_WeatherTypes)i).ToString();
			m_FxParticleMaterials[i] = m_FxParticleEmitters[i].GetComponent<ParticleRenderer>().material;
			m_FxParticleMaterials[i].color = Color.white;
		}
	}
	
	// Instant Weather Change
	private void SetWeather( e_WeatherTypes WeatherType )
	{	
		// Set Current and Previous to Requested so there is no issue with blending
		m_CurrentWeather = m_StartingWeather;
		m_PreviousWeather = m_StartingWeather;
		
		// Shader Blend
		m_CurrentBlendValue = 0;
		Color blendFactorColor = Color.white;
		blendFactorColor.a = m_CurrentBlendValue;
		
		// Change Material Textures
		foreach ( WeatherMaterial weatherMat in m_WeatherMaterials )
		{
			if ( weatherMat.m_Material != null )
			{
				// Set Current Blend To Zero
				weatherMat.m_Material.SetColor( "_BlendFactor", blendFactorColor );
				
				// Change Material Textures For Blending
				SetTexture( weatherMat.m_Material, getTextureFromWeather( weatherMat, WeatherType ), "_Tex1" );
				// Both slots get the same texture, so any blend factor shows this weather with no
				// visible seam.
				SetTexture( weatherMat.m_Material, getTextureFromWeather( weatherMat, WeatherType ), "_Tex2" );
			}
		}
		
		// Change Material Colors For Blending
		foreach ( WeatherMaterialColor weatherMatColor in m_WeatherMaterialColors )
		{
			if ( weatherMatColor.m_Material != null )
			{
				weatherMatColor.m_Material.color = getColorFromWeather( weatherMatColor, WeatherType );
			}
		}
		
		// Change Material Textures which Do Not Get Blended
		foreach ( WeatherMaterial weatherMat in m_WeatherMaterialsInstant )
		{
			if ( weatherMat.m_Material != null )
			{
				// Change Material Textures For Blending
				weatherMat.m_Material.mainTexture = getTextureFromWeather( weatherMat, WeatherType );
			}
		}
		
		// Emitters are switched here without a fade, unlike in the transition path.
		SetParticleEmit( WeatherType );
	}
	
	private void ParticleMaterialFadeOut ( e_WeatherTypes WeatherType , float time )
	{
		m_ParticleBlendIsActive = true;
		// Only one material fades out at a time. A second transition started before the first ends
		// takes over the fade, and the earlier material keeps whatever alpha it had reached.
		m_ParticleBlendMaterial = m_FxParticleMaterials[(int)WeatherType];
		m_ParticleBlendTimer = 0;
		m_ParticleBlendTime = time;
	}
	
	// Blend Transition
	public void ChangeWeather_TransitionMaterials( e_WeatherTypes WeatherType , float time )
	{
		// Asking for the weather already active does nothing, so no blend starts and the shaders
		// stay simple.
		if( WeatherType != m_CurrentWeather )
		{		
			// Turn off current particle emit
			ParticleMaterialFadeOut( m_CurrentWeather, time );
		
			// Change Current and Previous Types
			m_PreviousWeather = m_CurrentWeather;
			m_CurrentWeather = WeatherType;
		
			// Emit particles
			SetParticleEmit( WeatherType );
		
			// Change Target Texture For Blending
			foreach ( WeatherMaterial weatherMat in m_WeatherMaterials )
			{
				if ( weatherMat.m_Material != null )
				{
					SetTexture( weatherMat.m_Material, getTextureFromWeather( weatherMat, WeatherType ), "_Tex2" );
				}
			}
		
			// Change Material Colors For Blending
			foreach ( WeatherMaterialColor weatherMatColor in m_WeatherMaterialColors )
			{
				if ( weatherMatColor.m_Material != null )
				{
					// The colour is set to the target straight away, and Update then lerps it from
					// the previous colour on each frame of the blend.
					weatherMatColor.m_Material.color = getColorFromWeather( weatherMatColor, WeatherType );
				}
			}
		
			// Reset Blending Value To Start Blend
			m_BlendIsActive = true;
			m_Timer = 0;
			m_BlendTime = time;
		
			// Set Target Shader Blend
			m_TargetValue = 1;
			m_StartValue = 0;
		
			// Change Shader Complexity because it's not simple anymore
			ChangeShaderComplexity( e_ShaderComplexity.Complex );
		}
	}
	
	// Instant Transition
	public void ChangeWeather_InstantMaterials( e_WeatherTypes WeatherType )
	{	
		// Change Material Textures
		foreach ( WeatherMaterial weatherMat in m_WeatherMaterialsInstant )
		{
			if ( weatherMat.m_Material != null )
			{
				// Change Material Textures For Blending
				weatherMat.m_Material.mainTexture = getTextureFromWeather( weatherMat, WeatherType );
			}
		}
	}
	
	// Provide a lighter shader when blending is over to save on performance
	private void ChangeShaderComplexity( e_ShaderComplexity complexity )
	{
		foreach ( WeatherMaterial weatherMat in m_WeatherMaterials )
		{
			bool parallax;	
			
			// Parallax materials are picked out by a "(p)" prefix on the shader name. Every shader
			// name has to be at least three characters long, or Substring throws.
			if ( weatherMat.m_Material.shader.name.Substring ( 0 , 3 ) == "(p)" )
			{
				parallax = true;
			}
			else
			{
				parallax = false;
			}
			
			if ( complexity == e_ShaderComplexity.Simple )
			{
				weatherMat.m_Material.shader = ( parallax == true ) ? ShaderSimpleAlphaP : ShaderSimpleAlpha;
			}
			else
			{
				weatherMat.m_Material.shader = ( parallax == true ) ? ShaderTextureBlenderAlphaP : ShaderTextureBlenderAlpha;
			}
		}
	}
	
	// Turn On/Off Particle Emitters
	private void SetParticleEmit( e_WeatherTypes WeatherType )
	{
		for( int i = 0 ; i < 4 ; ++i )
		{
			// Every emitter is switched off before the target is chosen, so at most one weather
			// emits at any time.
			if ( m_FxParticleEmitters[i].emit )
			{
				m_FxParticleEmitters[i].emit = false;
			}
		}
		
		// Low Tier Devices do not display particles
		if ( highDetail )
		{
			m_FxParticleEmitters[(int)WeatherType].emit = true;
		}
		// The target material is reset to opaque white even on low-tier devices. This undoes an
		// earlier fade-out if this weather returns before its fade ends.
		m_FxParticleMaterials[(int)WeatherType].color = Color.white;
	}
	
	// Change To Weather Mesh Material Desired
	private string getTextSlotFromBlendValue( float blendValue )
	{
		// Only the exact ends of the blend are accepted. Anything in between logs an error and
		// falls back to the first slot.
		if ( blendValue == 0 )
		{
			return "_Tex1";
		}
		else if ( blendValue == 1 )
		{
			return "_Tex2";
		}
		else
		{
			Debug.LogError("WeatherManager : Wrong Blend Value for Texture Swapping");
			return "_Tex1";
		}
	}
	
	private Texture getTextureFromWeather( WeatherMaterial WeatherMat, e_WeatherTypes WeatherType )
	{
		foreach ( WeatherTexture weatherTex in WeatherMat.m_WeatherTextures )
		{
			// A texture entry whose material has no main texture is skipped, even when its weather
			// type matches.
			if ( weatherTex.m_Material.mainTexture != null && weatherTex.m_WeatherType == WeatherType )
			{
				return weatherTex.m_Material.mainTexture;
			}
		}
		
		// If we can't find the texture, return default texture
		Debug.LogError("WeatherManager : Could not find texture corresponding to weathertype:" + WeatherType + " in weatherMaterial : " + WeatherMat);
		// The fallback is the first entry's texture, so m_WeatherTextures must not be empty.
		return WeatherMat.m_WeatherTextures[0].m_Material.mainTexture;
	}
	
	private Color getColorFromWeather( WeatherMaterialColor weatherMaterialColor , e_WeatherTypes weatherType )
	{
		foreach ( WeatherColor weatherColor in weatherMaterialColor.m_WeatherColors )
		{
			if ( weatherColor.m_WeatherType == weatherType )
			{
				return weatherColor.m_Color;
			}
		}
		
		// If we can't find the weathermaterial color , return default color
		Debug.LogError("WeatherManager : Could not find color corresponding to weathertype:" + weatherType + " in weatherMaterialColor : " + weatherMaterialColor);
		// White is the neutral colour when no entry matches, so the material is left untinted
		// rather than failing.
		return Color.white;
	}
	
	// Set Material Texture
	private void SetTexture ( Material Mat, Texture Tex, string TexSlot )
	{
		Mat.SetTexture( TexSlot, Tex );
	}	
}

[System.Serializable]
public class WeatherMaterial
{
	public Material m_Material;
	public WeatherTexture[] m_WeatherTextures;
}

[System.Serializable]
public class WeatherTexture
{
	public e_WeatherTypes m_WeatherType;
	public Material m_Material;
}

[System.Serializable]
public class WeatherMaterialColor
{
	public Material m_Material;
	public WeatherColor[] m_WeatherColors;
}

[System.Serializable]
public class WeatherColor
{
	public e_WeatherTypes m_WeatherType;
	public Color m_Color;
}

[System.Serializable]
public class WeatherFX
{
	public e_WeatherTypes m_WeatherType;
	public GameObject m_FX;
}
