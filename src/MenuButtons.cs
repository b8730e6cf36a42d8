/*
 * Draws two 200×50 buttons around the screen centre with immediate-mode GUI: the upper one loads
 * "Level 1" and the lower one quits.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuButtons : MonoBehaviour
{
    void OnGUI()
    {
        if (GUI.Button(new Rect(Screen.width / 2 - 100, Screen.height / 2 - 50, 200, 50), "Start the game"))
        {
            SceneManager.LoadScene("Level 1");
        }
        if (GUI.Button(new Rect(Screen.width / 2 - 100, Screen.height / 2 + 50, 200, 50), "Quit"))
        {
            Application.Quit();
        }


    }
}
