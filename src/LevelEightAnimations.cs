using com.ootii.Cameras;
using RootMotion.FinalIK;
using UnityEngine;

/// <summary>
/// This has no behavior; both lifecycle methods are empty.
/// </summary>
public class LevelEightAnimations : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
