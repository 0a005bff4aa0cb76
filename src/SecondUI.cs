using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Empty placeholder with no behaviour.
/// </summary>
public class SecondUI : MonoBehaviour {



	// Use this for initialization
	void Start () {
		
	}


    // Update is called once per frame
    void Update () {



    }
}
