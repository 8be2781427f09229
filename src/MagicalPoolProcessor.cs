/*
 * Makes magical pools speed up nearby bamboo. Every 2/9 second each pool picks one random cell of
 * the 3x3 square around it, its own cell included. If that cell's surface is bamboo below full
 * growth, it adds 0.1 growth and spawns a five-second effect above it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MagicalPoolProcessor : MonoBehaviour {

	const float GrowthPercentagePerUpdate = 0.1f;
	const float UpdateRatePerPool = 2f/9f;

	public GameObject GrowthFX = null;

	void Update() {
		IEnumerable<MagicalPool> pools = FindObjectsOfType<MagicalPool>();
		foreach(MagicalPool m in pools) {
			m.TimeToNextUpdate -= Time.deltaTime;
			if(m.TimeToNextUpdate < 0) { 
				m.TimeToNextUpdate = UpdateRatePerPool;

				// With ints Random.Range excludes the upper bound, so each offset is -1, 0 or 1.
				int offsetX = Random.Range(-1, 2);
				int offsetZ = Random.Range(-1, 2);

				LogicalPosition lp = m.GetComponent<WorldBlock>().logicalPosition;
				lp.x += offsetX;
				lp.z += offsetZ;

				WorldBlock o = WorldState.GetInstance().SurfaceAt(lp);
				if(o != null) {
					Bamboo b = o.GetComponent<Bamboo>();
					if(b != null) {
						if(b.Growth < 1f){
							b.Growth += GrowthPercentagePerUpdate;
							GameObject go = Instantiate(GrowthFX, b.gameObject.transform.position, Quaternion.identity);
							go.transform.position += new Vector3(0, 1, 0);
							DestroyObject(go, 5f);
						}
					}
				}

			}
		}
	}
}
