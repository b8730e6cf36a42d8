using UnityEngine;

/// <summary>
/// Walk, run and jump controller driven by the vertical axis; with Shift or Ctrl held, forward input
/// runs instead of walking.
/// </summary>
public class DeplacementCharacter : MonoBehaviour
{
    private CharacterController controller;
    float deltaTime;
    Vector3 moveDirection;
    bool walk, run, jump;
    public Animation anim;
    public int speed, speedRun, speedRotate, speedJump, Gravity;
    // Start is called before the first frame update
    void Start()
    {
        controller = GetComponent("CharacterController") as CharacterController;
    }

    // Update is called once per frame
    void Update()
    {
        deltaTime = Time.deltaTime;
        if (Input.GetAxis("Vertical") > 0 && !Input.GetKey(KeyCode.LeftShift) && !Input.GetKey(KeyCode.LeftControl))
        {
            moveDirection = new Vector3(0, 0, Input.GetAxis("Vertical") * speed);
            walk = true;
            anim.CrossFade("metarig|Walk", 1f);
            run = false;
            moveDirection = transform.TransformDirection(moveDirection);
            transform.Rotate(new Vector3(0, Input.GetAxis("Horizontal") * deltaTime * speedRotate, 0));
            // SimpleMove takes a speed: it scales by time and applies gravity itself.
            controller.SimpleMove(moveDirection);
            
        }else if(Input.GetAxis("Vertical") < 0)
        {
            moveDirection = new Vector3(0, 0, Input.GetAxis("Vertical") * speed);
            walk = true;
            anim.CrossFade("metarig|Walk", 1f);
            run = false;
            moveDirection = transform.TransformDirection(moveDirection);
            transform.Rotate(new Vector3(0, Input.GetAxis("Horizontal") * deltaTime * speedRotate, 0));
            controller.SimpleMove(moveDirection);

        }
        if((Input.GetKey(KeyCode.LeftShift) && Input.GetAxis("Vertical") > 0) || (Input.GetKey(KeyCode.LeftControl) && Input.GetAxis("Vertical") > 0))
        {
            moveDirection = new Vector3(0, 0, Input.GetAxis("Vertical") * speedRun);
            run = true;
            anim.CrossFade("metarig|Run", 1f);
            walk = false;
            moveDirection = transform.TransformDirection(moveDirection);
            transform.Rotate(new Vector3(0, Input.GetAxis("Horizontal") * deltaTime * speedRotate, 0));
            controller.SimpleMove(moveDirection);
            
        }
        if (controller.isGrounded)
        {
            jump = true;
        }
        // Jump needs forward input too, and is allowed again only once grounded.
        if (jump && Input.GetKey(KeyCode.Space) && Input.GetAxis("Vertical") > 0)
        {
            moveDirection = new Vector3(0, speedJump, Input.GetAxis("Vertical") * speedRun);
            anim.CrossFade("metarig|Jump", 1f);
            moveDirection = transform.TransformDirection(moveDirection);
            transform.Rotate(new Vector3(0, Input.GetAxis("Horizontal") * deltaTime * speedRotate, 0));
            // Move adds no gravity, so the vertical lift from speedJump is only pulled back down
            // by the next SimpleMove.
            controller.Move(moveDirection * deltaTime);
            jump = false;
        }
        else if(!Input.anyKey){
            walk = false;
            run = false;
    
        }
        if (!walk && !run)
        {
            anim.CrossFade("metarig|Idle", 1f);
        }
        // The heading turns here as well as inside the branches, so while moving the rotation is
        // applied more than once per frame.
        transform.Rotate(new Vector3(0, Input.GetAxis("Horizontal") * deltaTime * speedRotate, 0));
    }
    

}
