using UnityEngine;

/// <summary>
/// Static state shared across scenes; statics survive scene loads, so nbdeath carries over until a
/// retry resets it.
/// </summary>
public class Global : MonoBehaviour
{
    public static bool alive = true;
    public static bool movePossible = true;

    public static bool down;
    public static int nbdeath;
    public static bool textGameOver;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
