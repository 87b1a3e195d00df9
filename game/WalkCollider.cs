/*
 * Spawns the assigned particle prefab just below this object whenever it touches a water-tagged
 * trigger, and removes the spawned copy after 1.5 seconds.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class WalkCollider : MonoBehaviour
{
	public GameObject waterWalkParticles;

	public virtual void OnTriggerEnter(Collider other)
	{
		// If no prefab is assigned, nothing is spawned.
		if (other.tag == "water" && waterWalkParticles)
		{
			GameObject g = (GameObject)Instantiate(waterWalkParticles, new Vector3(gameObject.transform.position.x, gameObject.transform.position.y - 0.6F, gameObject.transform.position.z), gameObject.transform.rotation);
			Destroy(g, 1.5F);
		}
	}
}
