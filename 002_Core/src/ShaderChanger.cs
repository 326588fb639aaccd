/*
 * Swaps a renderer's shader for a target shader for a while, then restores it. SetTarget records
 * the current shader and the target and leaves the component disabled. Change enables it, applies
 * the target and starts a countdown. Update runs that countdown until it restores the original
 * shader and disables the component.
 */
using UnityEngine;

public class ShaderChanger : MonoBehaviour {

    public const float kDuration = 0.3f;

    public const float kInterval = 0.01f;

	private Renderer _renderer;

	private string originName = string.Empty;
	
	private string targetName = string.Empty;
	
	private Shader origin;
	
	private Shader target;
	
	private float duration;
	
	private float timer;

    public bool hasShader {
        get { 
            return _renderer != null && _renderer.material != null && _renderer.material.shader != null; 
        }
    }

    void Update() {
        if(timer > 0.0f) {
            timer -= Time.deltaTime;
            if(timer <= 0.0f) {
                enabled = false;
                SetShader(origin);
            }
        }
    }
	
	void OnEnable() {
        SetShader(origin);
        timer = 0.0f;
    }
	
	public void SetTarget(string _targetName , float _duration){
        _renderer = GetComponent<Renderer>();
        if( hasShader ) {
            origin = _renderer.material.shader;
            originName = origin.name;
        }
        target = Shader.Find(_targetName);
        targetName = _targetName;
		duration = _duration;
		timer = 0;
		enabled = false;
	}

    public void SetShader(Shader _shader) {
        if(hasShader && _shader != null && _renderer.material.shader != _shader) {
            _renderer.material.shader = _shader;
        }
	}

	public void  Change(){
		// enabled is set first because enabling runs OnEnable, which restores the original shader
		// and clears the timer. The target and timer set afterwards then stand. A repeat call
		// while enabled simply restarts the countdown.
		enabled = true;
		SetShader(target);
		timer = duration;
	}
}
