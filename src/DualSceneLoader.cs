/*
 * Shows either the children of objects tagged Ground or those tagged Sky, and hides the other set.
 * On the first Update, loaded gathers both tagged sets and hides the sky children, so play begins
 * in the ground view. After that, each SwitchScene call flips between the two views using the
 * toggle flag, once per world switch from DimensionController.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class DualSceneLoader : MonoBehaviour
{
    Scene groundScene;
    Scene skyScene;
    /// <summary>
    /// False while the ground view is showing; SwitchScene reads it to choose which set to reveal
    /// and then inverts it.
    /// </summary>
    bool toggle = false;
    AsyncOperation loadingScene1;
    AsyncOperation loadingScene2;
    /// <summary>
    /// Set in Start and cleared on the first loaded call, so the tag search runs only once.
    /// </summary>
    bool once = false;
    private List<GameObject> groundList;
    private List<GameObject> skyList;

    // Start is called before the first frame update
    void Start()
    {
        groundList = new List<GameObject>();
        skyList = new List<GameObject>();

        toggle = false;
        once = true;
        groundScene = SceneManager.GetSceneByName("SceneLoad1");
        skyScene = SceneManager.GetSceneByName("SceneLoad2");
    }

    // Update is called once per frame
    void Update()
    {
        loaded();
    }

    public void Initiate()
    {
    }

    void loaded()
    {
        if (once)
        {
            once = false;
            // FindGameObjectsWithTag returns only active objects, so a Ground or Sky parent that
            // is inactive at this moment is never added to the lists.
            groundList.AddRange(GameObject.FindGameObjectsWithTag("Ground"));

            skyList.AddRange(GameObject.FindGameObjectsWithTag("Sky"));

            // Only the children are hidden, so the tagged parents stay active while SwitchScene
            // toggles the same children.
            foreach (GameObject sky in skyList)
            {
                for (int i = 0; i < sky.transform.childCount; i++)
                {
                    sky.transform.GetChild(i).gameObject.SetActive(false);
                }
            }
        }
    }

    IEnumerator Loading()
    {
        // Yields one frame at a time until both loads report done, so both AsyncOperation fields
        // must be set before this coroutine starts.
        while (!loadingScene1.isDone || !loadingScene2.isDone)
        {
            yield return null;
        }
    }



    public void SwitchScene()
    {
        // A true toggle means the sky view is showing, so this branch restores the ground children
        // and hides the sky children.
        if (toggle)
        {
            foreach(GameObject ground in groundList)
            {
                for (int i = 0; i < ground.transform.childCount; i++)
                {
                    ground.transform.GetChild(i).gameObject.SetActive(true);
                }
            }
            foreach(GameObject sky in skyList)
            {
                if (sky != null)
                {
                    for (int i = 0; i < sky.transform.childCount; i++)
                    {
                        sky.transform.GetChild(i).gameObject.SetActive(false);
                    }
                }
            }
        }
        else
        {
            foreach (GameObject sky in skyList)
            {
                if (sky != null)
                {
                    for (int i = 0; i < sky.transform.childCount; i++)
                    {
                        sky.transform.GetChild(i).gameObject.SetActive(true);
                    }
                }
            }
            foreach (GameObject ground in groundList)
            {
                if (ground != null)
                {
                    for (int i = 0; i < ground.transform.childCount; i++)
                    {
                        ground.transform.GetChild(i).gameObject.SetActive(false);
                    }
                }
            }
        }
        // Flipped after the branch so the next call takes the other branch.
        toggle = !toggle;
    }
}
