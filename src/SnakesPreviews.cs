/*
 * Builds and drives the 3D snake previews for the snake menu. CreateSnakesPreviews makes two
 * hidden preview-mode instances per prefab slot: a small one for the grid and a large main one.
 * The Show, Hide and Close methods toggle those instances and the child cameras. Hiding keeps the
 * camera whose name contains "Main" and the selected main preview on, while closing turns
 * everything off. Each frame, touches above the menu tab panel drive the selected main preview:
 * one finger rotates it, and two fingers pinch-zoom it along world z within set limits.
 */
using UnityEngine;

public class SnakesPreviews : MonoBehaviour
{
    /// <summary>
    /// Filled in Awake and exposed through Instance.
    /// </summary>
    private static SnakesPreviews instance;
    public float rotationCoefficient = 1f;
    public float zoomCoefficient = 0.05f;
    public float zoomMaxDistance = 1.7f;
    public float zoomMinDistance = 0.5f;

    public Vector3[] mainPreviewPosition;
    public Vector3[] mainPreviewRotation;

    public Vector3[] snakesPositions;
    public Vector3[] snakesRotations;

    /// <summary>
    /// Fixed slot count; prefabs past the sixth get no preview.
    /// </summary>
    private const int previewsCount = 6;

    private Snake[] mainPreviews;
    private Snake[] snakesPreviews;
    private Camera[] previewCameras;
    private int snakeIndex = 0;
    /// <summary>
    /// int.MaxValue stays when no camera name contains "Main", and it matches no array index.
    /// </summary>
    private int mainPreviewCameraIndex = int.MaxValue;
    private const string mainPreviewCameraFindStr = "Main";

    private void Awake()
    {
        mainPreviews = new Snake[previewsCount];
        snakesPreviews = new Snake[previewsCount];
        previewCameras = GetComponentsInChildren<Camera>();

        if(previewCameras != null)
        {
            for(int i = 0; i < previewCameras.Length; i++)
            {
                if(previewCameras[i].name.Contains(mainPreviewCameraFindStr))
                {
                    mainPreviewCameraIndex = i;
                    break;
                }
            }
        }

        // All cameras start off, including the main one.
        SetPreviewCamerasState(false);

        instance = this;
    }

    public static SnakesPreviews Instance
    {
        get
        {
            return instance;
        }
    }

    private void Update()
    {
        if (Input.touchCount >= 1 && Menu<TabsSnakesMenu>.Instance != null && Menu<TabsSnakesMenu>.Instance.tab1 != null)
        {
            // anchorMax.y is a 0 to 1 fraction, so 0.4 on a 1920-pixel screen gives 768; touches
            // below that belong to the panel and are ignored.
            int panelY = (int)(Menu<TabsSnakesMenu>.Instance.tab1.anchorMax.y * Screen.height);

            if (Input.touches[0].position.y < panelY)
            {
                return;
            }
        }

        if (Input.touchCount == 1)
        {
            // Drag is divided by 20, so a 40-pixel drag to the right gives a yaw of -2 before
            // rotationCoefficient.
            float yawAngleDelta = -Input.touches[0].deltaPosition.x;
            float pitchAngleDelta = Input.touches[0].deltaPosition.y;

            if (yawAngleDelta != 0 || pitchAngleDelta != 0)
            {
                Rotate(yawAngleDelta / 20f, pitchAngleDelta / 20f);
            }
        }
        else if (Input.touchCount == 2)
        {
            Touch touchZero = Input.GetTouch(0);
            Touch touchOne = Input.GetTouch(1);

            Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
            Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;

            float prevMagnitude = (touchZeroPrevPos - touchOnePrevPos).magnitude;
            float currentMagnitude = (touchZero.position - touchOne.position).magnitude;

            // Positive when the fingers close in: a 200-pixel gap shrinking to 150 gives 50 and
            // moves the snake toward +z.
            float difference = prevMagnitude - currentMagnitude;

            Zoom(difference);
        }
    }

    private void Rotate(float yaw, float pitch)
    {
        Snake s = mainPreviews[snakeIndex];

        if (s == null)
        {
            return;
        }

        // Rotating about its own position turns the snake in place, yaw about world up and pitch
        // about world right.
        s.transform.RotateAround(s.transform.position, Vector3.up, yaw * rotationCoefficient);
        s.transform.RotateAround(s.transform.position, Vector3.right, pitch * rotationCoefficient);
    }

    private void Zoom(float delta)
    {
        Zoom(delta, false);
    }

    private void Zoom(float delta, bool multiply)
    {
        Snake s = mainPreviews[snakeIndex];

        if (s == null)
        {
            return;
        }

        float zoom = zoomCoefficient;
        if(multiply)
        {
            zoom *= 7f;
        }

        // Only the sign of delta matters; each frame moves a fixed step of zoomCoefficient, or
        // seven times it when multiply is set.
        if (delta > 0)
        {
            Vector3 newPos = s.transform.position;
            newPos += Vector3.forward * zoom;

            // A step that would reach the limit is dropped: at z 1.68, a step of 0.05 gives 1.73,
            // so the snake stays put.
            if (newPos.z >= zoomMaxDistance)
            {
                return;
            }

            s.transform.position = newPos;
        }
        else if (delta < 0)
        {
            Vector3 newPos = s.transform.position;
            newPos -= Vector3.forward * zoom;

            if (newPos.z <= zoomMinDistance)
            {
                return;
            }

            s.transform.position = newPos;
        }
    }

