using UnityEngine;

/// <summary>
/// Has no behaviour yet; attaching it changes nothing in play.
/// </summary>
public class DestroyFruits : MonoBehaviour {




		// Use this for initialization
		void Start () {
		
		}
		
		// Update is called once per frame
		void Update () {
		
		}


}
