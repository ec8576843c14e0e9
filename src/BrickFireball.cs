/*
 * Small fixed hitbox that hurts the player. Each LateUpdate it tests the point of its square, 0.1
 * half-size on each axis, nearest the player against the player's hit rect, and calls HitMegaBrick
 * unless wings are on.
 */
using UnityEngine;

public class BrickFireball : MonoBehaviour
{
    private float col_x = 0.1f;
    private float col_y = 0.1f;
    
    public Vector2 GetSize()
    {
        return new Vector2(col_x, col_y);
    }
    
    public Vector3 ClosestPoint()
    {
        Vector2 size = GetSize();
        Vector3 point = transform.position;
        point = Control.instance.player.transform.position - transform.position;
        // Clamping the offset to the player by the half-size gives the point of the square nearest
        // the player.
        point.x = Mathf.Clamp(point.x, -1 * size.x, size.x);
        point.y = Mathf.Clamp(point.y, -1 * size.y, size.y);
        point += transform.position;
        Debug.DrawLine(transform.position, point, Color.green);
        return point;
    }
    
    public void LateUpdate()
    {
        if (Control.instance.GetHitRect().Contains(ClosestPoint()) && !Control.instance.wings)
        {
            Control.instance.HitMegaBrick();
        }
    }

    private void Die()
    {
    }
}
