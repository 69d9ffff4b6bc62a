/*
 * Gives each menu type one static Instance through the self-referencing generic. Awake stores the
 * object and OnDestroy clears it. Open either has MenuManager create the menu or reactivates the
 * existing one, then passes it to MenuManager.OpenMenu. The non-generic base carries two inspector
 * flags and empty hooks for subclasses.
 */
using UnityEngine;

public abstract class Menu<T> : Menu where T : Menu<T>
{
    public static T Instance { get; private set; }

    protected virtual void Awake()
    {
        // The cast holds because each subclass names itself as T; a second object of the same type
        // would overwrite this reference.
        Instance = (T)this;
    }

    protected virtual void Start()
    {}

    protected virtual void OnDestroy()
    {
        Instance = null;
    }

    protected static void Open() {
        if (Instance == null) {
            MenuManager.Instance.CreateInstance<T>();
        } else {
            Instance.gameObject.SetActive(true);
        }

        MenuManager.Instance.OpenMenu(Instance);
    }

    public static void Close() {
        if (Instance == null) {
            Debug.LogErrorFormat("Trying to close menu {0} but Instance is null", typeof(T));
        } else {
            MenuManager.Instance.CloseMenu(Instance);
        }
    }

    public override void OnBackPressed()
    {
        Close();
    }
}

public abstract class Menu : MonoBehaviour
{
    [Tooltip("Destroy the Game Object when menu is closed (reduces memory usage)")]
    public bool DestroyWhenClosed = true;

    [Tooltip("Disable menus that are under this one in the stack")]
    public bool DisableMenusUnderneath = true;

    public abstract void OnBackPressed();

    public virtual void Activate() {}
    public virtual void Deactivate() {}
    public virtual void Destroy() {}
    public virtual void Peek() {}
    public virtual void Pop() {}
    public virtual void Push() {}
}
