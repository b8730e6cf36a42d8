using UnityEngine;

/// <summary>
/// The static trap flag is shared across all instances; its instance serves as a component type for
/// lookups.
/// </summary>
public class TrapPlate : MonoBehaviour
{
    public static bool trap;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
