/*
 * Base for camera image effects. Start switches the component off when the device lacks image
 * effect support, or when the shader is missing or unsupported. The material property builds one
 * material from the shader on first use, and OnDisable destroys it.
 */
using UnityEngine;

[AddComponentMenu("")]
[RequireComponent(typeof(Camera))]
public class ImageEffectBase : MonoBehaviour
{
    public Shader shader;

    private Material m_Material;

    /// <summary>
	/// 在canvas显示到屏幕上之前，设置shader是否初始化成功
    /// </summary>
    protected virtual void Start()
    {
        // Disable if we don't support image effects
        if (!SystemInfo.supportsImageEffects)
        {
            enabled = false;
            return;
        }

        if (!shader || !shader.isSupported)
            enabled = false;
    }

	/// <summary>
	/// 获得materia
	/// </summary>
    protected Material material
    {
        get
        {
            if (m_Material == null)
            {
				//创建material
                m_Material = new Material(shader);
                // Hidden and never saved, so it lives only in memory until OnDisable destroys it.
                m_Material.hideFlags = HideFlags.HideAndDontSave;
            }
            return m_Material;
        }
    }
	
	/// <summary>
	/// 当本脚本被关闭时摧毁创建的material
	/// </summary>
    protected virtual void OnDisable()
    {
        if (m_Material)
            DestroyImmediate(m_Material);
    }
}
