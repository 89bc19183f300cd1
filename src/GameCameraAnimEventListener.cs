/*
 * Stores a callback and fires the Animator trigger, then when OnComplatedAnim runs it disables the
 * Animator and invokes the callback if one is set.
 */
using UnityEngine;
using UnityEngine.Events;

[RequireComponent(typeof(Animator))]
public class GameCameraAnimEventListener : MonoBehaviour
{
    public delegate void OnDoItAnimEventComplated();

    [SerializeField]
    private string TriggerName = "Execute";

    private OnDoItAnimEventComplated onDoItAnimEventComplated;

    public void Initalize(OnDoItAnimEventComplated onDoItAnimEventComplated)
    {
        this.onDoItAnimEventComplated = onDoItAnimEventComplated;

        var animator = GetComponent<Animator>();
        // The trigger name can be changed in the Inspector; it defaults to "Execute".
        animator.SetTrigger(TriggerName);
    }

    public void OnComplatedAnim()
    {   
        var animator = GetComponent<Animator>();
        // The Animator is disabled even when no callback is registered.
        animator.enabled = false;

        // Null when Initalize has not been called first.
        if (onDoItAnimEventComplated == null)
            return;

        onDoItAnimEventComplated();
    }
}
