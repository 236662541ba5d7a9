/*
 * Each frame, hides the entry of Test.Instance.chainset at this object's id whenever the right or
 * left flag is set.
 */
using UnityEngine;

public class ChainDetector : MonoBehaviour {

		public int id;

		public bool right;
		public bool left;

		 int ri ;
		 int le ;


		/// <summary>
		/// Awake overwrites this, so with several instances it refers to whichever woke last.
		/// </summary>
		public static ChainDetector chain;


		public static ChainDetector Instance{

			get{ return chain; }
		}


		void Awake(){
			chain = this;
		}

		void Start () {
				ri = id;
				le = id;
		}
		
		// Update is called once per frame
		void Update () {

				if (right) {
						Test.Instance.chainset [ri].SetActive (false);
			
				}

				if (left) {
						Test.Instance.chainset [le].SetActive (false);
				}
		}

		void OnTriggerEnter2D(Collider2D other){

		}



}
