using UnityEngine;

namespace RoverGo.UI.Game.Building
{
    /// <summary>
    /// While enabled, scrolling zooms the build camera in and out (a scroll of 0.5 halves the view),
    /// and dragging pans it. It zooms in at most MaximalZoom times and never out beyond the
    /// camera's size at the start.
    /// </summary>
    public class ZoomHandler : MonoBehaviour
    {
        public float MaximalZoom = 4f;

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
            camera.orthographicSize = Mathf.Clamp(camera.orthographicSize * (1f - scroll), _startSize / MaximalZoom, _startSize);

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
