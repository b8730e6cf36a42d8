/*
 * Places the camera on the object named "Cible" and turns it toward "Cible2" while Global.alive
 * holds. It also writes the elapsed time, the Global.nbdeath count and a game-over label driven by
 * Global.textGameOver. Escape toggles a pause that sets Time.timeScale to 0, and OnGUI then shows
 * resume, menu and quit buttons.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CameraController : MonoBehaviour
{
    Transform targetCamera;
    Vector3 to;
    public Text gameOverText, timer, nbdeath;
    Transform targetCharacter;
    bool isPaused;

    // Start is called before the first frame update
    void Start()
    {
        targetCamera = GameObject.Find("Cible").transform;
        targetCharacter = GameObject.Find("Cible2").transform;

        gameOverText.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        timer.text = "Temps écoulé : " + Mathf.Round(Time.timeSinceLevelLoad).ToString() + "s";
        nbdeath.text = "Morts : " + Global.nbdeath;
        // Looked up by name every frame, so the camera follows whichever objects carry these names
        // now.
        targetCamera = GameObject.Find("Cible").transform;
        targetCharacter = GameObject.Find("Cible2").transform;
        if (Global.alive)
        {
            // A t of 1 makes Lerp return the target itself, so the camera snaps to Cible every
            // frame; the Slerp below snaps its rotation the same way.
            transform.position = Vector3.Lerp(transform.position, targetCamera.position, 1.0f);
            to = targetCharacter.position - transform.position;
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(to), 1f);
        }
        if (Global.textGameOver)
        {
            gameOverText.gameObject.SetActive(true);
            
        }
        else
        {
            gameOverText.gameObject.SetActive(false);

        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            isPaused = !isPaused;
        }

        // At timeScale 0, deltaTime-driven motion stops but Update and OnGUI keep running, so
        // Escape and the buttons still respond.
        if (isPaused)
        {
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }
    }

    void OnGUI()
    {
        if (isPaused)
        {
            if (GUI.Button(new Rect(Screen.width / 2 - 100, 50, 200, 50), "Return in game"))
            {
                isPaused = !isPaused;
            }
            if(GUI.Button(new Rect(Screen.width / 2 - 100, 150, 200, 50), "Return to the menu"))
            {
                SceneManager.LoadScene("Menu");
            }
            if (GUI.Button(new Rect(Screen.width / 2 - 100, 250, 200, 50), "Quit"))
            {
                Application.Quit();
            }

        }
    }
}
