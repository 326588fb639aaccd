/*
 * Helpers that apply one render setting across an object hierarchy: renderer on/off, the alpha of
 * the main color, shadow casting, shader swaps and material loads. Each group has MonoBehaviour,
 * GameObject and Transform overloads. SetEnable repeats its loop in each overload, while the other
 * groups null-check and forward to the Transform version. SetShader ends by calling SetHighLight,
 * which attaches a ShaderChanger to Skin-tagged renderers so their shader can be swapped later.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class RendererRef {

	public static void SetEnable(MonoBehaviour behaviour , bool enable) {
		if(behaviour != null) {
			// GetComponentsInChildren without the includeInactive flag includes the object's own
			// renderer but skips inactive children, so renderers under inactive objects keep their
			// state. A renderer that already has the requested state is not assigned again.
			Renderer[] renderers = behaviour.GetComponentsInChildren<Renderer>();
			foreach(Renderer renderer in renderers) {
				if(renderer.enabled != enable) {
					renderer.enabled = enable;
				}
			}
		}
	}

	public static void SetEnable(GameObject go , bool enable) {
		if(go != null) {
			Renderer[] renderers = go.GetComponentsInChildren<Renderer>();
			foreach(Renderer renderer in renderers) {
				if(renderer.enabled != enable) {
					renderer.enabled = enable;
				}
			}
		}
	}

	public static void SetEnable(Transform tramsform , bool enable) {
		if(tramsform != null) {
			Renderer[] renderers = tramsform.GetComponentsInChildren<Renderer>();
			foreach(Renderer renderer in renderers) {
				if(renderer.enabled != enable) {
					renderer.enabled = enable;
				}
			}
		}
	}

	public static void SetAlpha(MonoBehaviour behaviour , float alpha) {
		if(behaviour != null) {
			SetAlpha(behaviour.transform , alpha);
		}
	}
	
	public static void SetAlpha(GameObject go , float alpha) {
		if(go != null) {
			SetAlpha(go.transform , alpha);
		}
	}

	public static void SetAlpha(Transform transform , float alpha) {
		if(transform != null) {
			Renderer[] renderers = transform.GetComponentsInChildren<Renderer>();
			foreach(Renderer renderer in renderers) {
				foreach(Material m in renderer.materials) {
					// Only materials that expose ShaderConfig.kMainColor change. RGB is kept and
					// only alpha is replaced, so alpha 0.5 turns (1,0,0,1) into (1,0,0,0.5).
					if(m.HasProperty(ShaderConfig.kMainColor)) {
						Color color = m.GetColor(ShaderConfig.kMainColor);
						color.a = alpha;
						m.SetColor(ShaderConfig.kMainColor , color);
					}
				}
			}
		}
	}

	/// <summary>
	/// 设置模型阴影投射
	/// </summary>
	public static void SetShadow(MonoBehaviour behaviour , bool cast) {
		if(behaviour != null) {
			SetShadow(behaviour.transform , cast);
		}
	}

	/// <summary>
	/// 设置模型阴影投射
	/// </summary>
	public static void SetShadow(GameObject go , bool cast) {
		if(go != null) {
			SetShadow(go.transform , cast);
		}
	}

	/// <summary>
	/// 设置模型阴影投射
	/// </summary>
	public static void SetShadow(Transform transform , bool cast) {
		if(transform != null) {
			ShadowCastingMode mode = cast ? ShadowCastingMode.On : ShadowCastingMode.Off;
			// Passing true includes renderers under inactive objects, unlike SetEnable and
			// SetAlpha. Only renderers tagged Skin change; the others keep their shadow mode.
			Renderer[] renderers = transform.GetComponentsInChildren<Renderer>(true);
			foreach(Renderer render in renderers) {
				// CompareTag throws a UnityException when the tag is not defined. The failure is
				// logged per renderer and the loop goes on.
				try {
					if(render.shadowCastingMode != mode && render.CompareTag("Skin")) {
						render.shadowCastingMode = mode;
					}
				}
				catch(UnityException exception) {
					Print.LogException(exception);
				}
			}
		}
	}

	public static void SetShader(MonoBehaviour behaviour , string shaderName) {
		if(behaviour != null) {
			SetShader(behaviour.transform , shaderName);
		}
	}

	public static void SetShader(GameObject go , string shaderName) {
		if(go != null) {
			SetShader(go.transform , shaderName);
		}
	}

	public static void SetShader(Transform transform, string shaderName) {
		if(transform != null) {
			// Only direct children are visited, not the transform itself or deeper descendants. A
			// child is skipped if it has no renderer or material, already uses the requested
			// shader, or has a material name that contains the marker string.
			for (int i = 0; i < transform.childCount; i ++) {
				Renderer ren = transform.GetChild(i).GetComponent<Renderer>();
				if(ren == null || ren.sharedMaterial == null) {
					continue;
				}
				if(ren.sharedMaterial.shader != null && ren.sharedMaterial.shader.name == shaderName) {
					continue;
				}
				if(ren.sharedMaterial.name.Contains("_$$$")) {
					continue;
				}
				// Assigning through ren.material affects this renderer only, not other users of
				// the shared material.
				ren.material.shader = Shader.Find(shaderName);
			}
			
			// Runs even when no child changed, and it covers all active descendants, not only the
			// direct children visited above.
			SetHighLight(transform);
		}
	}
	
	public static void SetMaterial(MonoBehaviour mb , string materialPath , string materialName) {
		if(mb != null) {
			SetMaterial(mb.transform , materialPath , materialName);
		}
	}
	
	public static void SetMaterial(GameObject go , string materialPath , string materialName) {
		if(go != null) {
			SetMaterial(go.transform , materialPath , materialName);
		}
	}
	
	public static void SetMaterial(Transform transform , string materialPath , string materialName) {
		if(transform == null || string.IsNullOrEmpty(materialPath) || string.IsNullOrEmpty(materialName)) {
			return;
		}
		
		// Only one renderer is updated: the transform's own, or else the first one
		// GetComponentInChildren finds below it.
		Renderer ren =  transform.GetComponent<Renderer>();
		if(ren == null) {
			ren =  transform.GetComponentInChildren<Renderer>();
		}
		if(ren != null) {
			ren.material = RMaterial.Load(materialPath , materialName);
		}
	}

	/// <summary>
	/// The transform must not be null. A renderer that already has a ShaderChanger is left alone,
	/// so repeat calls add no duplicates. New ones get the highlight shader and
	/// ShaderChanger.kDuration but stay disabled until Change is called.
	/// </summary>
	public static void SetHighLight(Transform transform) {
		Renderer[] renderers = transform.GetComponentsInChildren<Renderer>();
		foreach(Renderer renderer in renderers) {
			ShaderChanger sc = renderer.gameObject.GetComponent<ShaderChanger>();
			try {
				// An undefined Skin tag makes CompareTag throw; that renderer is then skipped
				// silently.
				if( (sc == null) && renderer.CompareTag("Skin") ) {
					sc = renderer.gameObject.AddComponent<ShaderChanger>();
					sc.SetTarget(ShaderConfig.kHighLightShader , ShaderChanger.kDuration);
				}
			}
			catch(UnityException) {}
		}
	}
}
