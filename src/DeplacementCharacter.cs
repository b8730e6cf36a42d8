using UnityEngine;

/// <summary>
/// Walk, run and jump controller driven by the vertical axis; the run block runs after the walk
/// block, so holding Shift or Ctrl moves the controller twice in one frame.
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
        if (Input.GetAxis("Vertical") > 0)
        {
            moveDirection = new Vector3(0, 0, Input.GetAxis("Vertical") * speed);
            walk = true;
            anim.CrossFade("metarig|Walk", 1f);
            run = false;
            moveDirection = transform.TransformDirection(moveDirection);
            transform.Rotate(new Vector3(0, Input.GetAxis("Horizontal") * deltaTime * speedRotate, 0));
            // SimpleMove already scales by time and applies gravity, so this extra deltaTime
            // factor leaves the speed fields needing large values.
            controller.SimpleMove(moveDirection * deltaTime);
            
        }else if(Input.GetAxis("Vertical") < 0)
        {
            moveDirection = new Vector3(0, 0, Input.GetAxis("Vertical") * speed);
            walk = true;
            anim.CrossFade("metarig|Walk", 1f);
            run = false;
            moveDirection = transform.TransformDirection(moveDirection);
            transform.Rotate(new Vector3(0, Input.GetAxis("Horizontal") * deltaTime * speedRotate, 0));
            controller.SimpleMove(moveDirection * deltaTime);

        }
        if((Input.GetKey(KeyCode.LeftShift) && Input.GetAxis("Vertical") > 0) || (Input.GetKey(KeyCode.LeftControl) && Input.GetAxis("Vertical") > 0))
        {
            moveDirection = new Vector3(0, 0, Input.GetAxis("Vertical") * speedRun);
            run = true;
            anim.CrossFade("metarig|Run", 1f);
            walk = false;
            moveDirection = transform.TransformDirection(moveDirection);
            transform.Rotate(new Vector3(0, Input.GetAxis("Horizontal") * deltaTime * speedRotate, 0));
            controller.SimpleMove(moveDirection * deltaTime);
            
        }
        if (controller.isGrounded)
        {
            jump = true;
        }
        // Jump needs forward input too, and jump is never reset to false, so it stays allowed once
        // grounded.
        if (jump && Input.GetKey(KeyCode.Space) && Input.GetAxis("Vertical") > 0)
        {
            moveDirection = new Vector3(0, speedJump, Input.GetAxis("Vertical") * speedRun);
            anim.CrossFade("metarig|Jump", 1f);
            moveDirection = transform.TransformDirection(moveDirection);
            transform.Rotate(new Vector3(0, Input.GetAxis("Horizontal") * deltaTime * speedRotate, 0));
            // Move adds no gravity, so the vertical lift from speedJump is only pulled back down
            // by the next SimpleMove.
            controller.Move(moveDirection * deltaTime);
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
