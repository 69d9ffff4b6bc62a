/*
 * Keeps a static reference to the last awakened instance, and both click handlers open StartMenu2
 * through SimpleMenu.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class StartUIManager : MonoBehaviour
{
    void Awake()
    {
        instance = this;       
    }

    public void OnStartGameClick()
    {
        SimpleMenu<StartMenu2>.Show();
    }

    public void PlayNonStart()
    {
        SimpleMenu<StartMenu2>.Show();
    }

    static StartUIManager instance;
    public static StartUIManager Instance { get { return instance; } }

    private Vector3 needCamPos;
}
