using System;
using RoverGo.Domain.Game.Maths;

namespace RoverGo.Domain.Game.Building.Input
{
    /// <summary>
    /// One press, moved and released by whoever reads the input; after the release it stays
    /// where it was and tells nothing more.
    /// </summary>
    public class PressingSession : IPressingSession
    {
        private bool _isReleased;

        public PressingSession(Vector initialPosition)
        {
            InitialPosition = initialPosition;
            CurrentPosition = initialPosition;
        }

        public event EventHandler<PositionEventArgs> PositionChanged = delegate { };
        public event EventHandler Released = delegate { };

        public Vector CurrentPosition { get; private set; }

        public Vector InitialPosition { get; }

        public Vector TotalMovement => CurrentPosition - InitialPosition;

        public void MoveTo(Vector position)
        {
            if (!_isReleased)
            {
                CurrentPosition = position;
                PositionChanged(this, new PositionEventArgs(position));
            }
        }

        public void ReleaseManually()
        {
            if (!_isReleased)
            {
                _isReleased = true;
                Released(this, EventArgs.Empty);
            }
        }
    }
}
