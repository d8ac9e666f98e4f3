/*
 * Measures the render frame rate in Update and the fixed-step rate in FixedUpdate, and exposes
 * both through read-only properties.
 */
using UnityEngine;

public class FPSComponent : MonoBehaviour {

    float m_Accumulated = 0.0f;
    int m_Frames = 0;
    float m_Fps = 0.0f;

    float m_FixAccumulated= 0.0f;
    int m_FixFrames = 0;
    float m_FixFps = 0.0f;

    public float GetFps
    {
        get
        {
            return m_Fps;
        }        
    }

    public float GetFixedFps
    {
        get
        {
            return m_FixFps;
        }        
    }

    void Update()
    {
        CalculateFps();
    }

    void FixedUpdate()
    {
        CalculateFixedFps();
    }

    void CalculateFps()
    {
        // Dividing by unscaled deltaTime gives frames per real second, paused or not: 0.02 gives
        // 50.
        m_Accumulated += 1.0f/ Time.unscaledDeltaTime;
        ++m_Frames;

        // The accumulators are cleared right after each calculation, so m_Fps holds only the
        // latest frame's value.
        m_Fps = m_Accumulated / m_Frames;

        m_Accumulated = 0.0f;
        m_Frames = 0;
    }

    void CalculateFixedFps()
    {
        // With timeScale 1 and fixedDeltaTime 0.02 this gives 50 steps per second; timeScale 0.5
        // gives 25.
        m_FixAccumulated += Time.timeScale/ Time.fixedDeltaTime;
        ++m_FixFrames;

        m_FixFps = m_FixAccumulated / m_FixFrames;

        m_FixAccumulated =0.0f;
        m_FixFrames = 0;
    }


}
