/*
 * Scrolls the main texture offset of this object's Renderer each frame, at the speed set by x and
 * y or by setMove, using scaled or unscaled time.
 */
using UnityEngine;

public class ChangeMaterialOffest : MonoBehaviour
{
    public float x;
    public float y;
    Renderer thisRenderer;
    public bool isIgnoreTimeScale;
    float MoveX;
    float MoveY;

    void Awake()
    {
        thisRenderer = GetComponent<Renderer>();
    }
    void OnEnable()
    {
        // Each enable restores the inspector speed and undoes any setMove, while the offset kept
        // in V2 carries over.
        MoveX = x;
        MoveY = y;
    }
    private Vector2 V2 = Vector2.zero;
	void Update ()
    {
        if (isIgnoreTimeScale)
        {
            V2 = new Vector2((V2.x + MoveX * Tool.unscaledDeltaTime), (V2.y + MoveY * Tool.unscaledDeltaTime));
        }
        else
        {
            V2 = new Vector2((V2.x + MoveX * Time.deltaTime), (V2.y + MoveY * Time.deltaTime));
        }
        // Wraps each axis back by one, so 0.98 + 0.05 = 1.03 becomes 0.03.
        if (V2.x > 1) V2.x -= 1;
        else if (V2.x < -1) V2.x += 1;
        if (V2.y > 1) V2.y -= 1;
        else if (V2.y < -1) V2.y += 1;
        thisRenderer.material.mainTextureOffset = V2;
    }
    public void setMove(float moveX, float moveY)
    {
        MoveX = moveX;
        MoveY = moveY;
    }
}
