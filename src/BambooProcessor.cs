/*
 * Each physics step, grows every bamboo in the scene and handles click-driven growth and
 * harvesting through each stalk's Activate flag. A click on a growing stalk adds a burst of
 * growth. A click on a grown stalk harvests it once its harvest delay has passed. Harvests grant
 * bamboo to the PlayerState on this object and sometimes a seed.
 */
using System;
using UnityEngine;

public class BambooProcessor : MonoBehaviour
{
    /// <summary>
    /// Without clicks a stalk goes from 0 to full in 20 seconds.
    /// </summary>
    private const float GrowthPercentagePerSecond = 1.0f/20.0f;
    private const float GrowthPerClick = 0.2f;
    private const float HarvestDelay = 0.2f;

    public AudioSource[] growClips = null;
    public AudioSource[] harvestClip = null;

    private int NumberOfHarvests = 0;

    void FixedUpdate()
    {
        // Any bamboo needs to be updated
        foreach (Bamboo b in GameObject.FindObjectsOfType<Bamboo>())
        {
            if (b.Growth < 1.0f)
            {
                // Not fully grown, needs to have growth applied
                float thisFrameGrowth = Time.fixedDeltaTime * GrowthPercentagePerSecond;
                if (b.Activate)
                {
                    // The flag is consumed here, so a click that completes growth cannot also
                    // harvest in the same step.
                    thisFrameGrowth += GrowthPerClick;
                    b.Activate = false;
                    // Random.Range with ints excludes the upper bound, so any clip can be picked;
                    // the array must not be empty.
                    this.growClips[UnityEngine.Random.Range(0, growClips.Length)].Play();
                }
                b.Growth += thisFrameGrowth;
                if (b.Growth >= 1.0f)
                {
                    b.Growth = 1.0f;
                    // Clicks that land within 0.2 s after full growth are consumed below without
                    // harvesting.
                    b.HarvestableTime = Time.time + HarvestDelay;
                }
            }
            else
            {
                // Fully grown, will need to harvest
                if (b.Activate)
                {
                    b.Activate = false;
                    if (Time.time > b.HarvestableTime)
                    {
                        // Harvest it. Reset growth, inform the player
                        b.Growth = 0.0f;
                        NumberOfHarvests++;
                        this.GetComponent<PlayerState>().GrantItem(b.gameObject, ItemType.BAMBOO,1);
                        this.harvestClip[UnityEngine.Random.Range(0, harvestClip.Length)].Play();
                        // Free bamboo seed on the second and eighth harvest, and occasionally after the third
                        if (NumberOfHarvests > 3 && UnityEngine.Random.value < 0.1f || NumberOfHarvests == 2 || NumberOfHarvests == 8) {
                            this.GetComponent<PlayerState>().GrantItem(b.gameObject, ItemType.BAMBOO_SEED, 1);
                        }
                    }                    
                }
            }
        }
    }
}
