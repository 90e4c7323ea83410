/*
 * Keeps a set of running tile animations and advances each one per frame through update, which
 * returns true once that animation is done. The manager drops finished ones and tells the caller
 * whether any are still running. Appear, stuck, merge and disappear effects fire an Animator
 * trigger and count as done once animator layer 0 has left "Idle" and come back to it. Move
 * effects step a transform toward a target at a fixed speed. Merge and disappear run a move and an
 * Animator effect side by side, destroy the moving object when it arrives, and switch the target
 * between the LayoutManager dynamic and static layers around the effect.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AnimationManager
{
    /// <summary>
    /// Each start method adds a new instance, so two animations can run on the same tile at once.
    /// </summary>
    private readonly HashSet<Animation> activeAnimations;
    private readonly RuntimeAnimatorController animatorController;

    public AnimationManager()
    {
        activeAnimations = new HashSet<Animation>();
        // Loaded once and shared by every Animator that attachTileAnimator adds. The animation
        // classes read the tile's Animator, so a tile needs one attached before any trigger-based
        // animation starts on it.
        animatorController = ResourceManager.Load<RuntimeAnimatorController>("Animations/TileAnimatorController");
    }

    public bool update(float deltaTime)
    {
        // RemoveWhere calls update on every animation exactly once in this pass and removes those
        // that return true. An animation that finishes this frame is already gone when
        // isInAnimation is checked.
        activeAnimations.RemoveWhere(anim => anim.update(deltaTime));
        return isInAnimation();
    }

    public bool isInAnimation()
    {
        return activeAnimations.Count > 0;
    }

    public void startAppearAnimation(GameObject tile)
    {
        activeAnimations.Add(new AppearAnimation(tile));
    }

    public void startMoveAnimation(GameObject tile, Vector3 target, float speed)
    {
        activeAnimations.Add(new MoveAnimation(tile, target, speed));
    }

    public void startMergeAnimation(GameObject fromObject, GameObject toObject, float speed)
    {
        activeAnimations.Add(new MergeAnimation(fromObject, toObject, speed));
    }

    public void startStuckAnimation(GameObject tile)
    {
        activeAnimations.Add(new StuckAnimation(tile));
    }

    public void attachTileAnimator(GameObject gameObject)
    {
        Animator animator = gameObject.AddComponent<Animator>();
        animator.runtimeAnimatorController = animatorController;
    }

    public void startDisappearAnimation(GameObject fromObject, GameObject toObject, float speed)
    {
        activeAnimations.Add(new DisappearAnimation(fromObject, toObject, speed));
    }
}

/// <summary>
/// Fires "Appear" when constructed and reports done once the Animator has left Idle and then
/// returned to it.
/// </summary>
public class AppearAnimation : Animation
{
    private GameObject appearObject;
    private bool hasStarted;

    public AppearAnimation(GameObject appearObject)
    {
        this.appearObject = appearObject;
        Animator animator = appearObject.GetComponent<Animator>();
        animator.SetTrigger("Appear");
        hasStarted = false;
    }

    public bool update(float deltaTime)
    {
        Animator animator = appearObject.GetComponent<Animator>();
        bool isIdle = animator.GetCurrentAnimatorStateInfo(0).IsName("Idle");
        // Without the started flag the animation would finish on its first frame, because the
        // trigger has not yet moved the state machine out of Idle.
        if (hasStarted)
        {
            return isIdle;
        }
        else
        {
            if (!isIdle)
            {
                hasStarted = true;
            }
            return false;
        }
    }
}

public class MoveAnimation : Animation
{
    private GameObject moveObject;
    private Vector3 targetLocation;
    private float speed;

    public MoveAnimation(GameObject moveObject, Vector3 targetLocation, float speed)
    {
        this.moveObject = moveObject;
        this.targetLocation = targetLocation;
        this.speed = speed;
    }

    public bool update(float deltaTime)
    {
        // Step length is speed times frame time, for example speed 10 and deltaTime 0.02 give 0.2
        // units. MoveTowards never overshoots, so the last step lands on the target and the
        // equality check becomes true.
        float distance = speed * deltaTime;
        moveObject.transform.position = Vector3.MoveTowards(moveObject.transform.position, targetLocation, distance);
        return moveObject.transform.position == targetLocation;
    }
}

/// <summary>
/// Slides fromObject onto toObject while toObject plays "Emphasize". The whole merge is done only
/// when both parts have finished.
/// </summary>
public class MergeAnimation : Animation
{
    private GameObject fromObject;
    private GameObject toObject;
    private float speed;
    private bool moveFinished;
    private bool emphasizeStarted;
    private bool emphasizeFinished;

    public MergeAnimation(GameObject fromObject, GameObject toObject, float speed)
    {
        this.fromObject = fromObject;
        this.toObject = toObject;
        this.speed = speed;

        Animator animator = toObject.GetComponent<Animator>();
        animator.SetTrigger("Emphasize");
        LayoutManager.setObjectToDynamicLayer(toObject);
    }

    public bool update(float deltaTime)
    {
        // These locals only hold this frame's results; the fields of the same names are set inside
        // the helpers, which keeps a finished part from running again.
        bool moveFinished = updateMove(deltaTime);
        bool emphasizeFinished = updateEmphasize();
        return moveFinished && emphasizeFinished;
    }

    // returns finished
    private bool updateMove(float deltaTime)
    {
        if (moveFinished)
        {
            return true;
        }
        float distance = speed * deltaTime;

        // The target is toObject's current position, read fresh each frame, so the slide follows
        // toObject if it moves.
        fromObject.transform.position = Vector3.MoveTowards(fromObject.transform.position, toObject.transform.position, distance);
        if (fromObject.transform.position == toObject.transform.position)
        {
            moveFinished = true;
            // Setting moveFinished first makes later frames return early, so the destroyed object
            // is never touched again.
            UnityEngine.Object.Destroy(fromObject);
        }

        return moveFinished;
    }

    // returns finished
    private bool updateEmphasize()
    {
        if (emphasizeFinished)
        {
            return true;
        }

        Animator animator = toObject.GetComponent<Animator>();
        bool isIdle = animator.GetCurrentAnimatorStateInfo(0).IsName("Idle");
        // The same two-phase check as AppearAnimation. toObject goes back to the static layer only
        // after the effect has started and then returned to Idle.
        if (emphasizeStarted)
        {
            if (isIdle)
            {
                LayoutManager.setObjectToStaticLayer(toObject);
                emphasizeFinished = true;
            }
        }
        else
        {
            if (!isIdle)
            {
                emphasizeStarted = true;
            }
        }

        return emphasizeFinished;
    }
}

/// <summary>
/// Plays "Stuck" on a tile that could not move, keeping it on the dynamic layer until its Animator
/// is back in Idle.
/// </summary>
public class StuckAnimation : Animation
{
    private GameObject stuckObject;
    private bool hasStarted;

    public StuckAnimation(GameObject stuckObject)
    {
        this.stuckObject = stuckObject;
        Animator animator = stuckObject.GetComponent<Animator>();
        animator.SetTrigger("Stuck");
        hasStarted = false;
        LayoutManager.setObjectToDynamicLayer(stuckObject);
    }

    public bool update(float deltaTime)
    {
        Animator animator = stuckObject.GetComponent<Animator>();
        bool isIdle = animator.GetCurrentAnimatorStateInfo(0).IsName("Idle");
        if (hasStarted)
        {
            if (isIdle)
            {
                LayoutManager.setObjectToStaticLayer(stuckObject);
            }
            return isIdle;
        }
        else
        {
            if (!isIdle)
            {
                hasStarted = true;
            }
            return false;
        }
    }
}

/// <summary>
/// Like MergeAnimation, but the target fades out during its "Emphasize" effect and is destroyed
/// when the effect ends.
/// </summary>
public class DisappearAnimation : Animation
{
    private GameObject fromObject;
    private GameObject toObject;
    private float speed;
    private bool moveFinished;
    private bool disappearStarted;
    private bool disappearFinished;

    public DisappearAnimation(GameObject fromObject, GameObject toObject, float speed)
    {
        this.fromObject = fromObject;
        this.toObject = toObject;
        this.speed = speed;

        Animator animator = toObject.GetComponent<Animator>();
        animator.SetTrigger("Emphasize");
        LayoutManager.setObjectToDynamicLayer(toObject);
    }

    public bool update(float deltaTime)
    {
        bool moveFinished = updateMove(deltaTime);
        bool disappearFinished = updateDisappear(deltaTime);
        return moveFinished && disappearFinished;
    }

    // returns finished
    private bool updateMove(float deltaTime)
    {
        if (moveFinished)
        {
            return true;
        }
        float distance = speed * deltaTime;

        fromObject.transform.position = Vector3.MoveTowards(fromObject.transform.position, toObject.transform.position, distance);
        if (fromObject.transform.position == toObject.transform.position)
        {
            moveFinished = true;
            UnityEngine.Object.Destroy(fromObject);
        }

        return moveFinished;
    }

    // returns finished
    private bool updateDisappear(float deltaTime)
    {
        if (disappearFinished)
        {
            return true;
        }
        Animator animator = toObject.GetComponent<Animator>();
        bool isIdle = animator.GetCurrentAnimatorStateInfo(0).IsName("Idle");
        if (disappearStarted)
        {
            if (isIdle)
            {
                LayoutManager.setObjectToStaticLayer(toObject);
                // toObject is destroyed only after it is returned to the static layer;
                // disappearFinished then keeps every later frame from touching it.
                UnityEngine.Object.Destroy(toObject);
                disappearFinished = true;
            }
            else
            {
                // Alpha drops by 7 per second on every SpriteRenderer under toObject; for example
                // deltaTime 0.05 removes 0.35 per frame.
                foreach (SpriteRenderer renderer in toObject.GetComponentsInChildren<SpriteRenderer>())
                {
                    float alpha = renderer.color.a;
                    float blue = renderer.color.b;
                    float red = renderer.color.r;
                    float green = renderer.color.g;
                    renderer.color = new Color(red, green, blue, alpha - deltaTime * 7);
                }
            }
        }
        else
        {
            if (!isIdle)
            {
                disappearStarted = true;
            }
        }

        return disappearFinished;
    }
}
