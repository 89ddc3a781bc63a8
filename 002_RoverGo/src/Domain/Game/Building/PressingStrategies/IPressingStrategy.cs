/*
 * Handles a new pressing session once pressing starts.
 */
using RoverGo.Domain.Game.Building.Input;

namespace RoverGo.Domain.Game.Building.PressingStrategies
{
    public interface IPressingStrategy
    {
        void StartPressing(IPressingSession pressingSession);
    }
}
