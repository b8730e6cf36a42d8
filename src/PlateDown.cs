/*
 * Sinks a platform each time Fall is called. Once it is more than 5 units below its start height,
 * it spawns spawnee at the saved start position and rotation and destroys itself.
 */
using UnityEngine;

public class PlateDown : MonoBehaviour
{
    bool down;
    
    int direction;
    float PosStart;
    Vector3 spawnPos;
    public GameObject spawnee;
    public Quaternion spawnRot;
    
    // Start is called before the first frame update
    void Start()
    {
        PosStart = transform.position.y;
        spawnPos = transform.position;
        spawnRot = transform.rotation;
    }

    // Update is called once per frame
    void Update()
    {
       
    }

    public void Fall()
    {
        direction = -1;
        // Each call lowers it by one frame's deltaTime, about 1 unit per second of steady contact.
        transform.position += new Vector3(0, direction * Time.deltaTime, 0);
        if (transform.position.y < PosStart - 5)
        {
            Instantiate(spawnee, spawnPos, spawnRot);
            Destroy(gameObject);
            Destroy(GetComponent<BoxCollider>());
            down = false;
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        down = true;
     }
}
