using UnityEngine;

namespace RoverGo.UI.Game.Building
{
    /// <summary>
    /// While enabled, scrolling zooms the build camera in and out, and dragging pans it. It never
    /// zooms out beyond the camera's size at the start.
    /// </summary>
    public class ZoomHandler : MonoBehaviour
    {
        public float ZoomSpeed = 5f;
        public float MinimalSize = 0.5f;

        private float _startSize;
        private Vector3? _previousPointerPosition;

        public bool IsNotZoomed
        {
            get { return Camera.main.orthographicSize >= _startSize; }
        }

        private void Awake()
        {
            _startSize = Camera.main.orthographicSize;
        }

        private void Update()
        {
            var camera = Camera.main;
            var scroll = Input.GetAxis("Mouse ScrollWheel");
            camera.orthographicSize = Mathf.Clamp(camera.orthographicSize - scroll * ZoomSpeed, MinimalSize, _startSize);

            if (Input.GetMouseButton(0))
            {
                if (_previousPointerPosition.HasValue)
                {
                    camera.transform.position += camera.ScreenToWorldPoint(_previousPointerPosition.Value) - camera.ScreenToWorldPoint(Input.mousePosition);
                }
                _previousPointerPosition = Input.mousePosition;
            }
            else
            {
                _previousPointerPosition = null;
            }
        }
    }
}
