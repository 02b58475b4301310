/*
 * Button handlers that load the game scene, switch between the menu and credit screens, and quit.
 * Each screen is swapped by toggling the children of CanvasMenu or CanvasCredit instead of the
 * canvases themselves. The canvases stay active, and GameObject.Find can only locate active
 * objects.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour
{
    public void LoadGame()
    {
        SceneManager.LoadScene("SceneTestValbetix");
    }

    public void ShowCredit()
    {
        GameObject canvasMenuChildren = GameObject.Find("CanvasMenu");
        for (int i = 0; i < canvasMenuChildren.transform.childCount; i++)
        {
            canvasMenuChildren.transform.GetChild(i).gameObject.SetActive(false);
        }
        GameObject canvasCreditChildren = GameObject.Find("CanvasCredit");
        for (int i = 0; i < canvasCreditChildren.transform.childCount; i++)
        {
            canvasCreditChildren.transform.GetChild(i).gameObject.SetActive(true);
        }

    }

    public void ShowMenu()
    {
        GameObject canvasCreditChildren = GameObject.Find("CanvasCredit");
        for (int i = 0; i < canvasCreditChildren.transform.childCount; i++)
        {
            canvasCreditChildren.transform.GetChild(i).gameObject.SetActive(false);
        }
        GameObject canvasMenuChildren = GameObject.Find("CanvasMenu");
        for (int i = 0; i < canvasMenuChildren.transform.childCount; i++)
        {
            canvasMenuChildren.transform.GetChild(i).gameObject.SetActive(true);
        }
    }

    public void Quit()
    {
        // Application.Quit has no effect when running in the editor.
        Application.Quit();
    }
}
