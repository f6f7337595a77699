// Stand-in for UnityEngine.Camera (not the engine): an orthographic camera.
namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity, ScreenToWorldPoint here ignores the camera's rotation.
    /// </summary>
    public class Camera : Component
    {
        public float orthographicSize = 384f;

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unitsPerPixel = orthographicSize / (Screen.height / 2f);
            return transform.position + new Vector3((position.x - Screen.width / 2f) * unitsPerPixel, (position.y - Screen.height / 2f) * unitsPerPixel, position.z);
        }
    }
}
