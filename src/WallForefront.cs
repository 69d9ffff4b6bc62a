/*
 * Trigger on a wall's front face that marks the snake as blocked and pushes it away. While the
 * snake overlaps, the trigger sets the side flags on each enter and stay frame, because
 * Snake.Update clears them every frame. The side depends on the snake's x position relative to the
 * wall. Exit clears all three flags.
 */
using UnityEngine;

public class WallForefront : MonoBehaviour {
	void OnTriggerEnter(Collider other)
	{
		OnTrigger (other);
	}

	void OnTriggerStay(Collider other)
	{
		OnTrigger (other);
	}

	void OnTrigger(Collider other){
		if (GameController.Instance.Paused) {
			return;
		}

        if (other == null) return;
        GameObject go = other.gameObject;
        if (go == null) return;

        if (go.tag.Equals (Snake.Tag)) {
			Snake snake = GameController.Instance.snakeInGame;
			snake.WallForefront = true;

			// A snake at or right of the wall's x is pushed right, otherwise left.
			if (snake.transform.position.x - transform.position.x >= 0) {
				snake.WallToRight = true;
				snake.WallToLeft = false;
			} else {
				snake.WallToRight = false;
				snake.WallToLeft = true;
			}
		}
	}

	void OnTriggerExit(Collider other)
	{
		if (GameController.Instance.Paused) {
			return;
		}

        if (other == null) return;
        GameObject go = other.gameObject;
        if (go == null) return;

        if (go.tag.Equals (Snake.Tag)) {
			Snake snake = GameController.Instance.snakeInGame;

			snake.WallForefront = false;
			snake.WallToRight = false;
			snake.WallToLeft = false;
		}
	}
}
