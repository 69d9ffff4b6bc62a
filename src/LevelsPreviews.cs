/*
 * Manages the level preview cameras and theme changers for a menu scene. Awake sorts the child
 * cameras into main and small preview sets and switches all of them off. It then tells PlayerData
 * which theme each level uses and publishes the static Instance. ShowMainPreview moves Camera.main
 * to a level's main camera pose, and the Show, Hide and Close methods toggle the small cameras.
 * The ChangeTheme overloads and ClearLevelsPreviews re-apply UV themes through
 * ChangeUVThemesForChild.
 */
using UnityEngine;

public class LevelsPreviews : MonoBehaviour
{
    private static LevelsPreviews instance = null;
    public bool SceneWithVerticalScroll = false;

    /// <summary>
    /// Indexed by level: entry i holds the theme changer for level i, both for PlayerData in Awake
    /// and for ChangeTheme.
    /// </summary>
    public ChangeUVThemesForChild[] levelsPreview;
    public Vector3[] mainCameraPositions;
    public Vector3[] mainCameraRotations;
    public Vector3[] mainPreviewPosition;
    public Vector3[] mainPreviewRotation;

    public Vector3[] levelsPositions;
    public Vector3[] levelsRotations;

    /// <summary>
    /// Fixes the size of both preview arrays and both camera arrays, so each kind of preview camera
    /// has six slots.
    /// </summary>
    private const int previewsCount = 6;
    private GameObject[] mainPreviews = null;
    private GameObject[] levelsPreviews = null;

    private const string mainPreviewCameraFindStr = "Main";
    private Camera[] previewMainCameras = null;
    private Camera[] previewSmallCameras = null;

    void Awake()
    {
        mainPreviews = new GameObject[previewsCount];
        levelsPreviews = new GameObject[previewsCount];

        // Includes cameras on this object and on all its descendants, so any camera under this
        // object counts toward the six-slot arrays.
        var allCameras = GetComponentsInChildren<Camera>();

        int mainIndex = 0;
        int smallIndex = 0;

        previewMainCameras = new Camera[previewsCount];
        previewSmallCameras = new Camera[previewsCount];

        for (int i=0; i<allCameras.Length; i++)
        {
            // A camera whose name contains "Main" anywhere is a main preview camera, and every
            // other camera is a small one; each set keeps the order the search returned.
            if (allCameras[i].name.Contains(mainPreviewCameraFindStr))
            {
                previewMainCameras[mainIndex] = allCameras[i];
                mainIndex++;
            }
            else
            {
                previewSmallCameras[smallIndex] = allCameras[i];
                smallIndex++;
            }
        }

        // Slots left unfilled when there are fewer than six main cameras stay null and are
        // skipped.
        foreach (var camera in previewMainCameras)
        {
            if (camera == null)
                continue;

            camera.gameObject.SetActive(false);
        }

        SetPreviewSmallCamerasState(false);

        Debug.Log("previewMainCameras : " + previewMainCameras.Length);

        // For example, if levelsPreview[2] has theme 1, level 2 is registered with theme 1; this
        // runs before Instance is set.
        for (int i = 0; i < levelsPreview.Length; i++)
            PlayerData.Instance.SetLevelOwnTheme(i, levelsPreview[i].levelTheme);

        // Set last, so scripts that read Instance before this Awake finishes get null.
        instance = this;
    }

    public static LevelsPreviews Instance
    {
        get 
        {
            return instance;
        }
    }

    private int levelIndex;
    public void ShowMainPreview(int index)
    {
        if (index < 0 || index >= mainPreviews.Length)
            return;

        // Remembered so that HideMainLevelsPreviews leaves this slot active.
        levelIndex = index;

        // In vertical-scroll scenes only the index is stored and the camera stays put.
        if (!SceneWithVerticalScroll)
        {
            var mainCamera = Camera.main;
            // Copies the world pose, so index 2 puts the main camera exactly where the third main
            // preview camera sits.
            mainCamera.transform.position = previewMainCameras[index].transform.position;
            mainCamera.transform.rotation = previewMainCameras[index].transform.rotation;
        }
    }

    private void SetPreviewSmallCamerasState(bool active)
    {
        for (int i = 0; i < previewSmallCameras.Length; i++)
        {
            var smallCamera = previewSmallCameras[i];
            // Unity's overloaded == also treats destroyed cameras as null, so these are skipped
            // too.
            if (smallCamera == null || smallCamera.gameObject == null)
                continue;
            
            smallCamera.gameObject.SetActive(active);
        }
    }

    public void CreateLevelsPreviews()
    {
    }

    private GameObject CreateLevel(int index)
    {
        return null;
    }

    public void ShowLevelsPreviews()
    {
        SetPreviewSmallCamerasState(true);
    }

    /// <summary>
    /// The palette argument is ignored; it shows the theme saved for the cached level.
    /// </summary>
    public void ChangeTheme(int palette)
    {
        // The level comes from PlayerData's cache, not from an argument, and it picks the matching
        // changer in levelsPreview.
        int levelIndex = PlayerData.Instance.GetLevelIndexCached();
        ChangeUVThemesForChild changer = levelsPreview[levelIndex];
        if (changer != null)
            changer.changeThemeByUVsForAllChilds();
    }

    public void ChangeTheme(int palette, int level){
        // Unlike the other overload, this one passes the palette on to the changer.
        ChangeUVThemesForChild changer = levelsPreview[level];
        if (changer != null)
            changer.changeThemeByUVsForAllChilds(palette);
    }

    public void HideLevelsPreviews()
    {
        SetPreviewSmallCamerasState(false);
    }
    public void ClosePreviews()
    {
        SetPreviewSmallCamerasState(false);
    }

    private void HideMainLevelsPreviews()
    {
        // With levelIndex 3, slots 0, 1, 2, 4 and 5 are deactivated and slot 3 stays as it is;
        // null slots are skipped.
        for (int i = 0; i < mainPreviews.Length; i++)
        {
            GameObject preview = mainPreviews[i];
            if (i == levelIndex || preview == null)
                continue;
            
            preview.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the saved theme on both preview slots at index; an empty slot is skipped.
    /// </summary>
    public void ClearLevelsPreviews(int index)
    {
        if (index < 0 || index >= levelsPreviews.Length)
            return;

        if (levelsPreviews[index] != null)
            levelsPreviews[index].GetComponent<ChangeUVThemesForChild>().changeThemeByUVsForAllChilds();
        if (mainPreviews[index] != null)
            mainPreviews[index].GetComponent<ChangeUVThemesForChild>().changeThemeByUVsForAllChilds();
    }

    private void DestroyLevelsPreview(GameObject g)
    {
        if (g == null)
            return;
        
        // Unity destroys the object at the end of the current frame, not right away.
        Object.Destroy(g);
    }

    private void SetLevelsPreviews(GameObject[] levels, bool active)
    {
        // Null entries are skipped, so a partly filled array is fine.
        foreach (GameObject g in levels)
        {
            if (g == null)
                continue;
            
            g.SetActive(active);
        }
    }
}
