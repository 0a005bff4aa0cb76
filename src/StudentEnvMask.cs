using UnityEngine;

public class StudentEnvMask : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Start runs only once, so later re-enabling keeps it shown.
        gameObject.SetActive(false); // Default to inactive
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
