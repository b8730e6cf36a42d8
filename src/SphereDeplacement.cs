/*
 * Moves an object forward along its own facing at speed units per second and gives it a random
 * heading when it hits Rebound or Rebound2 objects.
 */
using UnityEngine;
public class SphereDeplacement : MonoBehaviour
{
    private Vector3 movedirection;
    private float angle;
    public float speed = 5f;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        movedirection = Vector3.forward * speed * Time.deltaTime;
        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, angle, 0), 1f);
        transform.Translate(movedirection);
    }
    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Rebound")
        {
            // The int overload excludes the maximum, so Rebound picks a whole angle from 0 to 179
            // and Rebound2 from 180 to 359.
            angle = Random.Range(0, 180);
        }
        else if (collision.gameObject.tag == "Rebound2")
        {
            angle = Random.Range(180, 360);
        }
    }

}
