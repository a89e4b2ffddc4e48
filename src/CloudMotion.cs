/*
 * Scrolls the floor's texture at a constant rate, its offset growing linearly with the seconds
 * since the game started.
 */
using UnityEngine;

public class CloudMotion : MonoBehaviour {
    public  float scrollSpeedX = 0.02f;
    public  float scrollSpeedY = 0.01f;
    public GameObject floor;

    public void Update() {
        var offsetX = Time.time * scrollSpeedX;
        var offsetY = Time.time * scrollSpeedY;
        floor.renderer.material.mainTextureOffset = new Vector2(offsetX, offsetY);
    }
}
