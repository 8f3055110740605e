/*
 * Loads the game scenes additively one after another in a coroutine while stepping through three
 * splash images, each shown for at least m_Time seconds. Update advances the splash stage in
 * m_SplashScreenNumber. The last stage shows an animated loading label and stays until the
 * coroutine has moved m_LevelIndex past every scene; then the object hands over to the main menu
 * and disables itself. The frame rate is held low during loading and restored at the end.
 */
using UnityEngine;
using System.Collections;

public class BackgroundLoading : MonoBehaviour
{
    private string[] m_Levels = {"Background", "StaticAssets",
                                "GUI InGame", "MenuStore", "Achievement",
                                "Menu", "Level ArcadePacman"};

    private int m_LevelIndex = 0;

    /// <summary>
    /// Splash stage: 0, 1 or 2, advanced only in Update.
    /// </summary>
    int m_SplashScreenNumber = 0;

    public float m_Time = 0.0f;
    public GameObject m_SplashImage00 = null;
    public GameObject m_SplashImage01 = null;
    public GameObject m_SplashImage02 = null;
    public SpriteText m_LoadingSprite = null;

    string m_LoadingString;
    float m_StringTimer = 0.0f;

    float m_Timer = 0.0f;

    bool m_Done = false;

    IEnumerator Loading()
    {
        // m_LevelIndex rises only after a scene finishes loading, so Update can test it for
        // completion.
        while (m_LevelIndex < m_Levels.Length)
        {
            string level = m_Levels[m_LevelIndex];
            float startLoadTime = Time.time;
            AsyncOperation async = Application.LoadLevelAdditiveAsync(level);
            yield return async;
            Debug.Log("Level "+level+" loaded in " + (Time.time - startLoadTime) + " s");
            ++m_LevelIndex;
        }
    }



	void Start()
	{
        // Kept low while loading; set back to -1, the platform default, once loading is done.
        Application.targetFrameRate = 5;

        m_LevelIndex = 0;
	    Application.backgroundLoadingPriority = ThreadPriority.BelowNormal;
        StartCoroutine(Loading());
        m_Timer = 0.0f;

        if (m_SplashScreenNumber == 0)
        {
            m_SplashImage01.SetActiveRecursively(false);
            m_SplashImage02.SetActiveRecursively(false);
        }


        //---------------------------------------------------------------------//
        // Init loading string information
        m_LoadingString = Localisation.GetInstance().GetStringFromName("Loading");

        m_LoadingSprite.Text = m_LoadingString;

        m_LoadingSprite.gameObject.SetActiveRecursively(false);

        IABAndroid.init(Localisation.GetInstance().m_BuildInformationPrefab.m_StoreKey);
	}

    void Update()
    {
		if (m_Done)
			return;

		float deltaTime = Time.deltaTime;
        m_Timer += deltaTime;

        //update text animation if needed
			if (m_SplashScreenNumber == 2)
			{
				// Adding 0.5 before truncating rounds the timer, and modulo 4 cycles 0 to 3 dots.
				// The timer runs at twice real time, so the count changes every half second.
				// Example: timer 0.4 gives (int)0.9 = 0 dots, 0.6 gives (int)1.1 = 1 dot; the text
				// is rebuilt only when the count changes.
				int oldLoadingDots = (int)(0.5f + m_StringTimer) % 4;
				m_StringTimer += 2.0f * deltaTime;
				int newLoadingDots = (int)(0.5f + m_StringTimer) % 4;

				if (oldLoadingDots != newLoadingDots)
				{
					string upDot = string.Empty;
					for (int i = 0; i < newLoadingDots; i++)
					{
						upDot += ".";
					}
					m_LoadingSprite.Text = m_LoadingString + upDot;
				}
			}
	
        //-----------------------------------------------------------------------//

        if ( m_Timer > m_Time )
        {

            // The final stage outlasts m_Time until the last scene has loaded, since m_Timer keeps
            // growing and this is tested again every frame.
            if (m_SplashScreenNumber == 2 && m_LevelIndex == m_Levels.Length)
            {
                StopAllCoroutines();

                ButtonPointers.GetInstance().GetMenuStore().DisplayMenu(false, false);
                
                // The splash texture is released before its object is destroyed.
                Resources.UnloadAsset( m_SplashImage02.renderer.material.mainTexture );
                GameObject.Destroy( m_SplashImage02 );
                
                LevelRoot.GetInstance().ChangeState(e_GameState.eGS_MainMenu);
                m_LoadingSprite.gameObject.SetActiveRecursively(false);

                m_Done = true;
                
                this.gameObject.SetActiveRecursively(false);
                Application.targetFrameRate = -1;
            }

            if (m_SplashScreenNumber == 1)
            {
                m_SplashScreenNumber++;
                m_SplashImage01.SetActiveRecursively(false);
                m_SplashImage02.SetActiveRecursively(true);

                // Enlarges the splash for views taller than size 18; e.g. an orthographic size of
                // 24 gives a scale of 24/18 ≈ 1.33.
                if (Camera.mainCamera.orthographicSize > 18.0f)
                {
                    float ratio = Camera.mainCamera.orthographicSize / 18.0f;
                    m_SplashImage02.transform.localScale = Vector3.one * ratio;
                }

                m_LoadingSprite.gameObject.SetActiveRecursively(true);
                m_Timer = 0.0f;
            }
            if (m_SplashScreenNumber == 0)
            {
                m_SplashImage00.SetActiveRecursively(false);
                m_SplashImage01.SetActiveRecursively(true);
                m_Timer = 0.0f;
                m_SplashScreenNumber++;
            }
        }
    }
}
