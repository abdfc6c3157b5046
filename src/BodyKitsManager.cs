using UnityEngine;

/// <summary>
/// Behaviour to hold body kit logic; it currently does nothing.
/// </summary>
public class BodyKitsManager : MonoBehaviour {


    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


    
}
