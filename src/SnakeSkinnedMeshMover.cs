/*
 * Makes a skinned snake's tail bones trail behind a lead transform each frame. OnStart collects
 * the armature children whose names start with "Bone", records each bone's rest distance to the
 * link ahead (the first is measured to zeroTail), and then CreateTail wraps every bone in a new
 * parent object. OnUpdate then pulls each wrapper toward the point at its recorded distance behind
 * the link ahead, and turns it to face that link. Until SetSpeed runs, smoothSpeed is zero and
 * nothing moves.
 */
using UnityEngine;
using System.Collections.Generic;

public class SnakeSkinnedMeshMover : Snake
{
    /// <summary>
    /// Wrapper transforms, index-aligned with tailDistances and snakeTail.
    /// </summary>
    List<Transform> tail = new List<Transform>();
    public Transform zeroTail;
    List<float> tailDistances = new List<float>();
    public GameObject armature; //The armature of the SkinnedMesh
    GameObject[] tailBones = new GameObject[0];
    /// <summary>
    /// Most distance per second a wrapper may move; SetSpeed sets it to twice the snake speed.
    /// </summary>
    float smoothSpeed;

    GameObject[] snakeTail;

    void UpdateBones()
    {
        for (int i = 0; i < tail.Count; i++)
        {
            if (i != 0)
            {
                // The target keeps the current direction but fixes the gap: previous at (0,0,0),
                // current at (0,0,3), distance 1 gives newPos (0,0,1).
                Vector3 newPos = tail[i - 1].position - Vector3.Normalize(tail[i - 1].position - tail[i].position) * tailDistances[i];
                tail[i].position = Vector3.MoveTowards(tail[i].position, newPos, Time.deltaTime * smoothSpeed);
                snakeTail[i].transform.position = tail[i].position;
                // Turning the wrapper also turns the bone parented under it.
                snakeTail[i].transform.LookAt(snakeTail[i - 1].transform.position, Vector3.up);
            }
            else
            {
                Vector3 newPos = zeroTail.position - Vector3.Normalize(zeroTail.position - tail[i].position) * tailDistances[i];
                tail[i].position = Vector3.MoveTowards(tail[i].position, newPos, Time.deltaTime * smoothSpeed);
                snakeTail[i].transform.position = tail[i].position;
                snakeTail[i].transform.LookAt(zeroTail.position, Vector3.up);
            }
        }
    }

    void CreateTail()
    {
        snakeTail = new GameObject[tailBones.Length];

        for (int i = 0; i < tailBones.Length; i++)
        {
            GameObject tailPiece = new GameObject(string.Format("SnakeTail{0}", i));
            tailPiece.transform.position = tailBones[i].transform.position;
            // SetParent keeps the bone's world position, so the bone sits at the wrapper's origin
            // and rotates in place with it.
            tailBones[i].transform.SetParent(tailPiece.transform);

            snakeTail[i] = tailPiece;

            tail.Add(tailPiece.transform);
        }
    }

    public override void SetSpeed(float speed)
    {
        base.SetSpeed(speed);
        // For example, a speed of 3 lets each link move 6 units per second.
        smoothSpeed = speed * 2f;
    }

    public void OnDestroy()
    {
        if (snakeTail == null)
        {
            return;
        }

        for (int i = 0; i < snakeTail.Length; i++)
        {
            // The wrappers were created at the scene root, so they are not removed with this
            // object; destroying them also destroys the bones parented under them.
            Destroy(snakeTail[i], 0.01f);
        }
    }

    public override void OnStart()
    {
        if (PreviewMode)
        {
            return;
        }

        if (GameController.Instance != null && !GameController.Instance.GameMode)
        {
            PreviewMode = true;
            return;
        }

        List<GameObject> bones = new List<GameObject>();

        if (armature != null)
        {
            // GetComponentsInChildren includes the armature itself; the name filter drops it, and
            // hierarchy order sets the chain order.
            foreach (Transform bone in armature.transform.GetComponentsInChildren<Transform>())
            {
                if (bone.name.StartsWith("Bone"))
                {
                    bones.Add(bone.gameObject);
                }
            }

            tailBones = bones.ToArray();
        }

        for (int i = 0; i < tailBones.Length; i++)
        {
            if (i == 0)
            {
                tailDistances.Add(Vector3.Distance(tailBones[i].transform.position, zeroTail.position));
            }
            else
            {
                tailDistances.Add(Vector3.Distance(tailBones[i].transform.position, tailBones[i - 1].transform.position));
            }
        }

        // Must follow the distance pass, since CreateTail reparents the bones that were just
        // measured.
        CreateTail();
    }

    public override void OnUpdate()
    {
        UpdateBones();
    }

    public override Transform GetForwardPoint()
    {
        // No tail exists in preview mode or before OnStart has collected bones.
        if(PreviewMode || tailBones == null)
        {
            return null;
        }

        return tailBones[0].transform;
    }
}
