using UnityEngine;

/// <summary>
/// The Start and Update methods are empty.
/// </summary>
public class QueshSpawner : MonoBehaviour
{
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