    public void CreateSnakesPreviews()
    {
        // Needs GameController.Instance to be present.
        GameObject[] snakePrefabs = GameController.Instance.snakePref;

        for (int i = 0; i < snakePrefabs.Length; i++)
        {
            if (i >= snakesPreviews.Length)
            {
                break;
            }

            // Slots that already exist are skipped, so repeated calls only fill missing ones.
            if (snakesPreviews[i] != null)
            {
                continue;
            }

            Snake s = CreateSnake(i);
            // The position and rotation arrays must have an entry for each slot that is created.
            s.transform.position = snakesPositions[i];
            s.transform.rotation = Quaternion.Euler(snakesRotations[i]);
            s.gameObject.SetActive(false);
            snakesPreviews[i] = s;

            // main previews
            s = CreateSnake(i);
            s.transform.position = mainPreviewPosition[i];
            s.transform.rotation = Quaternion.Euler(mainPreviewRotation[i]);
            s.gameObject.SetActive(false);
            mainPreviews[i] = s;
        }
    }

    private Snake CreateSnake(int index)
    {
        GameObject snakeObject = Instantiate(GameController.Instance.snakePref[index]);
        Snake s = snakeObject.GetComponent<Snake>();
        // PreviewMode is set before Initialize runs.
        s.PreviewMode = true;
        s.Initialize();

        return s;
    }

    public void ShowSnakesPreviews()
    {
        SetSnakesPreviews(snakesPreviews, true);
        SetPreviewCamerasState(true);
    }

    public void ShowMainPreview(int index)
    {
        ShowMainPreview(index, true);
    }

    /// <summary>
    /// With changeIndex false, the preview is shown without moving the rotate and zoom target.
    /// </summary>
    public void ShowMainPreview(int index, bool changeIndex)
    {
        if (index < 0 || index >= mainPreviews.Length)
        {
            return;
        }

        if(changeIndex)
        {
            snakeIndex = index;
        }

        for (int i = 0; i < mainPreviews.Length; i++)
        {
            if (mainPreviews[i] == null)
            {
                continue;
            }

            // Only the requested slot is left active among the created main previews.
            mainPreviews[i].gameObject.SetActive(i == index);
        }
    }

    public void HideSnakesPreviews()
    {
        SetSnakesPreviews(snakesPreviews, false);
        HideMainSnakesPreviews();
        // When hiding, the main preview camera and the selected main preview stay active;
        // ClosePreviews turns everything off.
        SetPreviewCamerasState(false, mainPreviewCameraIndex);
    }

    public void ClosePreviews()
    {
        SetSnakesPreviews(snakesPreviews, false);
        SetSnakesPreviews(mainPreviews, false);
        SetPreviewCamerasState(false);
    }

    private void HideMainSnakesPreviews()
    {
        for (int i = 0; i < mainPreviews.Length; i++)
        {
            Snake s = mainPreviews[i];

            // The selected main preview is left as it is.
            if (i == snakeIndex || s == null || s.gameObject == null)
            {
                continue;
            }

            s.gameObject.SetActive(false);
        }
    }

    public void ClearSnakesPreviews(int index)
    {
        if(index < 0 || index >= snakesPreviews.Length)
        {
            return;
        }

        // Applies the theme change to both the grid instance and the main instance for the slot.
        ChangeUVThemesSnakeSkinnedMesh unlockSnakePreview = snakesPreviews[index].GetComponent<ChangeUVThemesSnakeSkinnedMesh>();
        unlockSnakePreview.changeThemeByUVsForAllChilds();

        ChangeUVThemesSnakeSkinnedMesh unlockSnakeMainPreview = mainPreviews[index].GetComponent<ChangeUVThemesSnakeSkinnedMesh>();
        unlockSnakeMainPreview.changeThemeByUVsForAllChilds();
    }

    private void DestroySnakePreview(Snake s)
    {
        if(s == null || s.gameObject == null)
        {
            return;
        }

        Destroy(s.gameObject);
    }

    private void SetSnakesPreviews(Snake[] snakes, bool active)
    {
        foreach(Snake s in snakes)
        {
            if(s == null || s.gameObject == null)
            {
                continue;
            }

            s.gameObject.SetActive(active);
        }
    }

    private void SetPreviewCamerasState(bool active)
    {
        SetPreviewCamerasState(active, int.MaxValue);
    }

    /// <summary>
    /// The parameter hides the field. The index it names is skipped only when turning cameras off;
    /// turning them on affects every camera.
    /// </summary>
    private void SetPreviewCamerasState(bool active, int mainPreviewCameraIndex)
    {
        if(previewCameras == null)
        {
            return;
        }

        for(int i = 0; i < previewCameras.Length; i++)
        {
            Camera c = previewCameras[i];

            if (c == null || c.gameObject == null)
            {
                continue;
            }

            if(!active && mainPreviewCameraIndex == i)
            {
                continue;
            }

            c.gameObject.SetActive(active);
        }
    }
}
