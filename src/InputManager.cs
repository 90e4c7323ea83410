/*
 * Turns held W/A/S/D keys, a queued UI undo or a single-finger swipe into at most one UserInput
 * per call, checked in that order. GetKey is true on every polled frame while a key is held, so
 * holding a key repeats the move whenever the caller asks for input.
 */
using UnityEngine;

public class InputManager
{
    private Vector3 startPosition;
    private Vector3 endPosition;
    private bool touchStarted;
    private readonly float swipeDistanceThreshold;
    private UserInput uiInputCache;

    public InputManager()
    {
        touchStarted = false;
        // The threshold is 7% of the screen width and applies to both axes; for example 1080
        // pixels gives 75.6.
        swipeDistanceThreshold = Screen.width * 0.07f;
        uiInputCache = UserInput.None;
    }

    public void undo()
    {
        uiInputCache = UserInput.Undo;
    }

    public UserInput getInput()
    {
        if (Input.GetKey(KeyCode.W)) return UserInput.Up;
        if (Input.GetKey(KeyCode.S)) return UserInput.Down;
        if (Input.GetKey(KeyCode.A)) return UserInput.Left;
        if (Input.GetKey(KeyCode.D)) return UserInput.Right;

        // Cleared when read, so a UI undo is delivered once. While a movement key is held it
        // waits.
        if (uiInputCache != UserInput.None)
        {
            UserInput cache = uiInputCache;
            uiInputCache = UserInput.None;
            return cache;
        }

        // Zero touches or several touches both yield None.
        if (Input.touchCount == 1)
        {
            Touch touch = Input.GetTouch(0);

            if (touch.phase == TouchPhase.Began)
            {
                touchStarted = true;
                startPosition = touch.position;
                endPosition = touch.position;
                return UserInput.None;
            }

            if (touch.phase == TouchPhase.Moved)
            {
                // A Moved phase with no Began seen, or after this drag has already produced a
                // swipe, yields nothing, so one drag gives at most one move.
                if (!touchStarted)
                {
                    return UserInput.None;
                }
                // touchStarted is set to false by touchToInput
                endPosition = touch.position;
                return touchToInput(startPosition, endPosition);
            }

            return UserInput.None;
        }
        return UserInput.None;
    }

    private UserInput touchToInput(Vector3 startPosition, Vector3 endPosition)
    {
        touchStarted = false;

        // detect right
        if (endPosition.x - startPosition.x > swipeDistanceThreshold)
        {
            return UserInput.Right;
        }
        // detect left
        else if (startPosition.x - endPosition.x > swipeDistanceThreshold)
        {
            return UserInput.Left;
        }
        // detect up
        else if (endPosition.y - startPosition.y > swipeDistanceThreshold)
        {
            return UserInput.Up;
        }
        // detect down
        else if (startPosition.y - endPosition.y > swipeDistanceThreshold)
        {
            return UserInput.Down;
        }
        // not enough
        touchStarted = true;
        return UserInput.None;
    }
}
