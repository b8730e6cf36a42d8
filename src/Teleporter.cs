/*
 * Fills static world positions for five teleporter pairs in Start. TestDeplacement reads them when
 * the player touches an object named T1 through T5bis and sends Cyborg to the other end of the
 * pair.
 */
using UnityEngine;

public class Teleporter : MonoBehaviour
{
    public GameObject T1;
    public GameObject T1bis;
    public GameObject T2;
    public GameObject T2bis;
    public GameObject T3;
    public GameObject T3bis;
    public GameObject T4;
    public GameObject T4bis;
    public GameObject T5;
    public GameObject T5bis;


    /// <summary>
    /// Static, so the values are shared by all instances and stay zero vectors until some
    /// Teleporter's Start has run.
    /// </summary>
    public static Vector3 T1pos, T1bispos, T2pos, T2bispos, T3pos, T3bispos, T4pos, T4bispos, T5pos, T5bispos;
    // Start is called before the first frame update
    void Start()
    {
        T1pos = new Vector3(20, 29, 744);
        T1bispos = new Vector3(11, 29, 753);
        T2pos = new Vector3(11, 29, 758);
        T2bispos = new Vector3(25.5f, 29, 774);
        T3pos = new Vector3(21.8f, 29, 758);
        T3bispos = new Vector3(13, 29, 775);
        T4pos = new Vector3(14.7f, 29, 766);
        T4bispos = new Vector3(25.5f, 29, 769.5f);
        T5pos = new Vector3(11, 29, 783);
        T5bispos = new Vector3(22, 29f, 787.5f);
    }

    // Update is called once per frame
    void Update()
    {

    }



}
