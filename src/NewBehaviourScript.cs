using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Every second, starting after two, steps the object one unit back and then forward, so it
/// alternates between two positions.
/// </summary>
public class NewBehaviourScript : MonoBehaviour
{
    Transform Plateforme;
    float deltaTime, delayRotation, changeRotation;
    bool etat = true;
    // Start is called before the first frame update
    void Start()
    {
        InvokeRepeating("MovePlateforme", 2, 1);
  
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void MovePlateforme()
    {

        if (etat)
        {
            // Translate works in local space, so the step follows the object's own rotation.
            transform.Translate(new Vector3(0, 0, -1));
            etat = false;
        }
        else
        {
            transform.Translate(new Vector3(0, 0, 1));
            etat = true;
        }
    }
}
