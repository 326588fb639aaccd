/*
 * Each frame stretches the attached LineRenderer between two points, taken from tstart and tend
 * when set, and about every 0.07 seconds swaps its material texture to the next entry in t.
 */
using UnityEngine;

public class lightingchain : MonoBehaviour
{
		public Vector3 start;
		public Vector3 end;
		
		public Transform tstart;
		public Transform tend;
		
		public Texture[] t = new Texture[5];
		private const int texnum = 5;
		private int ti;
		private float lastTime;
		
		private LineRenderer lr;
		
		void Start ()
		{
				lr = gameObject.GetComponent<LineRenderer> ();
		}
	
		void Update ()
		{
				if (lr) {
						if (tstart) {
								start = tstart.position;
						}
						if (tend) {
								end = tend.position;
						}
						lr.SetPosition (0, start);
						lr.SetPosition (1, end);
			
				}
				if (Time.time - lastTime > 0.07f){
						lastTime = Time.time;
						// ti runs 0,1,2,3,4 and resets at 5 before indexing, so the textures cycle
						// in that order.
						if (ti>=texnum){
								ti = 0;
						}
						
						lr.material.mainTexture = t[ti++];
						
				}
		}
}
