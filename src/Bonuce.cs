using UnityEngine;

/// <summary>
/// A pickup on the road. The snake takes it when it enters the trigger while the game runs.
/// </summary>
public abstract class Bonuce : MonoBehaviour
{
	public virtual void OnTake ()
	{
	}

	public abstract void Reload (float difficulty);

	/// <summary>
	/// Used as a localisation key for the label over the snake's head.
	/// </summary>
	public virtual string GetDescription ()
	{
		return string.Empty;
	}

	public void Hide ()
	{
		gameObject.SetActive (false);
	}

	private void OnTriggerEnter (Collider other)
	{
		if (GameController.Instance.Paused) {
			return;
		}

		if (other == null) return;
		GameObject go = other.gameObject;
		if (go == null) return;

		if (go.tag.Equals (Snake.Tag)) {
			GameController.Instance.snakeInGame.TakeBonus (this);
		}
	}
}
