/*
 * Sets the snake's RoadLeftBorder flag to true while its main collider stays in this trigger and
 * to false when it leaves. Both handlers do nothing while paused or without a controller.
 */
using System;
using UnityEngine;

public class RoadLeftBorder : MonoBehaviour
{
    void OnTriggerStay(Collider other)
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
            // This is set on every physics step while the snake is inside, so it becomes true
            // again soon after a pause ends.
            GameController.Instance.snakeInGame.RoadLeftBorder = true;
        }
    }

    void OnTriggerExit(Collider other)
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
            // Exit fires once; later stay events inside the trigger set the flag to true again.
            GameController.Instance.snakeInGame.RoadLeftBorder = false;
        }
    }
}
