/*
 * A road or scenery block that sizes itself from its mesh bounds plus blockSizeDeltas. When a
 * Formation is assigned, it moves that formation onto its own position. Subclasses report their
 * variant, which the pools use to route pieces.
 */
using UnityEngine;

public class Track : MonoBehaviour
{
    /// <summary>
    /// Added to the mesh size on x and z. It is used alone as width and height when the object has
    /// no MeshRenderer.
    /// </summary>
    public Vector2 blockSizeDeltas;

    Formation formation;
    MeshRenderer meshRenderer;

    int blockSizeReads;
    float blockWidth;
    float blockHeight;

    protected virtual void Start()
    {
        FormBlockSize();
    }

    void FormBlockSize()
    {
        meshRenderer = GetComponent<MeshRenderer>();
        if (meshRenderer != null)
        {
            blockWidth = meshRenderer.bounds.size.x + blockSizeDeltas.x;
            blockHeight = meshRenderer.bounds.size.z + blockSizeDeltas.y;
        }
        else
        {
            blockWidth = blockSizeDeltas.x;
            blockHeight = blockSizeDeltas.y;
        }
    }

	public float BlockWidth
	{
		get
		{
			// The first two reads, counted across both getters, compute the size if no renderer
			// has been fetched yet, so a read before Start still gets a value. Later reads return
			// the stored values.
			if (blockSizeReads <= 1)
			{
				blockSizeReads++;
				if (meshRenderer == null)
				{
					FormBlockSize();
				}
			}
			return blockWidth;
		}
	}

	public float BlockHeight
	{
		get
		{
			if (blockSizeReads <= 1)
			{
				blockSizeReads++;
				if (meshRenderer == null)
				{
					FormBlockSize();
				}
			}
			return blockHeight;
		}
	}

	public Formation Formation
	{
		set
		{
			// The formation is moved only at assignment, so the track must be positioned first, as
			// ContinueTrack and FormRoad do.
			formation = value;
			if (formation != null)
			{
				formation.transform.position = transform.position;
			}
		}
		get
		{
			return formation;
		}
	}

    public RoadAnimator RoadAnimator0
    {
        get; set;
    }

    public RoadAnimator RoadAnimator1
    {
        get; set;
    }

    public virtual RoadElementVariants GetRoadElementVariant()
	{
		return RoadElementVariants.RoadMain;
	}
}
