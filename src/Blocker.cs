/*
 * Runs one numbered, destructible block on the track, showing its remaining count as two digits on
 * four sides of a child mesh and coloring both meshes from a themed gradient. SetNumber or Reload
 * sets the count, lazily runs Init once through Fix, then calls ApplyTransform, which recolors and
 * rewrites the digit UVs through setValue. While the snake stays inside the trigger, OnTriggerStay
 * picks one of three damage paths and calls DamageBlock. DamageBlock lowers the count, and at zero
 * or below it hides the block, spawns a particle burst and reports to the game and quest
 * controllers. Otherwise it shows a smaller burst.
 */
using UnityEngine;
using System;

public class Blocker : MonoBehaviour {
	/// <summary>
	/// Kept as a float so damage can lower it by fractional amounts; Circles truncates it, while
	/// the digits show its ceiling.
	/// </summary>
	protected float _circles = 1f;
	/// <summary>
	/// The value set by the last SetNumber or Reload; DamageBlock reports this value, not the
	/// remaining one, to the quest controller.
	/// </summary>
	protected float startCircles;
	public float circles = 10f;
	protected int incrementCircles;
	public Gradient[] gradients;
	public int chanceToSpawn = 30;
	public GameObject particleOnDestroy;
	[HideInInspector]
	public Mesh mesh;
	[HideInInspector]
	public Mesh childMesh;

	public int CellX{get; set;}
	public int CellY{get; set;}

	public int Circles{
		get{
			return (int)_circles;
		}
	}

    protected Transform meshTransform;
	public int textureSize = 1024;
	public int  nubmerSize = 64;
	private Vector2[] defaultUvs;
	private Vector2 numberUV0,numberUV1;
	protected Quaternion startRotate;
	protected int rotateCounter;
	protected bool isInit = true;

	private bool firstGet = true;

	/// <summary>
	/// Returns true only on the first read after each OnEnable, and that read uses it up, so any
	/// later read returns false until the object is enabled again.
	/// </summary>
	public bool IsFirstGet{
        get
		{
            if (firstGet) {
                firstGet = false;
                return true;
            }

            return false;
        }
	}

    public bool OnDamage { get; set; }

    public Color BaseColor { get; set; }
    public Color DefaultColor { get; set; }

    protected void ApplyTransform(){        
        // The gradient position grows with the count, e.g. 25 circles evaluate the gradient at
        // 0.5.
        float gradientTime = _circles / 50;
        int currentTheme = PlayerData.Instance.GetBlockerThemeIndexCached();
        // The theme index is clamped into the gradients array so that an out-of-range saved theme
        // falls back to the first or last gradient.
        currentTheme = Mathf.Clamp(currentTheme, 0, gradients.Length - 1);
        Color color = gradients [currentTheme].Evaluate(gradientTime);
        BaseColor = color;
        DefaultColor = gradients[currentTheme].Evaluate(0.2f);

        Vector3[] vertices = mesh.vertices;
        Vector3[] childVertices = childMesh.vertices;
        Color[] colors = new Color[vertices.Length];
        Color[] childColors = new Color[childVertices.Length];

        for (int i = 0; i < vertices.Length; ++i) 
        {
			colors [i] = color;
        }
        for (int i = 0; i < childVertices.Length; i++) {
            childColors [i] = color;        
        }

        mesh.colors = colors;
        childMesh.colors = childColors;
        // Digits show the ceiling, so 2.3 remaining circles display as 3.
        setValue (Mathf.CeilToInt (_circles));
	}
    
	//InitElements
	protected void Init(){
        // Expects child 0 and its first child to each carry a MeshFilter; reading .mesh gives this
        // object its own mesh instance, so recoloring and UV edits do not reach other blockers.
        mesh = transform.GetChild(0).GetComponent<MeshFilter>().mesh;
        childMesh = transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh;
        meshTransform = transform.GetChild(0).transform;
        numberUV0 = new Vector2(0f,0f);
        // Size of one digit cell in UV space; with the defaults 64 / 1024 = 0.0625, so ten digit
        // cells span 0.625 of the texture width.
        numberUV1 = new Vector2((float)nubmerSize / textureSize, (float)nubmerSize / textureSize);
        // The UVs are captured before any digit is written, and every later digit layout is
        // computed from these untouched values.
        defaultUvs = mesh.uv;
        startRotate = meshTransform.rotation;
	}

	//SetNumber
	protected virtual void Start(){     	
        SetNumber ((int)_circles); 
	}

    private void OnEnable() 
    {
        firstGet = true;
        OnDamage = false;
    }
		
	private void Fix(){
		// Init runs only once, on whichever of SetNumber or Reload comes first, since either can
		// be called before Start.
		if (isInit) {
			Init ();

			isInit = false;
		}
	}

