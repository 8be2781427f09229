/*
 * Moves a stalk up as its growth value rises, and shows a particle effect and extra geometry once
 * growth is near full. The Growth property does all the work on every set, so any code that
 * changes growth updates the visuals at once. Awake hides the full-growth visuals first, and Start
 * then resets growth to zero.
 */
using UnityEngine;

public class Bamboo : MonoBehaviour {
    public GameObject StalkBase = null;
    public ParticleSystem FullGrowthEffect = null;
    public GameObject FullGrowthGeo = null;

    private const float yOffsetAtZero = -0.4f;
    private const float yOffsetAtFull = 0.4f;

    private float _growth = 0.0f;

    public bool Activate = false;
    public float HarvestableTime = 0.0f;

    void Awake() {
        FullGrowthEffect.Stop();
        FullGrowthGeo.SetActive(false);
    }

    // Use this for initialization
    public void Start () {
        Growth = 0.0f;
	}

    public float Growth {
        get { return _growth; }
        set
        {
            _growth = value;
            
            // Trunk Height based on growth
            Vector3 v = StalkBase.transform.localPosition;
            // Growth maps linearly onto height: 0 gives -0.4, 0.5 gives 0.0 and 1 gives 0.4.
            // Values outside 0..1 are not clamped here.
            v.y = yOffsetAtZero + (0.8f*_growth);
            StalkBase.transform.localPosition = v;

            // Extra effects based on growth
            if (_growth > 0.99f)
            {
                // The isPlaying check keeps repeated sets above 0.99 from restarting the effect
                // every time.
                if (!FullGrowthEffect.isPlaying)
                {
                    FullGrowthEffect.Play();
                    FullGrowthGeo.SetActive(true);
                }
                     
            }
            else
            {
                if (FullGrowthEffect.isPlaying)
                {
                    // StopEmittingAndClear also removes particles already in flight, so the stalk
                    // looks plain at once after a reset.
                    FullGrowthEffect.Stop(true,ParticleSystemStopBehavior.StopEmittingAndClear);
                    FullGrowthGeo.SetActive(false);
                }                    
            }
        }
    }
}
