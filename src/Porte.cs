using UnityEngine;

/// <summary>
/// Marker component; collision code looks it up to identify door objects.
/// </summary>
public class Porte : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
