/*
 * Fetches the pooled yellow-bird death effect once in Start; Explode moves it to this object and
 * emits it.
 */
using UnityEngine;

public class YellowBird_FX : MonoBehaviour
{
    FxPool m_FxPool;
    FxRoot m_Fx_YellowBirdDeath;

    public void Start()
    {
        m_FxPool = FxPool.GetInstance();
        m_Fx_YellowBirdDeath = m_FxPool.get_Fx_YellowBirdDeath();
    }

    public void Explode()
    {
        m_Fx_YellowBirdDeath.transform.position = transform.position;
        m_Fx_YellowBirdDeath.Emit();
    }
}
