using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Button handlers for the menu scene; credits and menu share one scene and are switched by
/// toggling the children of their canvases.
/// </summary>
public class Menu : MonoBehaviour
{
    public void LoadGame()
    {
        SceneManager.LoadScene("SceneTestValbetix");
    }

    public void ShowCredit()
    {
        // GameObject.Find only returns active objects, so both canvases must stay active and only
        // their children are toggled.
        GameObject canvasMenuChildren = GameObject.Find("CanvasMenu");
        for (int i = 0; i < canvasMenuChildren.transform.childCount; i++)
        {
            canvasMenuChildren.transform.GetChild(i).gameObject.SetActive(false);
        }
        GameObject canvasCreditChidlren = GameObject.Find("CanvasCredit");
        for (int i = 0; i < canvasCreditChidlren.transform.childCount; i++)
        {
            canvasCreditChidlren.transform.GetChild(i).gameObject.SetActive(true);
        }

    }

    public void ShowMenu()
    {
        // The canvas roots stay enabled so Find keeps locating them after every toggle.
        GameObject cavasCreditChildren = GameObject.Find("CanvasCredit");
        for (int i = 0; i < cavasCreditChildren.transform.childCount; i++)
        {
            cavasCreditChildren.transform.GetChild(i).gameObject.SetActive(false);
        }
        GameObject canvasMenuChildren = GameObject.Find("CanvasMenu");
        for (int i = 0; i < canvasMenuChildren.transform.childCount; i++)
        {
            canvasMenuChildren.transform.GetChild(i).gameObject.SetActive(true);
        }
    }

    public void Quit()
    {
        Application.Quit();
    }
}
