/*
 * Moves the player's CharacterController from keyboard input on grounded frames, with an inversion
 * mode that negates both axes, and applies accumulated gravity. Contacts drive shared Global
 * state: death zones, traps and trapped doors count a death, freeze movement and show the
 * game-over text until Space spawns a new Cyborg. The End object shows the victory panel, tagged
 * surfaces flip inversion and named teleporters relocate Cyborg. CameraController reads the same
 * Global fields.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TestDeplacement : MonoBehaviour
{
    private CharacterController controller;
    Vector3 moveDirection;
    float deltaTime;
    public int speed, speedRun, speedRotate;
    public float gravity;
    public float speedJump;
    bool jump;
    bool isFreeze;
    public Animation anim;
    bool isPaused;
    public GameObject Cyborg;
    bool win;
    bool inversion;
    public Text victory;
    bool test1 = true;
    

    // Start is called before the first frame update
    void Start()
    {
        controller = GetComponent("CharacterController") as CharacterController;
        // Global fields are static and keep their values when a player object is destroyed or a
        // scene reloads, so each instance turns them back on when it starts.
        Global.alive = true;
        Global.movePossible = true;
        
    }

    // Update is called once per frame
    void Update()
    {
        deltaTime = Time.deltaTime;
        // Input is read only on grounded frames; in the air moveDirection keeps its last
        // horizontal value, so a jump carries the walk or run speed.
        if (controller.isGrounded)
        {
            moveDirection.y = 0;
            if (!inversion)
            {
                if ((Input.GetKey(KeyCode.LeftShift) && Input.GetAxis("Vertical") > 0 && Global.movePossible) || (Input.GetKey(KeyCode.LeftControl) && Input.GetAxis("Vertical") > 0 && Global.movePossible))
                {
                    // The horizontal axis both strafes and turns: with Vertical 1, Horizontal 0.5
                    // and speedRun 10, the local step is (5, 0, 10) before TransformDirection puts
                    // it in world space.
                    moveDirection = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
                    moveDirection *= speedRun;
                    moveDirection = transform.TransformDirection(moveDirection);
                    transform.Rotate(new Vector3(0, Input.GetAxis("Horizontal") * deltaTime * speedRotate, 0));
                    anim.CrossFade("metarig|Run", 1f);
                    
                }
                else if (Input.GetAxis("Vertical") != 0 && Global.movePossible)
                {
                    moveDirection = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
                    moveDirection *= speed;
                    moveDirection = transform.TransformDirection(moveDirection);
                    transform.Rotate(new Vector3(0, Input.GetAxis("Horizontal") * deltaTime * speedRotate, 0));
                    anim.CrossFade("metarig|Walk", 1f);
                }
                else if (Input.GetAxis("Horizontal") != 0 && Input.GetAxis("Vertical") == 0 && Global.movePossible)
                {
                    moveDirection = new Vector3(0, 0, 0);
                    moveDirection = transform.TransformDirection(moveDirection);
                    transform.Rotate(new Vector3(0, Input.GetAxis("Horizontal") * deltaTime * speedRotate, 0));
                    anim.CrossFade("metarig|Idle");
                }
                else if (!Input.anyKey && Global.movePossible)
                {
                    moveDirection = new Vector3(0, 0, 0);
                    anim.CrossFade("metarig|Idle");
                }
                if (Input.GetKey(KeyCode.Space) && Global.movePossible)
                {
                    // Added after the horizontal branches, so a jump keeps their velocity; the
                    // same frame then subtracts gravity, leaving speedJump minus gravity times
                    // deltaTime.
                    moveDirection.y += speedJump;
                }
                // Once a death has frozen movement, this replaces any input; the step (0, 0, 1)
                // skips TransformDirection, so the body drifts 1 unit per second along world +Z.
                if (!Global.movePossible)
                {
                    moveDirection = new Vector3(0, 0, 1);
                    anim.Stop();
                }
            }
            else if (inversion) 
            {
                // Both axes are negated here: pulling back with Shift gives Vertical -1, so local
                // z becomes +speedRun and the character runs forward, and turning is mirrored.
                if ((Input.GetKey(KeyCode.LeftShift) && Input.GetAxis("Vertical") < 0 && Global.movePossible) || (Input.GetKey(KeyCode.LeftControl) && Input.GetAxis("Vertical") < 0 && Global.movePossible))
                {
                    moveDirection = new Vector3(-Input.GetAxis("Horizontal"), 0, -Input.GetAxis("Vertical"));
                    moveDirection *= speedRun;
                    moveDirection = transform.TransformDirection(moveDirection);
                    transform.Rotate(new Vector3(0, -Input.GetAxis("Horizontal") * deltaTime * speedRotate, 0));
                    anim.CrossFade("metarig|Run", 1f);

                }
                else if (Input.GetAxis("Vertical") != 0 && Global.movePossible)
                {
                    moveDirection = new Vector3(-Input.GetAxis("Horizontal"),0, -Input.GetAxis("Vertical"));
                    moveDirection *= speed;
                    moveDirection = transform.TransformDirection(moveDirection);
                    transform.Rotate(new Vector3(0, -Input.GetAxis("Horizontal") * deltaTime * speedRotate, 0));
                    anim.CrossFade("metarig|Walk", 1f);
                }
                else if (Input.GetAxis("Horizontal") != 0 && Input.GetAxis("Vertical") == 0 && Global.movePossible)
                {
                    moveDirection = new Vector3(0, 0, 0);
                    moveDirection = transform.TransformDirection(moveDirection);
                    transform.Rotate(new Vector3(0, -Input.GetAxis("Horizontal") * deltaTime * speedRotate, 0));
                    anim.CrossFade("metarig|Idle");
                }
                else if (!Input.anyKey && Global.movePossible)
                {
                    moveDirection = new Vector3(0, 0, 0);
                    anim.CrossFade("metarig|Idle");
                }
                if (Input.GetKey(KeyCode.Space) && Global.movePossible)
                {
                    moveDirection.y += speedJump;
                }
                if (!Global.movePossible)
                {
                    moveDirection = new Vector3(0, 0, 1);
                    anim.Stop();
                }
            }
        }
        // Gravity accumulates in moveDirection.y while in the air; it is reset on the ground.
        moveDirection.y -= gravity * deltaTime;
        // Move takes a displacement, not a velocity, so the accumulated speed is scaled by the
        // frame time here.
        controller.Move(moveDirection * deltaTime);
    }

    /// <summary>
    /// Called for each contact reported during Move, often on consecutive frames. Only the first
    /// matching case of the else-if chain runs, so a falling plate is checked before tags and
    /// names.
    /// </summary>
    void OnControllerColliderHit(ControllerColliderHit hit)
    {
        PlateDown plateDown = hit.gameObject.GetComponent<PlateDown>();
        TrapPlate trap = hit.gameObject.GetComponent<TrapPlate>();
        Porte Door = hit.gameObject.GetComponent<Porte>();
        if(plateDown != null)
        {
            plateDown.Fall();
            jump = true;

        }
        else if (hit.gameObject.tag == "trapped" && trap != null)
        {
              

            Animation anima = trap.GetComponent<Animation>();
            anima.CrossFade("Armature|Pique");
            // The increment is guarded by movePossible, which the next lines clear, so repeated
            // contacts with the same trap count one death.
            if (Global.movePossible) Global.nbdeath++;
            Global.textGameOver = true;
            Global.movePossible = false;
           // GetKeyDown is true only on the frame Space goes down, so the respawn needs that press
           // to coincide with a reported contact; the new Cyborg is created before this object is
           // destroyed.
           if (Input.GetKeyDown(KeyCode.Space) && !Global.movePossible)
            {
                // The respawn point is the fixed position (18, 29, 77).
                Instantiate(Cyborg, new Vector3(18, 29, 77), Quaternion.identity);
                Destroy(this.gameObject);
                Global.alive = false;
                Global.textGameOver = false;
            }
            
        }
        else if(hit.gameObject.tag == "DoorTrapped")
        {
            
            // The Animation is taken from the root of the hit object's hierarchy, not from the
            // collider's own object.
            Animation animator = hit.transform.root.GetComponent<Animation>();
            animator.CrossFade("Fermeture");
            if (Global.movePossible) Global.nbdeath++;
            Global.textGameOver = true;
            Global.movePossible = false;
            if (Input.GetKeyDown(KeyCode.Space) && !Global.movePossible)
            {
                Instantiate(Cyborg, new Vector3(18, 29, 77), Quaternion.identity);
                Destroy(this.gameObject);
                Global.alive = false;
                Global.textGameOver = false;
            }
        }
        else if(hit.gameObject.tag == "dead" && Global.alive)
        {
            if (Global.movePossible) Global.nbdeath++;
            Global.textGameOver = true;
            Global.movePossible = false;
            if (Input.GetKeyDown(KeyCode.Space) && !Global.movePossible )
            {
                Instantiate(Cyborg, new Vector3(18, 29, 77), Quaternion.identity);
                Destroy(this.gameObject);
                Global.alive = false;
                Global.textGameOver = false;
            }
        }
        else if(hit.gameObject.tag == "End" && Global.alive)
        {
            // Clearing alive stops the camera follow and disables every later alive-guarded case;
            // the time is rounded, so 83.6 s shows as 84s.
            win = true;
            victory.text = "Victory!\nTime elapsed : " + Mathf.Round(Time.timeSinceLevelLoad).ToString() + "s" + "\nNumber of death : " + Global.nbdeath;
            Global.alive = false;

        }
        else if (hit.gameObject.tag == "InversionT" && Global.alive && !inversion) 
        {
            inversion = true;
            
        }
        else if (hit.gameObject.tag == "InversionF" && Global.alive && inversion) 
        {
            inversion = false;
            
        }
        else if (hit.gameObject.name == "T1" && Global.alive)
        {
              Cyborg.transform.position = Teleporter.T1bispos;
        }
        else if (hit.gameObject.name == "T1bis" && Global.alive)
        {
              Cyborg.transform.position = Teleporter.T1pos;
        }
        else if (hit.gameObject.name == "T2" && Global.alive)
        {
              Cyborg.transform.position = Teleporter.T2bispos;
        }
        else if (hit.gameObject.name == "T2bis" && Global.alive)
        {
              Cyborg.transform.position = Teleporter.T2pos;
        }
        else if (hit.gameObject.name == "T3" && Global.alive)
        {
             Cyborg.transform.position = Teleporter.T3bispos;
        }
        else if (hit.gameObject.name == "T3bis" && Global.alive)
        {
              Cyborg.transform.position = Teleporter.T3pos;
        }
        else if (hit.gameObject.name == "T4" && Global.alive)
        {
              Cyborg.transform.position = Teleporter.T4bispos;
        }
        else if (hit.gameObject.name == "T4bis" && Global.alive)
        {
            Cyborg.transform.position = Teleporter.T4pos;
        }
        else if (hit.gameObject.name == "T5" && Global.alive)
        {
              Cyborg.transform.position = Teleporter.T5bispos;
        }
        else if (hit.gameObject.name == "T5bis" && Global.alive)
        {
              Cyborg.transform.position = Teleporter.T5pos;
        }
        // The controller keeps its own position: a teleport above must reach it before its next Move.
        Physics.SyncTransforms();
    }
    void OnGUI()
    {
        // While win holds, timeScale is forced to 0 on every GUI pass, freezing the scene behind
        // the two buttons.
        if (win)
        {
            Time.timeScale = 0;
            if (GUI.Button(new Rect(Screen.width /2 - 150, 250, 200, 50), "Try Again"))
            {
                // The death count is static and survives scene loads, so it is reset before Level
                // 1 reloads.
                Global.nbdeath = 0;
                SceneManager.LoadScene("Level 1");
            }
            if (GUI.Button(new Rect(Screen.width / 2 + 150, 250, 200, 50), "Quit"))
            {
                Application.Quit();
            }
            
        }
    }
}
