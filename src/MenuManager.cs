using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One per scene. Keeps the open menus on a stack; the prefabs of every menu the scene can open
/// are set in the inspector.
/// </summary>
public class MenuManager : MonoBehaviour
{
    public Menu[] menuPrefabs;

    private Stack<Menu> menuStack = new Stack<Menu>();

    public static MenuManager Instance { get; private set; }

    private void Awake()
    {
        Instance = this;
    }

    private void OnDestroy()
    {
        if (Instance == this)
            Instance = null;
    }

    /// <summary>
    /// The copy's Awake sets Menu&lt;T&gt;.Instance.
    /// </summary>
    public void CreateInstance<T>() where T : Menu
    {
        T prefab = GetPrefab<T>();
        if (prefab == null)
        {
            Debug.LogErrorFormat("Prefab for menu {0} not found in MenuManager", typeof(T));
            return;
        }

        Instantiate(prefab, transform);
    }

    private T GetPrefab<T>() where T : Menu
    {
        foreach (Menu prefab in menuPrefabs)
        {
            T menu = prefab as T;
            if (menu != null)
                return menu;
        }
        return null;
    }

    /// <summary>
    /// A menu that disables those underneath hides the stack down to and including the first menu
    /// that itself disables those underneath.
    /// </summary>
    public void OpenMenu(Menu instance)
    {
        if (menuStack.Count > 0 && instance.DisableMenusUnderneath)
        {
            foreach (Menu menu in menuStack)
            {
                menu.gameObject.SetActive(false);

                if (menu.DisableMenusUnderneath)
                    break;
            }
        }

        menuStack.Push(instance);
        instance.Push();
        instance.Activate();
    }

    public void CloseMenu(Menu menu)
    {
        if (menuStack.Count == 0)
        {
            Debug.LogErrorFormat("{0} cannot be closed because menu stack is empty", menu.GetType());
            return;
        }

        if (menuStack.Peek() != menu)
        {
            Debug.LogErrorFormat("{0} cannot be closed because it is not on top of stack", menu.GetType());
            return;
        }

        CloseTopMenu();
    }

    public void CloseTopMenu()
    {
        if (menuStack.Count == 0)
        {
            Debug.LogError("CloseTopMenu: menu stack is empty");
            return;
        }

        Menu instance = menuStack.Pop();
        instance.Pop();

        if (instance.DestroyWhenClosed)
        {
            instance.Destroy();
            Destroy(instance.gameObject);
        }
        else
        {
            instance.Deactivate();
            instance.gameObject.SetActive(false);
        }

        // The hooks above may close more menus, so the stack is read again here.
        foreach (Menu menu in menuStack)
        {
            if (!menu.gameObject.activeSelf)
            {
                menu.gameObject.SetActive(true);
                menu.Activate();
            }

            if (menu.DisableMenusUnderneath)
                break;
        }

        if (menuStack.Count > 0)
            menuStack.Peek().Peek();
    }

    /// <summary>
    /// Closes top menus until count remain.
    /// </summary>
    public void CloseTopMenu(int count)
    {
        while (menuStack.Count > count)
            CloseTopMenu();
    }

    public int MenuCount()
    {
        return menuStack.Count;
    }

    private void Update()
    {
        // On Android the back button sends Escape.
        if (Input.GetKeyDown(KeyCode.Escape) && menuStack.Count > 0)
            menuStack.Peek().OnBackPressed();
    }
}
