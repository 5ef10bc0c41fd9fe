// Replacement for the engine maker's optional ImageEffectBase: a MonoBehaviour with the shader that
// the inspector sets and a material made once from it. The shaders themselves are not written.
using UnityEngine;

public class ImageEffectBase : MonoBehaviour
{
	public Shader shader;
	Material m_Material;

	protected Material material
	{
		get {
			if (m_Material == null) {
				m_Material = new Material(shader);
			}
			return m_Material;
		}
	}
}