	public virtual void SetRandomNumber(int min,int max){
		// The integer Range excludes its upper bound, so max + 1 makes max itself possible.
		int rndNumber = UnityEngine.Random.Range (min,max+1);
		SetNumber (rndNumber);
	}

	public virtual void SetNumber(int number){	
        if (number > 99)
        {
            number = 99;
        }

		_circles = number;
		startCircles = number;
		
		// A value below 1 hides the block, but the mesh is still initialized and updated below.
		if(_circles < 1){
			gameObject.SetActive(false);
		}

		Fix ();

		ApplyTransform ();
	}

	public virtual bool DamageBlock(float damage){		
        OnDamage = true;
		_circles -= damage;
		ApplyTransform ();

		// Reaching zero or below counts as destroyed; damage that leaves a fraction above zero
		// keeps the block alive.
		if (_circles <= 0) {
			
			GameController.Instance.ResultBlocks += 1;
			gameObject.SetActive (false);
			incrementCircles++;
			GameObject particles = Instantiate (particleOnDestroy, transform.position, transform.rotation);
			PlayerData playerData = PlayerData.Instance;
			float volume = playerData.GetSoundCached () ? playerData.soundVolume : 0f;

			(particles.GetComponent<AudioSource> ()).volume = volume;
			
			// The full burst lives 4 seconds; its audio volume is zero when sound is off in player
			// settings.
			Destroy(particles,4f);

            if (QuestController.Instance.IsQuest())
            {
                QuestController.Instance.DamageBlock((int)startCircles);
                QuestController.Instance.QuestActionInBlocker();
            }

			return true;
		}

		// A surviving block gets the smaller burst from ShowSmallParticles.
		ShowSmallParticles ();

		return false;
	}

	protected void ShowSmallParticles(){
		GameObject particles = Instantiate (particleOnDestroy, transform.position, transform.rotation);
		// Scaled to 0.4 and destroyed after 0.2 seconds, so each hit gets a brief puff instead of
		// the full burst.
		float scaleChild = 0.4f;
		particles.transform.localScale = new Vector3(scaleChild,scaleChild,scaleChild);
		PlayerData playerData = PlayerData.Instance;
		float volume = playerData.GetSoundCached () ? playerData.soundVolume : 0f;
		(particles.GetComponent<AudioSource> ()).volume = volume;
		Destroy(particles,0.2f);
	}

	public virtual void Reload(int point, float dif){
		if (point == 0) {
			gameObject.SetActive (false);
			return;
		}

		gameObject.SetActive (true);
		Fix ();

		meshTransform.rotation = startRotate;

		// The integer Range(-2, 2) yields -2 to 1, so the count lands between point * dif - 1 and
		// point * dif + 2; e.g. point 5 and dif 2 give 9 to 12. This path does not cap the count
		// at 99; only the display is clamped.
		_circles = point * dif + UnityEngine.Random.Range(-2, 2) + 1;
		startCircles = _circles;
		
		if(_circles < 1){
			gameObject.SetActive(false);
		}

		ApplyTransform ();
	}

	public void setValue(int value){

		// Clamps the shown value into 0..99, the range two digit cells can show.
		value = value < 99 ? value < 0 ? 0 : value : 99;

		Vector2[] newUVs = mesh.uv;
		// Each side owns 8 UVs starting at 0, 8, 16 and 24: the first 4 form the left quad and the
		// next 4 the right quad.
		setOneSideValue (value, 0, newUVs);
		setOneSideValue (value, 8, newUVs);
		setOneSideValue (value, 16, newUVs);
		setOneSideValue (value, 24, newUVs);
		mesh.uv = newUVs;
	}

	private void setOneSideValue(int value, int sideIndices, Vector2[] uvs){
		if (value < 10) {
			setOneSideNumber (value,sideIndices,uvs);
		} else{
			int tens = value / 10;
			int ones = value - tens * 10;

			// Side 16 has its two quads in mirrored order, so the digits are swapped to read
			// correctly; 37 writes 7 into its first quad and 3 into its second.
			if (sideIndices == 16) {
				int tmp_t = tens;
				tens = ones;
				ones = tmp_t;
			}

			// A digit's cell starts at digit * cell width, e.g. 3 * 0.0625 = 0.1875, and each
			// vertex's default UV is scaled into that cell.
			Vector2 baseNumberUV = new Vector2(numberUV0.x + numberUV1.x * tens, numberUV0.y);
			
			for (int i = sideIndices; i < sideIndices + 4; i++) {
				uvs[i] = new Vector2 (baseNumberUV.x + numberUV1.x * defaultUvs[i].x, baseNumberUV.y + numberUV1.y * defaultUvs[i].y);
			}

			baseNumberUV = new Vector2(numberUV0.x + numberUV1.x * ones, numberUV0.y);
			
			for (int i = sideIndices + 4; i < sideIndices + 8; i++) {
				uvs[i] = new Vector2 (baseNumberUV.x + numberUV1.x * defaultUvs[i].x, baseNumberUV.y + numberUV1.y * defaultUvs[i].y);
			}
		}
	}

