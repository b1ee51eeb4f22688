using UnityEngine;

[RequireComponent (typeof(Camera))]
[AddComponentMenu("")] // Hide in menu
public class ImageEffectBase : MonoBehaviour {
	#region Variables
	public Shader shader;
	private Material m_Material;
	#endregion
	
	#region Properties
	/// <summary>
	/// Built from shader on first use. After OnDisable destroys it, the next access builds a fresh
	/// one.
	/// </summary>
	protected Material material {
		get {
			if (m_Material == null) {
				m_Material = new Material(shader);
				// Keeps this runtime material out of the saved scene and the hierarchy.
				m_Material.hideFlags = HideFlags.HideAndDontSave;	
			}
			return m_Material;
		}
	}
	#endregion
	
	#region Unity Functions
	/// <summary>
	/// Subclasses stay disabled when the shader is missing or unsupported, so OnRenderImage never
	/// runs.
	/// </summary>
	protected virtual void Start () {
		// Disable if we don't support image effects
		if (!SystemInfo.supportsImageEffects) { enabled = false; return;}
		
		// Disable the image effect if the shader can't run on the users graphics card
		if (!shader || !shader.isSupported) enabled = false;
	}
	protected virtual void OnDisable() {
		if (m_Material) DestroyImmediate(m_Material);
	}
	#endregion
}
