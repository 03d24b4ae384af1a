/*
 * Loads the scene named Main_Menu whenever Restart is called.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIButton : MonoBehaviour
{
    public void Restart()
    {
        SceneManager.LoadScene("Main_Menu");
    }
}
