using UnityEngine;

/// <summary>
/// Slides sideways one unit either side of its starting x, at one unit per second.
/// </summary>
public class MovePlate2 : MonoBehaviour
{
    float deltaTime;
    bool etat = true;
    public Vector2 Offset;
    private int direction = 1;

    // Start is called before the first frame update
    void Start()
    {
        // Overwrites any inspector value, so the range always comes from the spawn position.
        Offset = new Vector2(transform.position.x - 1f, transform.position.x + 1f);
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 pos = transform.position;
        if (pos.x < Offset.x)
            direction = 1;
        else if (transform.position.x > Offset.y)
            direction = -1;

        transform.position += new Vector3(direction * Time.deltaTime, 0, 0);

    }
}
