using UnityEngine;

/// <summary>
/// Scrolls the main texture along u to fake motion, such as a belt or moving sand.
/// </summary>
public class MoveOfset : MonoBehaviour {

    // Start is called before the first frame update
    public Renderer rend;
    public float scrollSpeed = 0.5f;
    void Start()
    {
        rend = GetComponent<Renderer>();
    }

    // Update is called once per frame
    void Update()
    {
        float offset = Time.time * scrollSpeed;
        // Renderer.material creates an instance, so the scrolling stays on this renderer only.
        rend.material.SetTextureOffset("_MainTex", new Vector2(offset, 0));
    }
}
