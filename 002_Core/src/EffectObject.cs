/*
 * Component added to each spawned effect that controls its delayed start, its timed lifetime and
 * its return to EffectPreloadPool. Init caches animators and behaviours and caps particle counts.
 * Play stores delay and duration and either starts at once or hides the object and schedules
 * PlayDelay, which restarts animators, reactivates objects and schedules _Delete. Scheduling uses
 * Invoke by method name, so renaming PlayDelay or _Delete breaks the timers with no compile error.
 */
using UnityEngine;
using System.Collections.Generic;

public class EffectObject : MonoBehaviour {

    /// <summary>
    /// Cap that Init applies to the particle systems it finds; changing it affects only effects
    /// initialised afterwards.
    /// </summary>
    public static int MaxParticles = 100;

    private List<Animator> animatorList = new List<Animator>();
    private List<MonoBehaviour> delayList = new List<MonoBehaviour>();

    private EffectType _type;
    private float _delay;
    private float _duration;

    public EffectType type
    {
        get
        {
            return _type;
        }
    }

    public float delay
    {
        get
        {
            return _delay;
        }
    }

    public float duration
    {
        get
        {
            return _duration;
        }
    }

    public void Init(EffectType _type)
    {
        this._type = _type;

        // The lists are filled only while empty, so calling Init again on a pooled object keeps
        // its first scan; the true argument includes inactive children.
        if (animatorList.Count == 0) {
            Animator animator = GetComponent<Animator>();
            Animator[] animators = GetComponentsInChildren<Animator>(true);
            if (animator != null) {
                animatorList.Add(animator);
            }
            if (animators != null && animators.Length > 0) {
                animatorList.AddRange(animators);
            }
        }

        if (delayList.Count == 0) {
            MonoBehaviour behaviour = GetComponent<MonoBehaviour>();
            MonoBehaviour[] behaviours = GetComponentsInChildren<MonoBehaviour>(true);
            if (behaviour != null) {
                delayList.Add(behaviour);
            }
            if (behaviours != null && behaviours.Length > 0) {
                delayList.AddRange(behaviours);
            }
        }

        ParticleSystem particleSystem = GetComponent<ParticleSystem>();
        // Without includeInactive, particle systems on inactive children are not capped.
        ParticleSystem[] particleSystems = GetComponentsInChildren<ParticleSystem>();
        if (particleSystem != null && particleSystem.maxParticles > EffectObject.MaxParticles) {
            particleSystem.maxParticles = EffectObject.MaxParticles;
        }
        foreach (ParticleSystem ps in particleSystems) {
            if (ps.maxParticles > EffectObject.MaxParticles) {
                ps.maxParticles = EffectObject.MaxParticles;
            }
        }
    }

    public void SetPosition(Transform _parent)
    {
        // Snaps only when both share a parent; e.g. an effect placed as the target's sibling
        // copies the target's world position and rotation.
        if (_parent != null && _parent.parent == this.transform.parent) {
            this.transform.position = _parent.position;
            this.transform.eulerAngles = _parent.eulerAngles;
        }
    }

    public void Play(float _delay, float _duration)
    {
        this._delay = _delay;
        this._duration = _duration;
        Play();
    }

    public void Play()
    {
        // Cancelling a pending _Delete lets a replayed pooled effect start a fresh lifetime.
        if (this.IsInvoking("_Delete")) {
            this.CancelInvoke("_Delete");
        }

        if (_delay <= 0.0f) {
            PlayDelay();
        } else {
            this.gameObject.SetActive(false);
            // Calling Play again during the delay restarts the wait instead of scheduling a second
            // start.
            if (this.IsInvoking("PlayDelay")) {
                this.CancelInvoke("PlayDelay");
            }
            this.Invoke("PlayDelay", _delay);
        }
    }

    protected void PlayDelay()
    {
        foreach (var animator in animatorList){
            // Restarts the current layer-0 state from normalized time 0, and Update(0) applies
            // that pose at once.
            animator.Play(animator.GetCurrentAnimatorStateInfo(0).shortNameHash, 0, 0);
            animator.Update(0);
        }

        // Reactivates the objects that Stop deactivated.
        foreach (var behaviour in delayList) {
            if (behaviour != null) {
                behaviour.gameObject.SetActive(true);
            }
        }

        this.gameObject.SetActive(true);

        // A duration of 0 or less keeps the effect alive until Delete is called.
        if (_duration > 0.0f) {
            this.Invoke("_Delete", _duration);
        }
    }

    public void Stop()
    {
        // A pending delayed start would show the stopped effect again.
        if (this.IsInvoking("PlayDelay")) {
            this.CancelInvoke("PlayDelay");
        }

        foreach (var animator in animatorList){
            animator.StopRecording();
        }

        foreach (var behaviour in delayList) {
            if (behaviour != null) {
                behaviour.gameObject.SetActive(false);
            }
        }

        this.gameObject.SetActive(false);
    }

    public void Delete()
    {
        // Clearing the timer first stops it from pushing the effect to the pool a second time
        // later.
        if (this.IsInvoking("_Delete")) {
            this.CancelInvoke("_Delete");
        }
        _Delete();
    }

    protected void _Delete()
    {
        EffectPreloadPool.Push(this);
    }
}
