/*
 * A combustible room fire that starts every element in its fire table together, reports start and
 * extinguish through events, and tints newer flame particles toward an extinguish colour while
 * water touches it. The water collision handlers are subscribed in the constructor and removed
 * when extinguished, after which the object is destroyed five seconds later. Extinguish speed is
 * derived from the summed size the elements report when started.
 */
using UnityEngine;



public class RoomFire : CombustibleObject 
{
	public delegate void RoomFireHandler();
	public event RoomFireHandler OnStartFire;
	public event RoomFireHandler OnExtinguished;
	
	private float waterHitStartTime;
	private bool modifyParticlesColor;
	[SerializeField]
	private Color extinguishColor;
	[SerializeField]
	private float speedToBlack = 2; 
	[SerializeField]
	private float minLifePercentageToBlackThreshold = 0.6f;
	

	public RoomFire(){
		OnWaterInteractiveCollisionStart += new CombustibleObject.CombustibleObjectHandler(OnWaterInteractiveCollisionStartHandler);
        OnWaterInteractiveCollisionEnd += new CombustibleObject.CombustibleObjectHandler(OnWaterInteractiveCollisionEndHandler);
	}
    
    void OnWaterInteractiveCollisionStartHandler()
    {
        // Records when water first hits so the colour fade is timed from that moment; the check
        // below keeps the hit sound from stacking.
        waterHitStartTime = Time.time;
        modifyParticlesColor = true;

        if (!SoundManager.IsPlaying("DPFF_SFX_WaterHitFire", "Sounds_FF3D"))
        {
            SoundManager.Play("DPFF_SFX_WaterHitFire", "Sounds_FF3D", -1.0f, -1.0f, -1.0f, 0f, transform);
        }
    }

    void OnWaterInteractiveCollisionEndHandler()
    {
        modifyParticlesColor = false;
    }

    /// <summary>
    /// 修改每个粒子发射器的默认颜色
    /// dstColor 目标颜色
    /// </summary>
    /// <param name='dstColor'>
    /// Dst color.
    /// </param>
    void ChangeParticlesColor(Color dstColor)
    {
        foreach (FireElement f in fireTable)
        {
            if (f is FFFire)
            {
                (f as FFFire).Fire.startColor = dstColor;
            }
        }
    }

	/// <summary>
    /// 修改每个粒子效果在生存期进入时间边界时的颜色（变黑色）
    /// </summary>
    void ModifyParticlesColor()
    {
        float dt = Time.time - waterHitStartTime;
        foreach (FireElement f in fireTable)
        {
            if (f is FFFire)
            {
                ParticleSystem particles = (f as FFFire).Fire;
                ParticleSystem.Particle[] ps = new ParticleSystem.Particle[particles.particleCount];
                particles.GetParticles(ps);
                for (int j = 0; j < ps.Length; j++)
                {
                    // Remaining lifetime over start lifetime: only particles at or above the
                    // threshold fraction, the newer ones, are tinted.
                    float percent = ps[j].lifetime / ps[j].startLifetime;
                    if (percent >= minLifePercentageToBlackThreshold)
                    {
                        // Lerp clamps its factor, so with speedToBlack 2 the colour is fully
                        // extinguishColor 0.5 s after the hit.
                        Color currentColor = Color.Lerp(Color.white, extinguishColor, dt * speedToBlack);
                        ps[j].color = currentColor;
                    }
                }
                // Writing the edited array back is what applies the colours; editing the copy
                // alone changes nothing.
                particles.SetParticles(ps, particles.particleCount);
            }
        }
    }
		
    public override void StartFire(float fireValue, bool pause = false)
    {
        this.fireValue = fireValue;
        EnableCollider();
        burning = true;
        float size = 0;
        foreach (FireElement f in fireTable)
        {
            // The value is set before each element starts so that StartFire sizes it at that
            // level.
            f.FireValue = fireValue;
            size += f.StartFire();
        }
		
        // Larger fires extinguish more slowly: e.g. a speed of 1 over a total size of 4 gives
        // 0.25, which is then clamped to 0.2–0.5.
        extinguishSpeed /= size;
        extinguishSpeed = Mathf.Clamp(extinguishSpeed, 0.2f, 0.5f);
		
        // The start event is still raised when the fire starts paused.
        if (pause)
        {
            PauseFire();
        }
        
        if (OnStartFire != null)
        {
           OnStartFire();
        }
    }

    public void PauseFire()
    {
        if (Burning)
        {
            foreach (FireElement f in fireTable)
            {
                f.Pause();
            }
        }
    }

    public void ResumeFire()
    {
        if (Burning)
        {
            foreach (FireElement f in fireTable)
            {
                f.Resume();
            }
        }
    }

    protected override void Extinguished()
    {
        base.Extinguished();
        if (OnExtinguished != null)
		{
            SoundManager.PlayOneShot("DPFF_SFX_FireExtinguish", "Sounds_FF3D", -1.0f, -1.0f, -1.0f, 0f, transform);
			OnExtinguished();
		}
        // Unsubscribing means water contact during the five seconds before removal no longer
        // starts the recolouring or the hit sound.
        OnWaterInteractiveCollisionStart -= new CombustibleObject.CombustibleObjectHandler(OnWaterInteractiveCollisionStartHandler);
        OnWaterInteractiveCollisionEnd -= new CombustibleObject.CombustibleObjectHandler(OnWaterInteractiveCollisionEndHandler); 
        Invoke("DestroyObject", 5);
    }

    protected override void Update()
    {
        base.Update();
        if (modifyParticlesColor)
        {
            ModifyParticlesColor();
        }
    }
  
    void DestroyObject()
    {
        GameObject.Destroy(this.gameObject);
    }
}
