/*
 * Blocker that, when destroyed, sets the destroyer multiplier and starts the snake's boost mode.
 * Its Reload calls Start so the mesh is initialized first, then sets the count to exactly point *
 * dif, with no random offset and no hiding below 1.
 */
using UnityEngine;

public class BoostBlocker : Blocker {

	public override void Reload(int point, float dif){
		if (point == 0) {
			gameObject.SetActive (false);
			return;
		}

		gameObject.SetActive (true);
		// Start runs SetNumber on the previous count, which initializes the mesh before
		// meshTransform is used below.
		Start ();
		meshTransform.rotation = startRotate;
		_circles = point * dif;
		ApplyTransform ();
	}

    protected override void Start()
    {
        base.Start();
    }

    public override bool DamageBlock(float damage)
	{
        OnDamage = true;
		_circles -= damage;
		ApplyTransform ();
		if (_circles <= 0) {

			GameController.Instance.ResultBlocks += 1;
			GameController.Instance.snakeInGame.SetDestroyerMultiplier();

			gameObject.SetActive (false);
			incrementCircles++;

			GameObject particles = Instantiate (particleOnDestroy, transform.position, transform.rotation);
			PlayerData playerData = PlayerData.Instance;
			float volume = playerData.GetSoundCached () ? playerData.soundVolume : 0f;
			(particles.GetComponent<AudioSource> ()).volume = volume;
			Destroy(particles,4f);
			GameController.Instance.snakeInGame.SetBoostMode();
			return true;
		}

		ShowSmallParticles ();

		return false;
	}

}
