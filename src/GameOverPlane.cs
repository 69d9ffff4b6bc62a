/*
 * Ends the run when the snake's main collider enters this trigger, unless there is no game
 * controller or the game is paused.
 */
using System;
using UnityEngine;

public class GameOverPlane : MonoBehaviour
{
	void OnTriggerEnter(Collider other)
    {
        if (GameController.Instance == null)
        {
            return;
        }
        if (GameController.Instance.Paused)
        {
            return;
        }

        if (other == null)
        {
            return;
        }
        GameObject go = other.gameObject;
        if (go == null)
        {
            return;
        }

        if (go.tag.Equals("SnakeMain"))
        {
            GameController gameController = GameController.Instance;
            gameController.SnakeDestroyed = true;
            gameController.GameOver();
            Snake snake = gameController.snakeInGame;
            // The continue position is taken and copied to the start marker before the snake is
            // scheduled for destruction and snakeInGame is cleared, so the marker keeps it after
            // the snake is gone.
            snake.SetContinuePosition();
            gameController.StartPosition.transform.position = snake.ContinuePosition;
            snake.UnsetBoostMode();
            UnityEngine.Object.Destroy(snake.gameObject, 0.05f);
            gameController.snakeInGame = null;
        }
    }
}
