/*
 * Drives a CharacterController from the vertical axis at walk or run speed, turns it with the
 * horizontal axis and picks a Walk, Run or Idle animation. Contacts reported during movement make
 * a PlateDown sink. On objects tagged "trapped", they set the shared TrapPlate.trap flag and play
 * the trap's spike animation.
 */
using UnityEngine;

public class Movetest : MonoBehaviour
{
    public float speed, speedRotate,gravity, speedRun;
    public Animation anim;
    public float jumpSpeed;
    private CharacterController controller;
    Vector3 moveDirection;
    Transform characterContent;
    float deltaTime;
    bool walk, run, jump;
    // Start is called before the first frame update
    void Start()
    {
        controller = GetComponent("CharacterController") as CharacterController;
        characterContent = transform.Find("Perso");
    }

    // Update is called once per frame
    void Update()
    {
        deltaTime = Time.deltaTime;
        moveDirection = new Vector3(0, 0, 0);
        // Shift or Ctrl takes precedence over the axis sign: with Shift held and Vertical at -1,
        // the player runs backwards at speedRun.
        if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.LeftControl))
        {
            
            moveDirection = new Vector3(0, 0, Input.GetAxis("Vertical")*speedRun);
            run = true;
            // Run plays whenever Shift or Ctrl is held, even with no axis input, since this branch
            // does not check Vertical.
            anim.CrossFade("metarig|Run", 1f);
        }else if (Input.GetAxis("Vertical") > 0)
                {
          
                    moveDirection = new Vector3(0, 0, Input.GetAxis("Vertical") * speed);
                    walk = true;

                    anim.CrossFade("metarig|Walk", 1f);
                }
            else if (Input.GetAxis("Vertical") < 0)
            {
          
                moveDirection = new Vector3(0, 0, Input.GetAxis("Vertical") * speed);
                walk = true ;
                anim.CrossFade("metarig|Walk", 1f);

            }
            // walk and run are cleared only when no key at all is held, so Idle plays only then;
            // releasing just the run key leaves run set.
            if (!Input.anyKey)
            {
                walk = false;
                run = false;
            }
            if (!walk && !run)
            {
                anim.CrossFade("metarig|Idle");
            }
            // moveDirection is cleared each frame, so when no branch sets it the player stands still.
            moveDirection = transform.TransformDirection(moveDirection);
            transform.Rotate(new Vector3(0, Input.GetAxis("Horizontal") * deltaTime * speedRotate, 0));
            controller.SimpleMove(moveDirection);
    }
    private void OnControllerColliderHit(ControllerColliderHit hit)
    {
        PlateDown plate = hit.gameObject.GetComponent<PlateDown>();
        TrapPlate trap = hit.gameObject.GetComponent<TrapPlate>();
        if (plate != null)
        {
            // Fall is called for each reported contact, so the plate sinks a step on every frame
            // the player stays on it.
            plate.Fall();
        }
        if (trap != null && trap.tag == "trapped")
        {
            TrapPlate.trap = true;
            Animation anim = trap.GetComponent<Animation>();
            anim.CrossFade("Armature|Pique");
        }
    }
}
