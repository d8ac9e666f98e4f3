/*
 * Turns the count of burning room fires into a ceiling smoke level, eased each frame, and blends
 * the wall and floor materials toward burnt while any smoke is wanted. Initialize spawns the
 * smoke; AddFire subscribes to a fire's start and extinguish events, which adjust the count.
 */
using UnityEngine;

public class RoomGeneralEffectController : MonoBehaviour 
{
    [SerializeField]
    private CeilingSmoke smokePrefab;
    private CeilingSmoke smoke;
    private float smokeValue;
    private int fireCount;
    private float currentSmokeValue;
    private Material wallMaterial;
    private Material floorMaterial;
    private float burnValue;
	
	public RoomGeneralEffectController(){
		
	}

    public void Initialize( Material wallMaterial, Material floorMaterial)
    {
        this.wallMaterial = wallMaterial;
        this.floorMaterial = floorMaterial;
        smoke = Instantiate(smokePrefab);
        smoke.transform.parent = transform;
        smoke.transform.localPosition = Vector3.zero;
        smoke.transform.localRotation = Quaternion.identity;
        smoke.Initialize();
    }

    public void AddFire(RoomFire fire)
    {
        fire.OnExtinguished += RemoveFire;
        fire.OnStartFire += AddFireCount;
    }

    void AddFireCount()
    {
        fireCount++;
        UpdateSmokeValue();
    }

    void RemoveFire()
    {
        fireCount--;
        UpdateSmokeValue();
    }

    void UpdateSmokeValue()
    {
        // The first fire adds no smoke; two give 0.05, and 21 or more give the full 1.
        smokeValue = (fireCount - 1)/20f;
        smokeValue = Mathf.Clamp01(smokeValue);
				
    }
	
	void Update()
    {
        if (currentSmokeValue != smokeValue)
        {
            // Eases at 0.2 per second, so a change across the full range takes five seconds.
            currentSmokeValue = Mathf.MoveTowards(currentSmokeValue, smokeValue, 0.2f * Time.deltaTime);
            smoke.UpdateSmoke(currentSmokeValue);
        }
        if (smokeValue > 0 && burnValue <= 1)
        {
            // Burn grows over about 20 seconds and never decreases; the <= 1 check can leave it
            // one step above 1.
            burnValue += Time.deltaTime / 20;
            if (wallMaterial != null)
            {
                wallMaterial.SetFloat("_Blend", burnValue);
            }
            if (floorMaterial != null)
            {
                floorMaterial.SetFloat("_Blend", burnValue);
            }
        }
	}
}