	/// <summary>
	/// One digit is spread over both quads: the left quad maps the first half of the digit's cell
	/// and the right quad the second half, with the halves swapped on side 16.
	/// </summary>
	private void setOneSideNumber(int number, int sideIndices, Vector2[] uvs){
		Vector2 baseNumberUV = new Vector2(numberUV0.x + numberUV1.x * number, numberUV0.y);
		Vector2 baseNumberUVw = numberUV1;

        int leftHalfQuad = 0;
        int rightHalfQuad = 4;
        if (sideIndices == 16) {
            leftHalfQuad = 4;
            rightHalfQuad = 0;
        }

		for (int i = sideIndices + leftHalfQuad; i < sideIndices + leftHalfQuad +  4; i++) {
			uvs[i] = new Vector2 (baseNumberUV.x + baseNumberUVw.x * defaultUvs[i].x * 0.5f, baseNumberUV.y + baseNumberUVw.y * defaultUvs[i].y);
		}

        for (int i = sideIndices + rightHalfQuad; i < sideIndices + rightHalfQuad + 4; i++) {
			uvs[i] = new Vector2 (baseNumberUV.x + baseNumberUVw.x * 0.5f + baseNumberUVw.x * defaultUvs[i].x * 0.5f, baseNumberUV.y + baseNumberUVw.y * defaultUvs[i].y);
		}
	}

	private float lastShot;

    private void OnTriggerStay (Collider other)
    {
        if (GameController.Instance.Paused) {
			return;
		}

        if (other == null) return;
        GameObject go = other.gameObject;
        if (go == null) return;

        if (go.tag.Equals (Snake.Tag)) {
			Snake snake = GameController.Instance.snakeInGame;

            // Time spent inside the trigger accumulates here and is reset after every hit, so it
            // paces the one-point path.
            lastShot += Time.deltaTime;
            

            // The count is read before damage, so the score gains the whole value that this hit
            // removes.
            int legacyCirclesCount = Circles;

			bool immunity = false;
			if (QuestController.Instance.IsQuest()){
				immunity = QuestController.Instance.IsInvincible();
			}

            // In boost mode or during quest invincibility, the block is destroyed at once and its
            // full count is added to the score.
            if (snake.BoostMode || immunity)
            {   

                GameController.Instance.currentScore += legacyCirclesCount;
                DamageBlock (_circles);
                GameController.Instance.UpdateCirclesCounter ();
                lastShot = 0;
                snake.UpdateCounterInHead ();
                snake.CirclesUpdate ();
                snake.ForwardCollision = false;
            }
            else
            {

                // IsFirstGet is evaluated first, so the one-hit chance is used up on the first
                // overlapping frame even when the count is above ImpactForce.
                if (IsFirstGet && legacyCirclesCount <= PlayerData.Instance.ImpactForce)
                {
                    
                    GameController.Instance.currentScore += legacyCirclesCount;
                    DamageBlock (PlayerData.Instance.ImpactForce);
                    GameController.Instance.UpdateCirclesCounter ();
                    lastShot = 0;
                    snake.UpdateCounterInHead ();
                    snake.CirclesUpdate ();
                    snake.ForwardCollision = false;
                }
                else
                {

                    // Otherwise, once per blockTick seconds, one point is taken from the block and
                    // one circle from the player; e.g. with 0.1 the block loses about 10 points a
                    // second.
                    if (lastShot >= snake.blockTick)
                    {
                        GameController.Instance.currentScore += 1;
                        bool destroyed = DamageBlock (1);//Наносим повреждение блоку со скоростью выстрела в секунду
                        GameController.Instance.currentCircles--;
                        GameController.Instance.UpdateCirclesCounter ();
                        lastShot = 0;
                        snake.UpdateCounterInHead ();
                        snake.CirclesUpdate ();

                        if (destroyed) {
                            snake.ForwardCollision = false;
                        } else {
                            // A surviving block keeps ForwardCollision set, and Snake.Update then
                            // withholds forward speed, so the snake stays pressed against the
                            // block.
                            snake.ForwardCollision = true;
                        }
                    }
                    else
                    {
                        snake.ForwardCollision = true;
                    }
                }
            }
		}
	}
		
	private void OnTriggerExit (Collider other)
	{
		if (GameController.Instance.Paused) {
			return;
		}

        if (other == null) return;
        GameObject go = other.gameObject;
        if (go == null) return;

        if (go.tag.Equals (Snake.Tag)) {
			// Leaving the trigger releases the hold on forward movement.
			GameController.Instance.snakeInGame.ForwardCollision = false;
		}
	}
}
