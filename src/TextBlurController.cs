using UnityEngine;
using UnityEngine.UI;

public class TextBlurController : MonoBehaviour
{
    public float blurValue;
    public Material blurMaterial;

    private Image m_image;

// Use this for initialization
    void Start()
    {
        m_image = GetComponent<Image>();
    }

    // Update is called once per frame
    void Update()
    {
        // Re-clamped each frame, so any value set outside 0 to 20 never reaches the shader.
        blurValue = Mathf.Clamp(blurValue, 0f, 20f);
        m_image.material = blurMaterial;
        m_image.material.SetFloat("_blurSizeXY", blurValue);
    }
}
