using UnityEngine;

/// <summary>
/// Bobs vertically between Offset.x and Offset.y world heights, one unit per second.
/// </summary>
public class MovePlate : MonoBehaviour
{
    float deltaTime;
    bool etat = true;
    public Vector2 Offset = new Vector2(22f, 24f);
    private int direction = 1;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 pos = transform.position;

        // Outside the range it keeps turning back, so a start height outside the range still
        // converges back into it.
        if (pos.y < Offset.x) 
            direction = 1;
        else if (transform.position.y > Offset.y) 
            direction = -1;

        transform.position += new Vector3(0, direction * Time.deltaTime, 0);
    }
}
