using System.Collections.Generic;
using System.Linq;
using RoverGo.Domain.Game.Building.Input;
using RoverGo.Domain.Game.Building.PressingStrategies;
using RoverGo.Domain.Game.Maths;
using UnityEngine;

namespace RoverGo.UI.Game.Building
{
    /// <summary>
    /// Reads the pointer each frame and feeds the open presses. A new press inside the build area
    /// goes to the pressing strategy; letting go releases every press. Disabled, it reads nothing.
    /// </summary>
    public class PressingSessionManager : MonoBehaviour, IPressingSessionManager
    {
        /// <summary>
        /// The build area: its position is the centre and its scale the size, in build coordinates.
        /// </summary>
        public Transform BuildArea;

        private readonly List<PressingSession> _pressingSessions = new List<PressingSession>();
        private bool _wasPressed;

        public IPressingStrategy PressingStrategy { get; set; }

        private static Vector PointerPosition
        {
            get
            {
                var position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                return new Vector(position.x, position.y);
            }
        }

        public IPressingSession CreateNewPressingSession()
        {
            var pressingSession = new PressingSession(PointerPosition);
            _pressingSessions.Add(pressingSession);
            return pressingSession;
        }

        public void ReleaseAllPressingSessions()
        {
            var pressingSessions = _pressingSessions.ToList();
            _pressingSessions.Clear();
            pressingSessions.ForEach(s => s.ReleaseManually());
        }

        private bool IsInBuildArea(Vector position)
        {
            var center = BuildArea.position;
            var size = BuildArea.localScale;
            return System.Math.Abs(position.X - center.x) <= size.x / 2 && System.Math.Abs(position.Y - center.y) <= size.y / 2;
        }

        private void Update()
        {
            var isPressed = Input.GetMouseButton(0);
            if (isPressed)
            {
                var position = PointerPosition;
                if (!_wasPressed && IsInBuildArea(position))
                {
                    PressingStrategy.StartPressing(CreateNewPressingSession());
                }
                foreach (var pressingSession in _pressingSessions.Where(s => !s.CurrentPosition.Equals(position)).ToList())
                {
                    pressingSession.MoveTo(position);
                }
            }
            else if (_wasPressed)
            {
                ReleaseAllPressingSessions();
            }
            _wasPressed = isPressed;
        }

        private void OnDisable()
        {
            ReleaseAllPressingSessions();
        }
    }
}
