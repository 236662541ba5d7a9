/*
 * When an object named exactly "Bee" and tagged neither Leaf nor Bullet touches this one, by
 * trigger or by collision, sets cagehit, stops the bee and makes it fall while playing its
 * down-fly animation.
 */
using UnityEngine;

public class DetectCollision : MonoBehaviour {

		/// <summary>
		/// Set to true on a bee hit and never cleared here.
		/// </summary>
		public bool  cagehit ;

		public bool scnd;


		/// <summary>
		/// Awake overwrites this, so Instance returns whichever instance woke last.
		/// </summary>
		public static DetectCollision dt_ins;
		
		public static DetectCollision Instance {
			
			get{ return dt_ins; }
		}
		
		
		void Awake(){
			dt_ins = this;
		}

		void Start () {
		
		}
		
		// Update is called once per frame
		void Update () {
		
		}

		void OnTriggerEnter2D(Collider2D other){

				// The name must match exactly, case included, and the tag test excludes leaves and
				// bullets.
				if (other.gameObject.name.Equals ("Bee") && other.gameObject.tag != "Leaf" && other.gameObject.tag !="Bullet") {

						cagehit = true;
						other.GetComponent<Rigidbody2D> ().velocity = new Vector2 (0f, 0f);
			
						other.GetComponent<Animator>().Play("newdownfly");
						// A scale of 3.5 pulls the halted bee down faster than a scale of 1 would.
						other.GetComponent<Rigidbody2D>().gravityScale = 3.5f;
			
				}
		}

		void OnCollisionEnter2D(Collision2D other){
			
			if (other.gameObject.name.Equals ("Bee") && other.gameObject.tag != "Leaf" && other.gameObject.tag !="Bullet") {
				
				cagehit = true;
				other.gameObject.GetComponent<Rigidbody2D> ().velocity = new Vector2 (0f, 0f);
				
				other.gameObject.GetComponent<Animator>().Play("newdownfly");
				other.gameObject.GetComponent<Rigidbody2D>().gravityScale = 3.5f;
				
			}
				}
}
