/*
 * Checks every half second whether the particle system, children included, has finished, then
 * deactivates or destroys its object. OnEnable restarts the check, so deactivated objects can be
 * reused.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour
{
	public bool OnlyDeactivate;

    void OnEnable()
    {
		StartCoroutine("CheckIfAlive");
	}
 
    IEnumerator CheckIfAlive ()
    {
		while(true) {
			yield return new WaitForSeconds(0.5f);
			if(!GetComponent<ParticleSystem>().IsAlive(true)) {
				if(OnlyDeactivate) {
					this.gameObject.SetActive(false);
				}
				else Destroy(this.gameObject);
				break;
			}
		}
	}
} 
