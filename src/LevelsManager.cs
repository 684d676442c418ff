using UnityEngine;

/// <summary>
/// This component has no behaviour and does nothing when attached.
/// </summary>
public class LevelsManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
        
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
